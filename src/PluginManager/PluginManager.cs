using System.Diagnostics;
using GARTARO.C1.Framework;
using GARTARO.C1.Localization;
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Installer;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.PluginManager;

/// <summary>
/// Main class of Capture One's Plugin API.
/// </summary>
public class PluginManager : IPluginManager
{
    /// <summary>
    /// ID of the plugin display as an "Open with" option.
    /// </summary>
    public const string BUILT_IN_OPEN_WITH_ID = "com.captureone.openwith";

    [NotNull]
    private readonly IPluginInstaller m_pluginInstaller;

    /// <summary>
    /// List of all installed plugins (NOT only the enabled ones)
    /// </summary>
    [NotNull]
    private readonly PluginsList m_plugins;

    [NotNull]
    private readonly string m_rootDirectory;

    /// <summary>
    /// List of all installed plugins (NOT only the enabled ones)
    /// </summary>
    [NotNull]
    [ItemNotNull]
    public IEnumerable<Plugin> Plugins => m_plugins.Get();

    /// <summary>
    /// Startup plugin init
    /// </summary>
    [NotNull]
    public async Task<IEnumerable<Plugin>> Init( [NotNull] [ItemNotNull] IEnumerable<SerializablePlugin> argSerializablePlugins
                                               , [NotNull] IEnumerable<Plugin> argPlugins )
    {
        // Startup runs in a fixed order: stale host processes are stopped before any plugin is
        // enabled, so a new host does not run alongside a leftover one.
        Log.LogLine(Log.TraceLevel.INFO, Log.TraceTag.PLUGINS, "Init plugins");

        // A kill failure is logged and skipped, so startup never stops here.
        TryKillingPluginProcesses();

        var pluginsToEnable = new List<Plugin>();

        foreach (Plugin plugin in argPlugins)
        {
            // Every given plugin is tracked, enabled or not, so disabled ones still show in
            // Plugins and can be uninstalled.
            m_plugins.Add(plugin);
            plugin.StateChanged += OnPluginStateChanged;
            // Saved state is matched by relative path, not by plugin ID. With duplicate paths, the
            // first saved entry wins.
            var serializablePlugin = argSerializablePlugins.FirstOrDefault(p => p.RelativePath == plugin.RelativePath);
            if (serializablePlugin != null)
            {
                // Built-in plugins are always enabled, even if the saved state says disabled.
                if (serializablePlugin.IsEnabled || plugin.IsBuiltIn)
                {
                    pluginsToEnable.Add(plugin);
                }
            }
            else
            {
                // A plugin with no saved state, such as a newly found one, is enabled by default.
                pluginsToEnable.Add(plugin);
            }
        }

        var tasks = new List<Task<bool>>();
        foreach (Plugin p in pluginsToEnable)
        {
            // All Enable calls start before any is awaited, so plugins enable in parallel. Their
            // bool results are not checked here.
            tasks.Add(p.Enable());
        }

        // If any Enable task throws, the exception comes out of Init after all tasks have
        // finished.
        await Task.WhenAll(tasks);
        
        // The return value lists the plugins that were asked to enable, whether or not enabling
        // worked.
        return pluginsToEnable;
    }

    [NotNull]
    public event EventHandler<Plugin> PluginStateChanged = (a, c) => { };

    private void OnPluginStateChanged(object argSender, EnabledState argState) => PluginStateChanged(this, (Plugin)argSender);

    /// <summary>
    /// This function installs a new plugin from a zip file
    /// </summary>
    /// <param name="argZipPath">Path to the zip file</param>
    /// <returns>Either an InstallSuccess or a plugin (for existing case)</returns>
    [NotNull]
    public async Task<IManagerInstallResult> InstallAsync([NotNull] string argZipPath)
    {
        // The body runs on the thread pool because extraction and file moves block. Calling from
        // the UI thread would otherwise freeze it.
        return await Task.Run<IManagerInstallResult>(() => {
            // This extracts the zip once to read the ID, and Install extracts it again. Each
            // extraction gets its own temp folder.
            PluginMetaData tempMetaData = m_pluginInstaller.TryReadMetaData(argZipPath);
            if (tempMetaData == null)
            {
                return new InstallError(InstallerErrorType.InvalidPluginInstaller, null);
            }

            // Duplicates are checked by plugin ID before anything is written to the plugin root.
            Plugin existingPlugin = Plugins.FirstOrDefault(p => p.MetaData.Id == tempMetaData.Id);
            if (existingPlugin != null)
            {
                return new AlreadyExist(existingPlugin);
            }

            InstallResult result = m_pluginInstaller.Install(argZipPath);
            if (result.IsSuccess)
            {
                // The list is updated only after the files have been moved, so a failed install
                // leaves it unchanged.
                m_plugins.Add(result.InstalledPlugin);
                result.InstalledPlugin.StateChanged += OnPluginStateChanged;

                return new InstallSuccess(result.InstalledPlugin);
            }
            else
            {
                return new InstallError(result.ErrorType, result.TargetDirectory);
            }
        });
    }

