/*
 * Wraps each plugin in a PluginWcfService built from two deferred steps. One step starts the
 * plugin's host process for a given main process id; the other makes service agents for given
 * capabilities. Both steps close over the log folder, root folder, plugin id and entry point, so
 * CreatePluginService itself starts no process.
 */
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Factories;

/// <summary>
/// Makes the services that run plugins found under one root folder, each in its own host process.
/// </summary>
public class PluginServiceFactory
{
	[NotNull]
	private readonly string m_pluginsLogFolder;

	[NotNull]
	private readonly ServiceAgentFactory m_serviceAgentFactory;

	[NotNull]
	public string RootPath { get; }

	public PluginServiceFactory([NotNull] string argPluginsLogFolder, [NotNull] string argPluginsRootFolder, [NotNull] ServiceAgentFactory argServiceAgentFactory)
	{
		m_pluginsLogFolder = argPluginsLogFolder;
		RootPath = argPluginsRootFolder;
		m_serviceAgentFactory = argServiceAgentFactory;
	}

	[NotNull]
	public IPluginService CreatePluginService([NotNull] PluginId argId, [NotNull] string argRelativePath, [NotNull] EntryPoint argEntryPoint)
	{
		return new PluginWcfService(
			argMainProcessId => PluginProcessFactory.CreateProcess(m_pluginsLogFolder, new PluginPath(RootPath, argRelativePath), argEntryPoint, argId, argMainProcessId),
			argCapabilities => m_serviceAgentFactory.CreateServiceAgents(argCapabilities, argId));
	}
}
