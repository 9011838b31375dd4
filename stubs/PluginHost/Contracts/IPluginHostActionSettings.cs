// Stand-in for the product's plugin host process, for running and testing the library here.
// Synchronous twin of the library's contract of the same name (same contract name, namespace,
// operation names and parameter names), since Mono's server cannot serve Task-returning operations.

using System.Collections.Generic;
using System.ServiceModel;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [ServiceContract(CallbackContract = typeof(IPluginHostProgressHandler))]
    [ServiceKnownType(typeof(List<string>))]
    public interface IPluginHostActionSettings
    {
        [OperationContract]
        WcfResult<SettingsWcf> GetSettings(PluginActionWcf action, Dictionary<string, object> currentValues);

        [OperationContract]
        WcfResult<bool> UpdateSettings(PluginActionWcf action, Dictionary<string, object> currentValues, string updatedKey, object updatedValue);

        [OperationContract]
        WcfResult<ValidationResultWcf> ValidateSettings(PluginActionWcf action, Dictionary<string, object> settings);
    }
}
