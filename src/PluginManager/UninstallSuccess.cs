/*
 * Manager-level result for an uninstall that completed, carrying the plugin's resolved path.
 */
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.PluginManager;

/// <summary>
/// Uninstall was successful.
/// </summary>
public class UninstallSuccess : IManagerUninstallResult
{
    /// <inheritdoc />
    public bool IsErrored => false;
    /// <inheritdoc />
    public PluginPath PluginPath { get; }

    public UninstallSuccess(PluginPath pluginPath)
    {
        PluginPath = pluginPath;
    }
}
