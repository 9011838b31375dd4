using System.ServiceModel;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;

namespace GARTARO.C1.Plugins.Common.Wcf
{
    /// <summary>
    /// Callback contract: the host process reports a task's progress; false asks it to cancel.
    /// </summary>
    public interface IPluginHostProgressHandler
    {
        [OperationContract]
        bool ReportProgress(FileHandlingPluginTaskWcf task, int completed, int total, string message);
    }
}
