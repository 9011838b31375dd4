using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.PluginManager;

/// <summary>
/// This result is returned in case there is already a plugin with the same ID installed.
/// The installation is shut down in this case.
/// </summary>
public class AlreadyExist : IManagerInstallResult
{
    /// <summary>
    /// Building constructor
    /// </summary>
    /// <param name="plugin">Already installed plugin</param>
    public AlreadyExist([NotNull] Plugin plugin)
    {
        // The existing plugin is returned so the caller can refer to what is already installed.
        Plugin = plugin;
        IsSuccess = false;
        AlreadyExists = true;
        PluginName = plugin.MetaData.Name;
        // NoError here means the install was turned down, not that it failed. Callers must check
        // AlreadyExists.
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
