/*
 * Builds Plugin objects from a folder path relative to the plugins root and the plugin's metadata.
 * Each plugin is paired with an icon and a plugin service. The constructor creates one
 * PluginServiceFactory, which supplies both RootPath and the per-plugin services. Every plugin
 * made here therefore shares that root and the same built-in flag.
 */
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Factories;

public class PluginFactory : IPluginFactory
{
	[NotNull]
	private readonly PluginServiceFactory m_pluginServicesFactory;

	private bool m_builtinPlugins;

	[NotNull]
	public string RootPath => m_pluginServicesFactory.RootPath;

	[NotNull]
	private readonly ImageSource m_defaultImage;

	public PluginFactory([NotNull] string argPluginsLogFolder, [NotNull] string argPluginsRootFolder, [NotNull] ImageSource argDefaultImage, bool argBuiltinPlugins, [NotNull] ServiceAgentFactory argServiceAgentFactory)
	{
		m_pluginServicesFactory = new PluginServiceFactory(argPluginsLogFolder, argPluginsRootFolder, argServiceAgentFactory);
		m_builtinPlugins = argBuiltinPlugins;
		m_defaultImage = argDefaultImage;
	}

	[NotNull]
	public Plugin CreatePlugin([NotNull] string argRelativePath, [NotNull] PluginMetaData argMetaData)
	{
		// Path.Combine joins the root, the relative folder and the file name. For example, root
		// C:\P and folder Foo give C:\P\Foo\icon.png. A rooted relative path discards RootPath.
		string imagePath = Path.Combine(RootPath, argRelativePath, "icon.png");
		return new Plugin(argRelativePath, argMetaData, GetImage(imagePath), m_pluginServicesFactory.CreatePluginService(argMetaData.Id, argRelativePath, new EntryPoint(argMetaData.EntryPoint)), m_builtinPlugins);
	}

	[NotNull]
	private ImageSource GetImage([NotNull] string argImagePath)
	{
		// A missing icon falls back to the default image given to the constructor. An existing
		// file that cannot be decoded throws out of EndInit.
		if (!File.Exists(argImagePath))
		{
			return m_defaultImage;
		}
		BitmapImage bitmapImage = new BitmapImage();
		bitmapImage.BeginInit();
		// OnLoad reads the whole file during EndInit, so the file is not held open. Freeze then
		// makes the image immutable and usable from other threads.
		bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
		bitmapImage.UriSource = new Uri(argImagePath);
		bitmapImage.EndInit();
		bitmapImage.Freeze();
		return bitmapImage;
	}
}
