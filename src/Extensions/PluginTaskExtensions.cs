/*
 * Turns a task received from a host process into the PluginTask model. It converts the task's
 * action with the given plugin id and capability, and shares its settings dictionary instead of
 * copying it.
 */
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Extensions;

public static class PluginTaskExtensions
{
	[NotNull]
	public static PluginTask ToModel([NotNull] this FileHandlingPluginTaskWcf argTask, PluginId argPluginId, PluginCapability argCapability)
	{
		return new PluginTask(argTask.Id, argTask.Action.ToModel(argPluginId, argCapability))
		{
			Settings = argTask.Settings,
		};
	}
}
