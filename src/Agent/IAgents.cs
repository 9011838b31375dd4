/*
 * Contracts through which the host application uses each capability of a plugin, one interface per
 * capability. Publish, edit and open-with take the chosen action, the files and the task
 * environment, and return one WCF result per task; only publish and edit also take action
 * settings. The two settings interfaces cover plugin-wide settings and per-action settings;
 * variant processing returns the action's processing setup.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Settings;

namespace GARTARO.C1.Plugins.Agent;

public interface IPublishingAgent
{
    PluginId PluginId { get; }

    /// <summary>
    /// Returns the publish actions the plugin offers for the given number of files.
    /// </summary>
    Task<List<PluginAction>> GetPublishActionsAsync(int argFilesAmount);

    /// <summary>
    /// Unlike edit and open-with, the results come back as a List.
    /// </summary>
    Task<List<WcfResult<PluginActionPublishResultWcf>>> RunPublishActionAsync(PluginAction argPluginAction, IEnumerable<string> argFiles, IDictionary<string, object> argActionSettings, IDictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment);
}

public interface IEditingAgent
{
    Task<IEnumerable<WcfResult<PluginActionEditResultWcf>>> RunEditActionAsync(PluginAction argPluginAction, IEnumerable<string> argFiles, IDictionary<string, object> argActionSettings, IDictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment);
}

public interface IOpenWithAgent
{
    Task<IEnumerable<WcfResult<PluginActionOpenWithResultWcf>>> RunOpenWithActionAsync(PluginAction argPluginAction, IEnumerable<string> argFiles, IDictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment);
}

public interface ISettingsAgent
{
    Task<PluginSettings> GetSettingsAsync();

    /// <summary>
    /// The answer carries the return type and any error text from the plugin, as the example
    /// program reads them.
    /// </summary>
    Task<UpdateSettingsResult> TryUpdateSettingsAsync(string argKey, object argValue);

    Task<UpdateSettingsResult> TryHandleEventAsync(PluginSettingsEvent argEvent, SettingItem argItem);
}

public interface IActionSettingsAgent
{
    /// <summary>
    /// The current values are sent along with the action, so the plugin can base the settings it
    /// returns on them.
    /// </summary>
    Task<PluginSettings> GetSettingsAsync(PluginAction argAction, IDictionary<string, object> argCurrentValues);

    Task<bool> TryUpdateSettingsAsync(PluginAction argAction, IDictionary<string, object> argCurrentValues, string argKey, object argValue);

    /// <summary>
    /// Checks a full set of action settings before the action is run.
    /// </summary>
    Task<PluginValidationResult> ValidateSettingsAsync(PluginAction argAction, IDictionary<string, object> argSettings);
}

public interface IVariantProcessingAgent
{
    /// <summary>
    /// The processing settings for the action come back as an XML string.
    /// </summary>
    Task<string> GetVariantProcessingXml(PluginAction argAction);

    Task<ProcessingSettingsVisibility> GetProcessingSettingsVisibilityForAction(PluginAction argAction);
}
