/*
 * Settings contract for one action. Each call gets the action plus setting values keyed by string:
 * GetSettingsAsync builds the settings tree from the current values, UpdateSettingsAsync reports
 * one changed key and value, and ValidateSettingsAsync returns errors by setting id.
 * ServiceKnownType lets a List<string> travel among the object-typed values.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// The settings of one action, given the values the application holds.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IPluginHostProgressHandler))]
    [ServiceKnownType(typeof(List<string>))]
    public interface IPluginHostActionSettings
    {
        [OperationContract]
        Task<WcfResult<SettingsWcf>> GetSettingsAsync(PluginActionWcf action, Dictionary<string, object> currentValues);

        [OperationContract]
        Task<WcfResult<bool>> UpdateSettingsAsync(PluginActionWcf action, Dictionary<string, object> currentValues, string updatedKey, object updatedValue);

        [OperationContract]
        Task<WcfResult<ValidationResultWcf>> ValidateSettingsAsync(PluginActionWcf action, Dictionary<string, object> settings);
    }
}
