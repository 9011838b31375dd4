/*
 * Creates one PluginInstaller on the first call and caches it in a static field. The same instance
 * is handed back afterwards.
 */
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.IO;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Discovery;
using GARTARO.C1.Plugins.Common.Factories;
using GARTARO.C1.Plugins.Installer;

namespace GARTARO.C1.Plugins.Factories;

public static class PluginInstallerFactory
{
	private static IPluginInstaller s_pluginInstaller;

	public static IPluginInstaller GetInstaller(IPluginFactory argPluginFactory, ITemporaryFileManager argTemporaryFileManager)
	{
		// Once an installer is cached, later calls return it and ignore their own arguments.
		if (s_pluginInstaller != null)
		{
			return s_pluginInstaller;
		}
		IDiscoveryService discoveryService = DiscoveryServiceFactory.Get();
		// The temp folder provider is passed as a method delegate, and installer messages are
		// logged as plugin errors.
		s_pluginInstaller = new PluginInstaller(argPluginFactory.RootPath, new FileOperationHelpers(), discoveryService, argTemporaryFileManager.GetTempSubDirectory, argPluginFactory, delegate(string s)
		{
			Log.LogLine(Log.TraceLevel.Error, Log.TraceTag.Plugins, s);
		});
		return s_pluginInstaller;
	}
}
