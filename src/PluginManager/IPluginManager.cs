/*
 * Contract of the component that owns the plugin list: it fills the list from stored and given
 * plugins, changes it through asynchronous install, uninstall and disable calls, looks plugins up
 * by capability or id, and runs an action over file paths with settings and environment values.
 */
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;

namespace GARTARO.C1.Plugins.PluginManager;

public interface IPluginManager
{
    IEnumerable<Plugin> Plugins { get; }

    Task<IEnumerable<Plugin>> Init(IEnumerable<SerializablePlugin> argSerializablePlugins, IEnumerable<Plugin> argPlugins);

    Task<IManagerInstallResult> InstallAsync(string argZipPath);

    Task<IManagerUninstallResult> UninstallAsync(Plugin argPluginToRemove);

    Task DisableAllAsync();

    IEnumerable<Plugin> GetPlugins(PluginCapability argCapability);

    Plugin GetPlugin(PluginId argId);

    IEnumerable<T> GetInterfaces<T>() where T : class;

    Task<IEnumerable<T>> RunAction<T>(PluginAction argPluginAction, IEnumerable<string> argFilePaths,
        IDictionary<string, object> argActionSettings, IDictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment) where T : class;
}
