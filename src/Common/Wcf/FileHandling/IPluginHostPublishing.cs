/*
 * Publishing contract: GetPublishingActions lists the actions offered for a number of files,
 * GetTasks turns a chosen action and its files into tasks, and StartPublishTask runs one of them,
 * reporting progress through the callback.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    [ServiceContract(CallbackContract = typeof(IPluginHostProgressHandler))]
    public interface IPluginHostPublishing
    {
        [OperationContract]
        WcfResult<List<PluginActionWcf>> GetPublishingActions(int filesAmount);

        [OperationContract]
        WcfResult<List<FileHandlingPluginTaskWcf>> GetTasks(PluginActionWcf action, List<string> files);

        [OperationContract]
        WcfResult<PluginActionPublishResultWcf> StartPublishTask(FileHandlingPluginTaskWcf task);
    }
}
