/*
 * Forwards the settings of one plugin action to the plugin's host process and maps the answers
 * back to model types. Each call builds a new ActionSettingsClient from the inherited channel
 * factory and plugin id, sends the action in its WCF form with a copy of the caller's values, and
 * awaits the answer. When a call fails, the injected result factory turns it into a result that is
 * shown at once; get and validate then return null, and update returns false. Apart from its
 * constructor arguments, the agent keeps no state between calls.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GARTARO.C1.PluginHostProcess;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.C1.Plugins.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Agent;

/// <summary>
/// Agent for the settings of a plugin's actions; a failed call is shown to the user.
/// </summary>
public class ActionSettingsAgent : AgentBase, IActionSettingsAgent {
    /// <summary>
    /// Turns failed WCF results into something shown to the user; used on every failure path below.
    /// </summary>
    [NotNull]
    private readonly IPluginResultFactory PluginResultFactory;

    public ActionSettingsAgent([NotNull] IPluginResultFactory argPluginResultFactory, [NotNull] IChannelFactory argChannelFactory, PluginId argPluginId) : base(argPluginId, argChannelFactory) {
        PluginResultFactory = argPluginResultFactory;
    }

    [CanBeNull]
    public async Task<PluginSettings> GetSettingsAsync([NotNull] PluginAction argAction, [NotNull] IDictionary<string, object> argCurrentValues) {
        // Copying into a new Dictionary means the client always gets a concrete Dictionary,
        // whatever IDictionary type the caller passed.
        WcfResult<SettingsWcf> lResult = await CreateClient().GetSettingsAsync(argAction.ToWcf(), new Dictionary<string, object>(argCurrentValues));

        if (!lResult.IsSuccess) {
            PluginResultFactory.GetFailed(lResult).ShowResultIfAvailable();
            return null;
        }

        // A successful answer with no result or no groups gives PluginSettings built from null,
        // not a null return.
        return new PluginSettings(lResult.PluginResult?.ElementsGroups?.ToModel());
    }

    /// <returns>True when the plugin took the value.</returns>
    public async Task<bool> TryUpdateSettingsAsync([NotNull] PluginAction argAction, [NotNull] IDictionary<string, object> argCurrentValues, string argKey, object argValue) {
        WcfResult<bool> lResult = await CreateClient().UpdateSettingsAsync(argAction.ToWcf(), new Dictionary<string, object>(argCurrentValues), argKey, argValue);

        if (!lResult.IsSuccess) {
            PluginResultFactory.GetFailed(lResult).ShowResultIfAvailable();
        }

        // False either when the call failed or when the plugin answered false; only a successful
        // call answered true gives true.
        return lResult.IsSuccess && lResult.PluginResult;
    }

    [CanBeNull]
    public async Task<PluginValidationResult> ValidateSettingsAsync([NotNull] PluginAction argAction, [NotNull] IDictionary<string, object> argSettings) {
        WcfResult<ValidationResultWcf> lResult = await CreateClient().ValidateSettingsAsync(argAction.ToWcf(), new Dictionary<string, object>(argSettings));

        if (!lResult.IsSuccess) {
            PluginResultFactory.GetFailed(lResult).ShowResultIfAvailable();
            return null;
        }

        return lResult.PluginResult.ToModel();
    }

    /// <summary>
    /// Every call gets a fresh client using the shared timeouts from WcfAPI.Timeouts.
    /// </summary>
    [NotNull]
    private ActionSettingsClient CreateClient() {
        return new ActionSettingsClient(m_channelFactory, m_pluginId, WcfAPI.Timeouts);
    }
}
