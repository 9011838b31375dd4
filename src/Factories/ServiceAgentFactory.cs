/*
 * Creates a plugin's service agent objects by reflection, one per supported capability. Each
 * capability is looked up in a map from capability to agent type. The type is then instantiated
 * with one of two constructor argument sets. Task-style capabilities also receive the task result
 * factory and the task started and finished callbacks; the others receive the plain result
 * factory. Every agent gets the channel factory and the plugin id, and agents that fail to
 * construct are logged and left out.
 */
using System;
using System.Collections.Generic;
using GARTARO.C1.Framework;
using GARTARO.C1.Plugins.Common;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Factories;

public class ServiceAgentFactory
{
	[NotNull]
	private readonly IDictionary<PluginCapability, Type> m_serviceTypes;

	[NotNull]
	private readonly IChannelFactory m_channelFactory;

	[NotNull]
	private readonly Action<PluginTask, PluginId, bool> m_taskStartedAction;

	[NotNull]
	private readonly Action<PluginTask, IPluginResult> m_taskFinishedAction;

	[NotNull]
	private readonly IPluginTaskResultFactory m_pluginTaskResultFactory;

	[NotNull]
	private readonly IPluginResultFactory m_pluginResultFactory;

	public ServiceAgentFactory([NotNull] IDictionary<PluginCapability, Type> argServiceTypes, [NotNull] IChannelFactory argChannelFactory, [NotNull] Action<PluginTask, PluginId, bool> argTaskStartedAction, [NotNull] Action<PluginTask, IPluginResult> argTaskFinishedAction, [NotNull] IPluginTaskResultFactory argPluginTaskResultFactory, [NotNull] IPluginResultFactory argPluginResultFactory)
	{
		m_serviceTypes = argServiceTypes;
		m_channelFactory = argChannelFactory;
		m_taskStartedAction = argTaskStartedAction;
		m_taskFinishedAction = argTaskFinishedAction;
		m_pluginTaskResultFactory = argPluginTaskResultFactory;
		m_pluginResultFactory = argPluginResultFactory;
	}

	[NotNull]
	[ItemNotNull]
	internal IEnumerable<object> CreateServiceAgents([NotNull] CapabilitiesList argCapabilities, PluginId argPluginId)
	{
		// Agents are built eagerly into a list, so each is created once rather than on every
		// enumeration.
		List<object> agents = new List<object>();
		foreach (PluginCapability capability in argCapabilities.Values)
		{
			// A capability with no registered agent type is skipped silently.
			if (!m_serviceTypes.TryGetValue(capability, out Type agentType))
			{
				continue;
			}
			// A mapped capability that is not named in either case group is skipped as well.
			switch (capability)
			{
			case PluginCapability.Edit:
			case PluginCapability.Publish:
			case PluginCapability.OpenWith:
			case PluginCapability.ICC:
				TryAddAgentWithLongRunningTasksFunctionality(agents, agentType, argPluginId);
				break;
			case PluginCapability.Settings:
			case PluginCapability.VariantProcessing:
			case PluginCapability.ActionSettings:
				TryAddAgentWithoutLongRunningTasksFunctionality(agents, agentType, argPluginId);
				break;
			}
		}
		return agents;
	}

	private void TryAddAgentWithLongRunningTasksFunctionality(List<object> agents, Type argAgentType, PluginId argPluginId)
	{
		// Activator.CreateInstance needs a public constructor taking these five arguments in this
		// order. A type without one throws MissingMethodException, which TryAddAgent logs.
		TryAddAgent(agents, argAgentType, argPluginId, (type, id) => Activator.CreateInstance(type, m_pluginTaskResultFactory, m_channelFactory, id, m_taskStartedAction, m_taskFinishedAction));
	}

	private void TryAddAgentWithoutLongRunningTasksFunctionality(List<object> agents, Type argAgentType, PluginId argPluginId)
	{
		TryAddAgent(agents, argAgentType, argPluginId, (type, id) => Activator.CreateInstance(type, m_pluginResultFactory, m_channelFactory, id));
	}

	/// <summary>
	/// Any exception from the create function is logged with the type and id and then swallowed.
	/// The returned list may therefore hold fewer agents than there are capabilities, and one
	/// failing agent does not stop the rest.
	/// </summary>
	private void TryAddAgent([NotNull] List<object> agents, Type argType, PluginId argId, [NotNull] Func<Type, PluginId, object> argCreateAgentFunc)
	{
		try
		{
			agents.Add(argCreateAgentFunc(argType, argId));
		}
		catch (Exception ex)
		{
			Log.LogException(Log.TraceLevel.Error, Log.TraceTag.Plugins, ex, $"Exception when creating an agent {argType} {argId}");
		}
	}
}
