/*
 * Tells whether uninstalling failed and which plugin path it concerned.
 */
namespace GARTARO.C1.Plugins.PluginManager;

public interface IManagerUninstallResult
{
    bool IsErrored { get; }

    PluginPath PluginPath { get; }
}