    /// <summary>
    /// Uninstall a given plugin, removing its files.
    /// </summary>
    [NotNull]
    public async Task<IManagerUninstallResult> UninstallAsync([NotNull] Plugin argPluginToRemove)
    {
        // An enabled plugin is disabled before its files are deleted. If disabling fails, the
        // files and the list entry stay.
        if (argPluginToRemove.Enabled == EnabledState.Enabled)
        {
            bool disabled = await argPluginToRemove.Disable();
            if (!disabled)
            {
                return new UninstallError(GetAbsolutePath(argPluginToRemove));
            }
        }

        // The plugin is removed from the list only if deleting its directory succeeded. On failure
        // it stays listed and can be retried.
        if (!m_pluginInstaller.Uninstall(argPluginToRemove))
        {
            return new UninstallError(GetAbsolutePath(argPluginToRemove));
        }
        else
        {
            m_plugins.Remove(argPluginToRemove);
        }

        return new UninstallSuccess(GetAbsolutePath(argPluginToRemove));
    }

    /// <summary>
    /// Disables all enabled plugins.
    /// </summary>
    /// <returns>Task to check when all plugins are "disabled"</returns>
    public async Task DisableAllAsync()
    {
        // Plugins are disabled one after another, not in parallel. Plugins returns a copy, so the
        // loop is not affected by list changes.
        foreach (Plugin plugin in Plugins.Where(p => p.Enabled == EnabledState.Enabled))
        {
            await plugin.Disable();
        }
    }

    /// <summary>
    /// Getter for all plugins having a given capability.
    /// </summary>
    [NotNull]
    public IEnumerable<Plugin> GetPlugins(PluginCapability argCapability)
    {
        // Only enabled plugins are returned. ToList fixes the result so later enable or disable
        // changes do not alter it.
        return Plugins.Where(p => p.Capabilities.Values.Contains(argCapability) && p.Enabled == EnabledState.Enabled).ToList();
    }

    /// <summary>
    /// Getting a plugin based on a given PluginID
    /// </summary>
    [CanBeNull]
    public Plugin GetPlugin(PluginId argId) => Plugins.FirstOrDefault(p => p.MetaData.Id == argId);

    /// <summary>
    /// Getter for all plugin interfaces based on the interface type.
    /// For example all agents or the installers.
    /// </summary>
    public IEnumerable<T> GetInterfaces<T>() where T : class =>
        Plugins.Select(p =>
        {
            // Disabled plugins yield null, and NoNulls drops them along with plugins that do not
            // expose T.
            if (p.Enabled == EnabledState.Enabled)
            {
                if (p.TryGetInterface(out T result))
                {
                    return result;
                }
            }

            return default(T);
        }).NoNulls();

    /// <summary>
    /// The path is built from stored values, so it stays valid after the plugin's files are
    /// deleted.
    /// </summary>
    private PluginPath GetAbsolutePath([NotNull] Plugin argPlugin) => new PluginPath(m_rootDirectory, argPlugin.RelativePath);

    /// <summary>
    /// Building constructor
    /// </summary>
    public PluginManager([NotNull] IPluginInstaller argPluginInstaller,
        [NotNull] string argPluginRootDir)
        {
             m_rootDirectory = argPluginRootDir;
             m_pluginInstaller = argPluginInstaller;
             m_plugins = new PluginsList();
        }

