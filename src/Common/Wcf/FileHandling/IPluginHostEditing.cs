/*
 * Editing contract: GetTasks turns an action and its files into tasks, and StartEditTask runs one
 * of them, reporting progress through the callback contract.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    [ServiceContract(CallbackContract = typeof(IPluginHostProgressHandler))]
    public interface IPluginHostEditing
    {
        [OperationContract]
        WcfResult<List<FileHandlingPluginTaskWcf>> GetTasks(PluginActionWcf action, List<string> files);

        [OperationContract]
        WcfResult<PluginActionEditResultWcf> StartEditTask(FileHandlingPluginTaskWcf task);
    }
}
