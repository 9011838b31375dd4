/*
 * Manager-level result for a failed install, carrying the error type and, where known, the folder
 * it was aimed at.
 */
namespace GARTARO.C1.Plugins.PluginManager;

/// <summary>
/// Install was not successful
/// </summary>
public class InstallError : IManagerInstallResult
{
    /// <summary>
    /// The target directory may be null, which happens when the package metadata could not be read.
    /// </summary>
    public InstallError(InstallerErrorType errorType, string argTargetDir)
    {
        Plugin = null;
        IsSuccess = false;
        AlreadyExists = false;
        PluginName = "";
        ErrorType = errorType;
        TargetDir = argTargetDir;
    }

    /// <inheritdoc />
		public Plugin Plugin { get; }

		/// <inheritdoc />
		public bool IsSuccess { get; }

		/// <inheritdoc />
		public bool AlreadyExists { get; }

		/// <inheritdoc />
		public string PluginName { get; }

		/// <inheritdoc />
		public InstallerErrorType ErrorType { get; }

		/// <inheritdoc />
		public string TargetDir { get; }
}
