/*
 * Runs a plugin's open-with action over a set of files, using the same task machinery as editing
 * but with the OpenWith capability. Open-with actions take no settings, so only the task
 * environment is copied into each task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Agent;

/// <summary>
/// Host-side agent for a plugin's open-with capability; open-with actions take no settings.
/// </summary>
public class OpenWithAgent : FileHandlingAgent<PluginActionOpenWithResultWcf>, IOpenWithAgent {
    public OpenWithAgent(IPluginTaskResultFactory argPluginTaskResultFactory, [NotNull] IChannelFactory argChannelFactory, PluginId argPluginId, [NotNull] Action<PluginTask, PluginId, bool> argTaskStartedAction, [NotNull] Action<PluginTask, IPluginResult> argTaskFinishedAction) : base(argPluginTaskResultFactory, argChannelFactory, argPluginId, argTaskStartedAction, argTaskFinishedAction, PluginCapability.OpenWith) {
    }

    public async Task<IEnumerable<WcfResult<PluginActionOpenWithResultWcf>>> RunOpenWithActionAsync([NotNull] PluginAction argPluginAction, [NotNull] IEnumerable<string> argFiles, [NotNull] IDictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment) {
        // One client and one WCF form of the action serve the task listing and every task.
        OpenWithClient lClient = new OpenWithClient(m_channelFactory, m_pluginId, WcfAPI.Timeouts);
        PluginActionWcf lAction = argPluginAction.ToWcf();

        // Passing null settings makes RunTasksAsync skip SetSettings, so each task keeps the
        // settings the plugin gave it.
        return await RunTasksAsync(() => lClient.GetTasks(lAction, argFiles.ToList()), null, argEnvironment, lClient.StartOpenWithTask, PluginTaskResultFactory.GetOpenWithSuccessful);
    }
}
