/*
 * Asynchronous client for the variant processing contract. Both calls send an action in WCF form
 * and share VariantProcessingTimeout.
 */
using System.Threading.Tasks;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Agent
{
    class VariantProcessingClient : Client<IPluginHostVariantProcessing>, IPluginHostVariantProcessing {
        public VariantProcessingClient([NotNull] IChannelFactory argChannelFactory, PluginId argId, [NotNull] Timeouts argTimeouts) : base(argChannelFactory, argId, argTimeouts) { }

        public async Task<WcfResult<string>> GetProcessingSettingsXmlForAction(PluginActionWcf argAction) {
            // Returns the action's processing settings as an XML string.
            return await GetResult(channel => channel.GetProcessingSettingsXmlForAction(argAction), Timeouts.VariantProcessingTimeout);
        }

        public async Task<WcfResult<ProcessingSettingsVisibilityWcf>> GetProcessingSettingsVisibilityForAction(PluginActionWcf argAction) {
            // Returns which processing settings are shown for the action.
            return await GetResult(channel => channel.GetProcessingSettingsVisibilityForAction(argAction), Timeouts.VariantProcessingTimeout);
        }
    }
}
