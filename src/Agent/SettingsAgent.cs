/*
 * Reads, updates and reacts to events on a plugin's general settings over WCF, opening a new
 * SettingsClient for each call and converting wire results into model types.
 */
using System.Threading.Tasks;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.C1.Plugins.Extensions;
using GARTARO.C1.Plugins.Settings;
using GARTARO.ResharperAnnotations;

// ReSharper disable once CheckNamespace

namespace GARTARO.C1.Plugins.Agent;

public class SettingsAgent : AgentBase, ISettingsAgent {
    [NotNull]
    private readonly IPluginResultFactory PluginResultFactory;
    public SettingsAgent([NotNull] IPluginResultFactory argPluginResultFactory, [NotNull]IChannelFactory argChannelFactory, PluginId argPluginId) : base(argPluginId, argChannelFactory) {
        PluginResultFactory = argPluginResultFactory;
    }

    /// <summary>
    /// Returns null when the call fails; a successful result whose payload or element groups are
    /// null still yields a PluginSettings, built from null.
    /// </summary>
    [CanBeNull]
    public async Task<PluginSettings> GetSettingsAsync() {
        WcfResult<SettingsWcf> lResult = await CreateClient().GetSettingsAsync();

        if (!lResult.IsSuccess) {
            return null;
        }

        return new PluginSettings(lResult.PluginResult?.ElementsGroups?.ToModel());
    }

    /// <summary>
    /// Success or failure is judged by ToUpdateResult; nothing is shown to the user here.
    /// </summary>
    [NotNull]
    public async Task<UpdateSettingsResult> TryUpdateSettingsAsync(string argKey, object argValue) {
        WcfResult<SettingsUpdateReturnTypeWcf> lResult = await CreateClient().UpdateSettingsAsync(argKey, argValue);

        return lResult.ToUpdateResult();
    }

    public async Task<UpdateSettingsResult> TryHandleEventAsync(PluginSettingsEvent argEvent, SettingItem argItem) {
        WcfResult<SettingsReturnTypeWcf> lResult = await CreateClient().HandleEventAsync(argEvent.ToWcf(), argItem.ToWcf());

        return lResult.ToUpdateResult();
    }
        
    [NotNull]
    private SettingsClient CreateClient() {
        return new SettingsClient(m_channelFactory, m_pluginId, WcfAPI.Timeouts);
    }
}

/// <summary>
/// ErrorMessageFromPlugin is never null: a null argument is stored as an empty string, which is
/// also the default.
/// </summary>
public class UpdateSettingsResult {
    public SettingsReturnType Type { get; }


    [NotNull]
    public string ErrorMessageFromPlugin { get; }

    public UpdateSettingsResult(SettingsReturnType argType, [CanBeNull] string argErrorFromPlugin = "") {
        Type = argType;
        ErrorMessageFromPlugin = argErrorFromPlugin ?? "";
    }
}
