/*
 * Reads metadata from a plugin zip, installs plugins from zips and uninstalls them.
 */
using GARTARO.C1.Plugins.Common;

namespace GARTARO.C1.Plugins.Installer
{
    public interface IPluginInstaller
    {
        PluginMetaData TryReadMetaData(string argPathToZipFile);

        InstallResult Install(string argPathToZipFile);

        bool Uninstall(Plugin argPluginToBeUninstalled);
    }
}
