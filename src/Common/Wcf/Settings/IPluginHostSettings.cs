using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// A plugin's global settings. A value is a bool, a string or a list of option ids.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IPluginHostProgressHandler))]
    [ServiceKnownType(typeof(List<string>))]
    public interface IPluginHostSettings
    {
        [OperationContract]
        Task<WcfResult<SettingsWcf>> GetSettingsAsync();

        [OperationContract]
        Task<WcfResult<SettingsUpdateReturnTypeWcf>> UpdateSettingsAsync(string key, object value);

        [OperationContract]
        Task<WcfResult<SettingsReturnTypeWcf>> HandleEventAsync(SettingsEventWcf settingsEvent, ItemWcf item);
    }
}
