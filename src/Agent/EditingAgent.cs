/*
 * Runs a plugin's edit action over a set of files. It asks the plugin for tasks and runs each of
 * them through the shared logic of FileHandlingAgent, tagged with the Edit capability. The editing
 * client makes the calls, and the host's task result factory turns each successful answer into an
 * edit result.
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
/// Host-side agent for a plugin's editing capability.
/// </summary>
public class EditingAgent : FileHandlingAgent<PluginActionEditResultWcf>, IEditingAgent {
    public EditingAgent(IPluginTaskResultFactory argPluginTaskResultFactory, [NotNull] IChannelFactory argChannelFactory, PluginId argPluginId, [NotNull] Action<PluginTask, PluginId, bool> argTaskStartedAction, [NotNull] Action<PluginTask, IPluginResult> argTaskFinishedAction) : base(argPluginTaskResultFactory, argChannelFactory, argPluginId, argTaskStartedAction, argTaskFinishedAction, PluginCapability.Edit) {
    }

    public async Task<IEnumerable<WcfResult<PluginActionEditResultWcf>>> RunEditActionAsync([NotNull] PluginAction argPluginAction, [NotNull] IEnumerable<string> argFiles, [NotNull] IDictionary<string, object> argActionSettings, [NotNull] IDictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment) {
        // One client and one WCF form of the action are shared by the task-list request and every
        // task it yields.
        EditingClient lClient = new EditingClient(m_channelFactory, m_pluginId, WcfAPI.Timeouts);
        PluginActionWcf lAction = argPluginAction.ToWcf();

        // argFiles is only enumerated inside the lambda, when RunTasksAsync runs it on a worker
        // thread; the action settings are passed on so each task gets its own copy.
        return await RunTasksAsync(() => lClient.GetTasks(lAction, argFiles.ToList()), argActionSettings, argEnvironment, lClient.StartEditTask, PluginTaskResultFactory.GetEditSuccessful);
    }
}
