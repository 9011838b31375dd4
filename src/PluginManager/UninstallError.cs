using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.PluginManager;

/// <summary>
/// Uninstall was not successful.
/// </summary>
public class UninstallError : IManagerUninstallResult
{
    /// <summary>
    /// The path is computed even when disabling failed and nothing was deleted.
    /// </summary>
    public UninstallError([NotNull] PluginPath pluginPath)
    {
        PluginPath = pluginPath;
    }

    /// <inheritdoc />
    public bool IsErrored => true;

    /// <inheritdoc />
    public PluginPath PluginPath { get; }
}
