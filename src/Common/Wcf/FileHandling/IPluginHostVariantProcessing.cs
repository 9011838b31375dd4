/*
 * Asynchronous contract that asks a host process, for one action, for its processing settings as
 * an XML string and for whether those settings are shown.
 */
using System.ServiceModel;
using System.Threading.Tasks;

namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    [ServiceContract(CallbackContract = typeof(IPluginHostProgressHandler))]
    public interface IPluginHostVariantProcessing
    {
        [OperationContract]
        Task<WcfResult<string>> GetProcessingSettingsXmlForAction(PluginActionWcf action);

        [OperationContract]
        Task<WcfResult<ProcessingSettingsVisibilityWcf>> GetProcessingSettingsVisibilityForAction(PluginActionWcf action);
    }
}
