/*
 * Manager-level result for a completed install, wrapping the plugin that was installed.
 */
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.PluginManager;

/// <summary>
/// Install was successful
/// </summary>
public class InstallSuccess : IManagerInstallResult
{
    /// <summary>
    /// PluginName is read from the plugin's metadata once, at construction. TargetDir stays empty
    /// even on success.
    /// </summary>
    public InstallSuccess([NotNull] Plugin plugin)
    {
        Plugin = plugin;
        IsSuccess = true;
        AlreadyExists = false;
        PluginName = plugin.MetaData.Name;
        ErrorType = InstallerErrorType.NoError;
        TargetDir = "";
    }

    /// <inheritdoc />
    public Plugin Plugin { get; }

    /// <inheritdoc />
    public bool IsSuccess { get; }

    /// <inheritdoc />
    public bool AlreadyExists { get; }

    /// <inheritdoc />
    public string PluginName { get; set; }

    /// <inheritdoc />
    public InstallerErrorType ErrorType { get; set; }

    /// <inheritdoc />
    public string TargetDir { get; set; }
}
