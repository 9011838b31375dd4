/*
 * Tests the plugin installer by reading a zipped manifest with PluginInstaller and by installing
 * through a PluginManager that wraps it. Each test builds a plugin folder with TestHost, zips it
 * into the host root, then changes the zip or the install root so that one error case occurs. The
 * class also acts as the installer's plugin factory, with RootPath as the install root.
 */
using System.IO.Compression;
using GARTARO.C1.Framework.IO;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Factories;
using GARTARO.C1.Plugins.Factories;
using GARTARO.C1.Plugins.Installer;
using GARTARO.C1.Plugins.PluginManager;
using Xunit;

namespace GARTARO.C1.Plugins.Tests;

/// <summary>
/// Installing plugins from zip files with the real installer, joined as PluginInstallerFactory
/// joins it.
/// </summary>
public class InstallTests : IPluginFactory
{
    private readonly TestHost m_host = new();
    private readonly PluginInstaller m_installer;

    public string RootPath => Path.Combine(m_host.Root, "installed");

    /// <summary>
    /// A Plugin needs WPF, which does not run here; the error paths never get this far.
    /// </summary>
    public Plugin CreatePlugin(string argRelativePath, PluginMetaData argMetaData) => throw new NotSupportedException();

    public InstallTests()
    {
        // The installer gets a fresh temporary folder from each call of the lambda, and this test
        // class as its factory.
        m_installer = new PluginInstaller(RootPath, new FileOperationHelpers(), DiscoveryServiceFactory.Get(), () => Directory.CreateTempSubdirectory().FullName, this, s => { });
    }

    [Fact]
    public void TryReadMetaDataReadsTheZipManifest()
    {
        PluginMetaData metaData = m_installer.TryReadMetaData(Zip("com.example.copy", withManifest: true));

        Assert.Equal(PluginId.TryCreate("com.example.copy"), metaData.Id);
        Assert.Equal("Copy", metaData.Name);
        Assert.Equal("plugin.dll", metaData.EntryPoint);
    }

    [Theory]
    [InlineData("not a zip", InstallerErrorType.InvalidPluginInstaller)]
    [InlineData("no manifest", InstallerErrorType.InvalidPluginInstaller)]
    [InlineData("bad id", InstallerErrorType.InvalidPluginInstaller)]
    [InlineData("target exists", InstallerErrorType.TargetDirectoryNonEmpty)]
    public async Task InstallAsyncReportsItsErrors(string argCase, InstallerErrorType argError)
    {
        // Only "bad id" builds the plugin from "not an id", and only "no manifest" leaves out
        // manifest.json. Every other case uses com.example.copy, so "target exists" collides with
        // the folder created below.
        string zip = Zip(argCase == "bad id" ? "not an id" : "com.example.copy", withManifest: argCase != "no manifest");
        if (argCase == "not a zip")
        {
            // The text overwrites the archive at the same path, so the file still exists but is no
            // longer a zip.
            File.WriteAllText(zip, "plain text");
        }
        if (argCase == "target exists")
        {
            // This creates the folder under RootPath named after the plugin id, and the expected
            // error is TargetDirectoryNonEmpty.
            Directory.CreateDirectory(Path.Combine(RootPath, "com.example.copy"));
        }

        IManagerInstallResult result = await new PluginManager.PluginManager(m_installer, RootPath).InstallAsync(zip);

        Assert.False(result.IsSuccess);
        Assert.Equal(argError, result.ErrorType);
        Assert.Null(result.Plugin);
    }

    private string Zip(string argId, bool withManifest)
    {
        string folder = m_host.CreatePluginFolder(argId);
        if (!withManifest)
        {
            File.Delete(Path.Combine(folder, "manifest.json"));
        }
        // The zip is written next to the plugin folder, not inside the folder being archived.
        string zip = Path.Combine(m_host.Root, argId + ".zip");
        ZipFile.CreateFromDirectory(folder, zip);
        return zip;
    }
}
