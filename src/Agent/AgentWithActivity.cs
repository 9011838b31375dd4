using System;
using GARTARO.C1.Plugins.Common;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Agent;

/// <summary>
/// Base for agents whose tasks report start and finish back to the plugin service.
/// </summary>
public class AgentWithActivity : AgentBase {


    /// <summary>
    /// Action taken from the pluginservice when an plugintask has started.
    /// </summary>
    [NotNull]
    internal readonly Action<PluginTask, PluginId, bool> TaskStarted;

    /// <summary>
    /// Action taken from the pluginservice (result) when an plugintask has finished.
    /// </summary>
    [NotNull]

    internal readonly Action<PluginTask, IPluginResult> TaskFinished;

    [NotNull]
    internal readonly IPluginTaskResultFactory PluginTaskResultFactory;
    /// <summary>
    /// The callbacks are stored without null checks; callers must pass non-null actions, since they
    /// are invoked directly.
    /// </summary>
    public AgentWithActivity(IPluginTaskResultFactory argPluginTaskResultFactory, PluginId argPluginId, [NotNull] Action<PluginTask, PluginId, bool> argTaskStarted, [NotNull] Action<PluginTask, IPluginResult> argTaskFinishedAction, [NotNull] IChannelFactory argChannelFactory) : base(argPluginId, argChannelFactory) {
        TaskStarted = argTaskStarted;
        TaskFinished = argTaskFinishedAction;
        PluginTaskResultFactory = argPluginTaskResultFactory;
    }
}
