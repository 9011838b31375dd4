namespace GARTARO.C1.Plugins.PluginManager;

public interface IManagerInstallResult
{
    /// <summary>
    /// The installed plugin, or the one already installed; null on an error.
    /// </summary>
    Plugin Plugin { get; }

    bool IsSuccess { get; }

    bool AlreadyExists { get; }

    string PluginName { get; }

    InstallerErrorType ErrorType { get; }

    string TargetDir { get; }
}
