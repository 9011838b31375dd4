using GARTARO.C1.Framework;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;

namespace GARTARO.C1.Plugins
{
    /// <summary>
    /// The outcome of a plugin call as the host application shows it; made by the host
    /// application's factories.
    /// </summary>
    public interface IPluginResult
    {
        void ShowResultIfAvailable();
    }

    /// <summary>
    /// Handed in by the host application.
    /// </summary>
    public interface IPluginResultFactory
    {
        IPluginResult GetFailed<T>(WcfResult<T> argResult);
    }

    /// <summary>
    /// Handed in by the host application; makes the results of file-handling tasks.
    /// </summary>
    public interface IPluginTaskResultFactory : IPluginResultFactory
    {
        IPluginResult GetCancelled();

        IPluginResult GetPublishSuccessful(PluginTask argTask, PluginActionPublishResultWcf argResult);

        IPluginResult GetEditSuccessful(PluginTask argTask, PluginActionEditResultWcf argResult);

        IPluginResult GetOpenWithSuccessful(PluginTask argTask, PluginActionOpenWithResultWcf argResult);
    }

    /// <summary>
    /// An activity of the host application that shows a plugin task.
    /// </summary>
    public interface IPluginActivity : IActivity
    {
    }
}
