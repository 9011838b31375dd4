// Stand-in for the product's plugin host process, for running and testing the library here.
// Synchronous twin of the library's contract of the same name (same contract name, namespace,
// operation names and parameter names), since Mono's server cannot serve Task-returning operations.

using System.Collections.Generic;
using System.ServiceModel;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [ServiceContract(CallbackContract = typeof(IPluginHostProgressHandler))]
    [ServiceKnownType(typeof(List<string>))]
    public interface IPluginHostSettings
    {
        [OperationContract]
        WcfResult<SettingsWcf> GetSettings();

        [OperationContract]
        WcfResult<SettingsUpdateReturnTypeWcf> UpdateSettings(string key, object value);

        [OperationContract]
        WcfResult<SettingsReturnTypeWcf> HandleEvent(SettingsEventWcf settingsEvent, ItemWcf item);
    }
}