    /// <summary>
    /// Plugin host projects run under PluginHost.exe folder.
    /// Those might remain in the task manager after a crash.
    /// Let's kill it at startup.
    /// </summary>
    private void TryKillingPluginProcesses()
    {
        // Only the file name without extension is used, because GetProcessesByName matches by
        // process name. The folder part has no effect.
        var path = "PluginHost\\GARTARO.C1.PluginHostProcess.exe";

        foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(path)))
        {
            try
            {
                process.Kill();
            }
            catch (Exception ex)
            {
                // A process may exit between lookup and Kill, so a failure here is expected and is
                // not rethrown.
                Log.LogLineAndDebugFail(Log.TraceLevel.INFO, Log.TraceTag.PLUGINS, $"Exception while trying to kill plugin process: {ex}");
            }
        }
    }
    
    /// <summary>
    /// Running a plugin action. Reading the protocol and calling right functions within the plugin communication classes.
    /// </summary>
    /// <param name="argPluginAction">The action ID and plugin ID within plugin actions array.</param>
    /// <param name="argFilePaths">File paths passed to the action.</param>
    /// <param name="argActionSettings">Settings the plugin action can read based on executable settings JSON.</param>
    /// <param name="argEnvironment">Environment configuration for the action. Like color profile or export style.</param>
    /// <exception cref="InvalidOperationException"></exception>
    public async Task<IEnumerable<T>> RunAction<T>(PluginAction argPluginAction, IEnumerable<string> argFilePaths,
        IDictionary<string, object> argActionSettings, IDictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment) where T : class
    {
        // An unknown plugin ID, or a plugin without the matching agent, gives null, not an empty
        // sequence. Callers must check for null.
        Plugin plugin = GetPlugin(argPluginAction.PluginId);
        if (plugin is null) return null;

        switch (argPluginAction.Capability)
        {
            case PluginCapability.Publish:
            {
                var publishingAgent = plugin.GetInterface<IPublishingAgent>();
                if (publishingAgent is null) return null;

                // Null settings and environment become empty dictionaries, so the agent always
                // gets non-null maps.
                return (IEnumerable<T>) (await publishingAgent.RunPublishActionAsync(argPluginAction, argFilePaths,
                    argActionSettings ?? new Dictionary<string, object>(),
                    argEnvironment ?? new Dictionary<PluginTaskEnvironmentKeyWcf, string>())).Select(r => r.PluginResult);
            }
            case PluginCapability.Edit:
            {
                var editingAgent = plugin.GetInterface<IEditingAgent>();
                if (editingAgent is null) return null;

                return (IEnumerable<T>) (await editingAgent.RunEditActionAsync(argPluginAction, argFilePaths,
                    argActionSettings ?? new Dictionary<string, object>(),
                    argEnvironment ?? new Dictionary<PluginTaskEnvironmentKeyWcf, string>())).Select(r => r.PluginResult);
            }
            case PluginCapability.OpenWith:
            {
                var openWithAgent = plugin.GetInterface<IOpenWithAgent>();
                if (openWithAgent is null) return null;

                // Open-with actions take no settings, so argActionSettings is ignored here.
                return (IEnumerable<T>) (await openWithAgent.RunOpenWithActionAsync(argPluginAction, argFilePaths,
                    argEnvironment ?? new Dictionary<PluginTaskEnvironmentKeyWcf, string>()))
                    .Select(r => r.PluginResult);
            }
            // Any capability other than Publish, Edit or OpenWith throws.
            default:
                throw new InvalidOperationException("Currently only OpenWith nad Publish protocol is supported.");
        }
    }

    /// <summary>
    /// Gets a group of file names based on their extension.
    /// The values are size values. <br/>
    /// The fundamental use of this function is to provide a key value pairs to represent <br/>
    /// how many files of certain types are sent to a plugin action so that we can log it. <br/>
    /// It is provided to the matomo analytics.
    /// </summary>
    /// <param name="argFilePaths">Array of file paths.</param>
    /// <returns>We either return null if no file paths were selected or a dictionary with file type as a key and size as value of the dictionary.</returns>
    public static Dictionary<string, int> GetFileTypes(IEnumerable<string> argFilePaths) => argFilePaths?
        .GroupBy(Path.GetExtension)
        .Select(filesOfType => {
            // Example: "a.jpg", "b.jpg", "c.tif" gives {".jpg": 2, ".tif": 1}. Files with no
            // extension group under "".
            int fileCount = filesOfType.Count();
            return (filesOfType.Key, fileCount);
        }).ToDictionary(e => e.Key, e => e.fileCount);
}
