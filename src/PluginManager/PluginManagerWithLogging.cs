using GARTARO.C1.Framework;
using GARTARO.C1.Framework.UserAnalytics;
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Installer;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.PluginManager;

/// <summary>
/// Wrapper around a plugin manager logging the events into a plugin log.
/// </summary>
public class PluginManagerWithLogging : IPluginManager
{
    [NotNull]
    private readonly PluginManager m_pluginManager;

    /// <summary>
    /// Stored but never called in this class.
    /// </summary>
    [NotNull]
    private readonly Func<string, string, bool, bool> m_userLogFunc;
    [NotNull]
    private readonly PluginAnalyticsReporter m_pluginAnalytics;
    [NotNull]
    public IEnumerable<Plugin> Plugins => m_pluginManager.Plugins;

    /// <summary>
    /// Constructer for plugin manager wrapper with log.
    /// </summary>
    /// <param name="argPluginManager">The plugin manager instance.</param>
    /// <param name="argUserLogFunc">Debugging helper function. Actually unused.</param>
    /// <param name="argAnalyticsMonitor">Object reporting user analytics</param>
    public PluginManagerWithLogging([NotNull] PluginManager argPluginManager, [NotNull] Func<string, string, bool, bool> argUserLogFunc, [NotNull] IUserAnalyticsMonitor argAnalyticsMonitor)
    {
        m_pluginManager = argPluginManager;
        m_userLogFunc = argUserLogFunc;
        // The reporter is created here, so each wrapper has its own reporter around the given
        // monitor.
        m_pluginAnalytics = new PluginAnalyticsReporter(argAnalyticsMonitor);
    }
    
    private void LogMessage(string argMessage) => Log.LogLine(Log.TraceLevel.INFO, Log.TraceTag.PLUGINS, argMessage);

    /// <summary>
    /// Initializing the plugin manager will enable the plugins based on plugin meta data.
    /// </summary>
    /// <param name="argSerializablePlugins">Meta data of plugins serialized from the user config file.</param>
    /// <param name="argPlugins">Plugin instances based on available plugins on the need.</param>
    /// <returns>List of all plugins that are loaded to the memory and their configuration meta data.</returns>
    [NotNull]
    public async Task<IEnumerable<Plugin>> Init([NotNull] IEnumerable<SerializablePlugin> argSerializablePlugins, [NotNull] IEnumerable<Plugin> argPlugins)
    {
        List<Plugin> result = (await m_pluginManager.Init(argSerializablePlugins, argPlugins)).ToList();
        // Example log line: "id1 Enabled, id2 Disabled". State is read after Init has awaited all
        // Enable tasks.
        LogMessage(string.Join(", ", result.Select(p => p.MetaData.Id + " " + p.Enabled).ToList()));
        return result;
    }

    /// <summary>
    /// Installing a plugin from a path to a zip file.
    /// If the plugin is already installed, it shuts down the installation.
    /// The function returns a success or error structure.
    /// </summary>
    /// <param name="argZipPath">Path to the plugin zip file.</param>
    /// <returns>The Plugin install result structure and plugin data upon success.</returns>
    [NotNull]
    public async Task<IManagerInstallResult> InstallAsync([NotNull] string argZipPath)
    {
        LogMessage("Installing plugin from " + argZipPath);

        IManagerInstallResult result = await m_pluginManager.InstallAsync(argZipPath);
        
        // Plugin is null for InstallError, so the null-conditional keeps this log line from
        // throwing.
        LogMessage($"Installation DONE. id: {result.Plugin?.MetaData.Id}, name: {result.PluginName}, " +
                   $"Result: IsSuccess: {result.IsSuccess}, alreadyExists: {result.AlreadyExists}, " +
                   $"errorType: {result.ErrorType}, targetDir: {result.TargetDir}");

        return result;
    }

    /// <summary>
    /// Uninstalling a plugin.
    /// The plugin is disabled if needed and its directory is removed from disk.
    /// </summary>
    /// <param name="argPluginToRemove">Plugin to be removed</param>
    /// <returns>Result of uninstalling the plugin.</returns>
    public async Task<IManagerUninstallResult> UninstallAsync(Plugin argPluginToRemove)
    {
        // argPluginToRemove must not be null, because its ID is read before the call.
        LogMessage($"Uninstalling {argPluginToRemove.MetaData.Id}");
        IManagerUninstallResult result = await m_pluginManager.UninstallAsync(argPluginToRemove);
        // Name and ID are read from the plugin object, which is still usable after it is removed
        // from the list.
        LogMessage($"Uninstall DONE. id: {argPluginToRemove.MetaData.Id}, name: {argPluginToRemove.MetaData.Name}, Result: IsErrored: {result.IsErrored}");
        return result;
    }

    /// <summary>
    /// Getting a list of plugins based on their main capability.
    /// </summary>
    /// <param name="argCapability">Protocol (main pipeline) capability.</param>
    /// <returns>Returns a list of plugin instances.</returns>
    public IEnumerable<Plugin> GetPlugins(PluginCapability argCapability) => m_pluginManager.GetPlugins(argCapability);

    /// <summary>
    /// Getting a plugin instance based on a plugin ID.
    /// </summary>
    /// <param name="argId">Plugin ID.</param>
    /// <returns>Plugin instance or in case it's missing null.</returns>
    public Plugin GetPlugin(PluginId argId) => m_pluginManager.GetPlugin(argId);

    /// <summary>
    /// Disabling all plugins
    /// </summary>
    /// <returns>Nothing to return.</returns>
    public Task DisableAllAsync()
    {
        // Only the start is logged. Completion is not, because the task is passed through without
        // being awaited.
        LogMessage("Disabling all plugins...");
        return m_pluginManager.DisableAllAsync();
    }

    /// <summary>
    /// Generic interface getter. This is used to get the agents.
    /// </summary>
    /// <typeparam name="T">The interface type.</typeparam>
    /// <returns>Enumeration of interfaces of the enabled plugins.</returns>
    public IEnumerable<T> GetInterfaces<T>() where T : class => m_pluginManager.GetInterfaces<T>();

    /// <summary>
    /// Calling a plugin action passing a plugin meta data identifiers, file path arrays, and sending settings parameters.
    /// </summary>
    /// <param name="argPluginAction">Plugin ID and plugin action ID</param>
    /// <param name="argFilePaths">File paths for the images to work with, if nothing is given, an empty array should be sent.</param>
    /// <param name="argActionSettings">Parameters that are read by the plugin action script, if default values are accepted empty array is given.</param>
    /// <param name="argEnvironment">Environment configuration for the plugin. For example color profile and export styles.</param>
    public Task<IEnumerable<T>> RunAction<T>(PluginAction argPluginAction, IEnumerable<string> argFilePaths,
        IDictionary<string, object> argActionSettings, IDictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment) where T : class
    {
        // The open-with use is reported when it is requested, before the action runs. It counts
        // even if the plugin is missing or the action fails.
        if (argPluginAction.ReportAnalytics && argPluginAction.Capability == PluginCapability.OpenWith)
        {
            m_pluginAnalytics.TrackOpenWith(argPluginAction);
        }

        return m_pluginManager.RunAction<T>(argPluginAction, argFilePaths, argActionSettings, argEnvironment);
    }
}
