using System.Collections.Generic;

namespace GARTARO.C1.Framework
{
    /// <summary>
    /// The host application's list of running activities; handed in by the host application.
    /// </summary>
    public interface IActivityManager
    {
        IEnumerable<IActivity> Activities { get; }
    }

    public interface IActivity
    {
        string Id { get; }

        ActivityState State { get; }

        bool IsDefined { get; }

        void ChangeDisplayName(string argDisplayName);

        void SetProgress(int argCompleted, int argTotal, bool argIsDefined);
    }

    public enum ActivityState
    {
        Running,
        Cancelling,
    }
}
