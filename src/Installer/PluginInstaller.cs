/*
 * Installs and removes plugins packaged as zip files under a root folder. Each zip is extracted to
 * a temp folder and its metadata is read through the discovery service. The extracted tree is then
 * moved to a folder named after the plugin id, and every failure after extraction deletes the temp
 * copy first. Uninstall rebuilds that folder from the relative path Install gave the plugin
 * factory.
 */
using GARTARO.C1.Framework;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Discovery;
using GARTARO.C1.Plugins.Common.Factories;
using GARTARO.C1.Plugins.Factories;
using GARTARO.C1.Plugins.PluginManager;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Installer;

internal class PluginInstaller : IPluginInstaller
{
    /// <summary>
    /// Parent of all installed plugin folders; Install creates it if it does not exist.
    /// </summary>
    [NotNull]
    private readonly string RootFolder;

    /// <summary>
    /// Called on each extraction to choose the folder the zip is unpacked into; that folder is
    /// later moved or deleted as a whole.
    /// </summary>
    [NotNull]
    private readonly Func<string> GetTempDirectory;
    
    [NotNull]
    private readonly IDiscoveryService m_discoveryService;

    [NotNull]
    private readonly IFileService m_fileService;

    [NotNull]
    private readonly IPluginFactory m_pluginFactory;

    [NotNull]
    private readonly Action<string> Log;

    /// <summary>
    /// Building constructor
    /// </summary>
    internal PluginInstaller(
        [NotNull] string argRootFolder,
        [NotNull] IFileService argFileService,
        [NotNull] IDiscoveryService argDiscoveryService,
        [NotNull] Func<string> argGetTempDirectory,
        [NotNull] IPluginFactory argPluginFactory,
        [NotNull] Action<string> argLog)
    {
        RootFolder = argRootFolder;
        GetTempDirectory = argGetTempDirectory;
        m_discoveryService = argDiscoveryService;
        m_pluginFactory = argPluginFactory;
        m_fileService = argFileService;
        Log = argLog;
    }

    /// <summary>
    /// Before installing the zip file, we want to read the metaData. The needed information is the PluginId.
    /// </summary>
    public PluginMetaData TryReadMetaData(string argPathToZipFile)
    {
        // A failed extraction and a package without readable metadata both give null.
        string extractionTargetFolder = Extract(argPathToZipFile);
        if (extractionTargetFolder is null) return null;
        PluginMetaData metaData = m_discoveryService.GetPathMetaData(extractionTargetFolder)?.MetaData;
        // Only the metadata is needed, so the extracted copy is removed again.
        m_fileService.DeleteDirectory(extractionTargetFolder);
        return metaData;
    }

    [CanBeNull]
    private string Extract([NotNull] string argZipFile)
    {
        string extractionTargetFolder = GetTempDirectory();
        Result extractionResult = m_fileService.Extract(argZipFile, extractionTargetFolder);
        // The outcome is logged whether or not extraction succeeded.
        Log($"Extracted from {argZipFile}: {extractionResult.Success}, {extractionResult.Error}");

        return extractionResult.Success ? extractionTargetFolder : null;
    }

    /// <summary>
    /// Install a plugin from its zip package
    /// </summary>
    public InstallResult Install(string argPathToZipFile)
    {
        Log("Installing plugin from " + argPathToZipFile + "...");
        // The zip is extracted again, because TryReadMetaData deletes its own copy.
        string extractionTargetFolder = Extract(argPathToZipFile);
        if (extractionTargetFolder is null)
        {
            // No target folder is known yet, so the failure carries the default empty directory.
            return InstallResult.Failure(InstallerErrorType.InternalError);
        }

        Log("Reading MetaData...");
        GetMetaDataResult pathMetaData = m_discoveryService.GetPathMetaData(extractionTargetFolder);


        // A null result and a result without metadata are both treated as an invalid package.
        if (pathMetaData?.MetaData == null)
        {
            m_fileService.DeleteDirectory(extractionTargetFolder);
            return InstallResult.Failure(InstallerErrorType.InvalidPluginInstaller);
        }

        if (!Directory.Exists(RootFolder))
        {
            Log("Creating plugin root directory");
            try
            {
                Directory.CreateDirectory(RootFolder);
            }
            catch (Exception ex)
            {
                Log("Unable to create plugin root directory: " + RootFolder + ". Exception: " + ex.Message);
                m_fileService.DeleteDirectory(extractionTargetFolder);
                // The root folder, not the plugin folder, is reported as the target here.
                return InstallResult.Failure(InstallerErrorType.CannotMoveToTargetDir, RootFolder);
            }
        }

        Log("Checking if target directory is empty...");
        // For example, a root of Plugins and an id whose text is abc give Plugins\abc on Windows.
        string targetFolder = Path.Combine(RootFolder, pathMetaData.MetaData.Id.ToString());
        // Any existing directory at this path counts as occupied, so the installer never
        // overwrites or merges into an earlier install.
        if (m_fileService.GetDirectoryInfo(targetFolder) != null)
        {
            m_fileService.DeleteDirectory(extractionTargetFolder);
            return InstallResult.Failure(InstallerErrorType.TargetDirectoryNonEmpty, targetFolder);
        }

        // move folder with the plugin to the plugin management folder
        Log("Moving files to target directory " + targetFolder + " ...");
        Result moveToTargetResult = m_fileService.MoveDirectory(extractionTargetFolder, targetFolder);
        if (!moveToTargetResult.Success)
        {
            m_fileService.DeleteDirectory(extractionTargetFolder);
            return InstallResult.Failure(InstallerErrorType.CannotMoveToTargetDir, targetFolder);
        }
        // The relative path .\<id> is what Uninstall trims back to <id> to find this same folder
        // under RootFolder.
        Plugin plugin = m_pluginFactory.CreatePlugin($".\\{pathMetaData.MetaData.Id}", pathMetaData.MetaData);


        Log("Plugin installed");
        return InstallResult.Success(plugin, targetFolder);
    }

    /// <summary>
    /// Uninstalls a plugin by deleting its directory.
    /// </summary>
    /// <returns>True if the uninstall was successful or false in case of a problem</returns>
    public bool Uninstall([NotNull] Plugin argPluginToBeUninstalled)
    {
        Log($"Removing plugin {argPluginToBeUninstalled.MetaData.Id}");
        string pluginDirPath = "";
        // Removes every leading dot and backslash, so .\abc becomes abc and Combine yields
        // RootFolder\abc.
        string cleanRelativePath = argPluginToBeUninstalled.RelativePath.TrimStart('.', '\\');
        try
        {
            pluginDirPath = Path.Combine(RootFolder, cleanRelativePath);
        }
        catch (Exception ex)
        {
            // Any exception from combining the paths ends the uninstall with false, and nothing is
            // deleted.
            Log($"Unable to combine paths. {RootFolder} and {cleanRelativePath}. Exception {ex.Message}");
            return false;
        }

        DirectoryInfo dirInfo = m_fileService.GetDirectoryInfo(pluginDirPath);
        if (dirInfo == null)
        {
            Log("Directory " + pluginDirPath + " doesn't exist - plugin already removed");
            // A missing folder is reported as success, so the caller can still drop the plugin
            // from its list.
            return true;
        }

        // The path comes from the DirectoryInfo, and the delete result decides the return value.
        Result result = m_fileService.DeleteDirectory(dirInfo.FullName);
        Log($"Delete directory result: {result.Success}, {result.Error}");
        return result.Success;
    }
}
