using GARTARO.C1.Plugins.PluginManager;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Installer;

/// <summary>
/// Result describing if the installation was successful.
/// </summary>
public class InstallResult
{
    /// <summary>
    /// Determine whether the install operation was successful or not
    /// </summary>
    public bool IsSuccess { get; set; }

    /// <summary>
    /// In case the installation was successful this plugin object has all the needed data
    /// </summary>
    [CanBeNull]
    public Plugin InstalledPlugin;

    /// <summary>
    /// In case of error, this field will contain the error code
    /// </summary>
    public InstallerErrorType ErrorType;

    /// <summary>
    /// In case of error, this field may or may not contain the target directory where the plugin tried to be placed
    /// </summary>
    [CanBeNull]
    public string TargetDirectory;

    /// <summary>
    /// Initalize InstallResult as success result
    /// </summary>
    [NotNull]
    public static InstallResult Success([NotNull] Plugin argPlugin,
        [NotNull] string argTargetDirectory) =>
        new InstallResult(true, argPlugin, argTargetDirectory);

    /// <summary>
    /// Initalize InstallResult as failed result
    /// </summary>
    [NotNull]
    public static InstallResult Failure(InstallerErrorType argType,
        [NotNull] string argTargetDirectory = "") =>
        new InstallResult(false, null, argTargetDirectory, argType);

    /// <summary>
    /// This is private, so results are only built through Success or Failure.
    /// </summary>
    private InstallResult(bool argIsSuccess,
        [CanBeNull] Plugin argInstalledPlugin,
        [NotNull] string argTargetDir = "",
        InstallerErrorType argType = InstallerErrorType.NoError)
    {
        // This enforces that a success result always carries a plugin. Failure always passes null,
        // so it never throws.
        if (argIsSuccess && argInstalledPlugin == null) throw new ArgumentNullException();

        InstalledPlugin = argInstalledPlugin;
        ErrorType = argType;
        // Failure defaults the directory to "", so TargetDirectory is non-null whenever the
        // factory methods are used.
        TargetDirectory = argTargetDir;
        IsSuccess = argIsSuccess;
    }
}
