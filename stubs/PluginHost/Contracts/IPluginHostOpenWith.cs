// Stand-in for the product's plugin host process, for running and testing the library here.
// Synchronous twin of the library's contract of the same name (same contract name, namespace,
// operation names and parameter names), since Mono's server cannot serve Task-returning operations.

using System.Collections.Generic;
using System.ServiceModel;

namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    [ServiceContract(CallbackContract = typeof(IPluginHostProgressHandler))]
    public interface IPluginHostOpenWith
    {
        [OperationContract]
        WcfResult<List<FileHandlingPluginTaskWcf>> GetTasks(PluginActionWcf action, List<string> files);

        [OperationContract]
        WcfResult<PluginActionOpenWithResultWcf> StartOpenWithTask(FileHandlingPluginTaskWcf task);
    }
}
