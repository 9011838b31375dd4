/*
 * Kinds of installer failure, with NoError for the case without one.
 */
namespace GARTARO.C1.Plugins.PluginManager;

public enum InstallerErrorType
{
    NoError,
    InternalError,
    InvalidPluginInstaller,
    CannotMoveToTargetDir,
    TargetDirectoryNonEmpty,
}
