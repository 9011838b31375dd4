/*
 * Fetches per-action variant-processing data from a plugin over WCF, using a new
 * VariantProcessingClient for each call.
 */
using System.Threading.Tasks;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.ResharperAnnotations;

// ReSharper disable once CheckNamespace

namespace GARTARO.C1.Plugins.Agent;

public class VariantProcessingAgent : AgentBase, IVariantProcessingAgent {
    [NotNull]
    private readonly IPluginResultFactory PluginResultFactory;

    public VariantProcessingAgent([NotNull] IPluginResultFactory argPluginResultFactory, [NotNull] IChannelFactory argChannelFactory, PluginId argPluginId) : base(argPluginId, argChannelFactory) {
        PluginResultFactory = argPluginResultFactory;
    }

    /// <summary>
    /// On failure the failure result is shown if available and null is returned, so callers must
    /// handle null.
    /// </summary>
    [CanBeNull]
    public async Task<string> GetVariantProcessingXml(PluginAction argAction) {
        WcfResult<string> lResult = await CreateClient().GetProcessingSettingsXmlForAction(argAction.ToWcf());

        if (!lResult.IsSuccess) {
            PluginResultFactory.GetFailed(lResult).ShowResultIfAvailable();
            return null;
        }

        return lResult.PluginResult;
    }

    /// <summary>
    /// A null or failed result falls back to ProcessingSettingsVisibility.ShowAll instead of
    /// returning null or showing an error.
    /// </summary>
    [CanBeNull]
    public async Task<ProcessingSettingsVisibility> GetProcessingSettingsVisibilityForAction(PluginAction argAction) {
        WcfResult<ProcessingSettingsVisibilityWcf> lResult = await CreateClient().GetProcessingSettingsVisibilityForAction(argAction.ToWcf());

        return lResult is not { IsSuccess: true } ? ProcessingSettingsVisibility.ShowAll : lResult.PluginResult.ToModel();
    }

    [NotNull]
    private VariantProcessingClient CreateClient() {
        return new VariantProcessingClient(m_channelFactory, m_pluginId, WcfAPI.Timeouts);
    }
}
