using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Extensions;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Agent;

/// <summary>
/// Base for agents that run an action as tasks of the plugin, one per piece of work, as
/// PublishingAgent does.
/// </summary>
public abstract class FileHandlingAgent<TResult> : AgentWithActivity
{
    private readonly PluginCapability m_capability;

    protected FileHandlingAgent(IPluginTaskResultFactory argPluginTaskResultFactory, [NotNull] IChannelFactory argChannelFactory, PluginId argPluginId, [NotNull] Action<PluginTask, PluginId, bool> argTaskStartedAction, [NotNull] Action<PluginTask, IPluginResult> argTaskFinishedAction, PluginCapability argCapability) : base(argPluginTaskResultFactory, argPluginId, argTaskStartedAction, argTaskFinishedAction, argChannelFactory) {
        m_capability = argCapability;
    }

    /// <summary>
    /// Asks the plugin for the tasks, gives each task its own copy of the settings (when there
    /// are any) and of the environment, then runs them all; the results follow the task order.
    /// A failed task list is shown once and gives no results.
    /// </summary>
    protected async Task<IEnumerable<WcfResult<TResult>>> RunTasksAsync([NotNull] Func<WcfResult<List<FileHandlingPluginTaskWcf>>> argGetTasks, [CanBeNull] IDictionary<string, object> argActionSettings, [NotNull] IDictionary<PluginTaskEnvironmentKeyWcf, string> argEnvironment, [NotNull] Func<FileHandlingPluginTaskWcf, WcfResult<TResult>> argStartTask, [NotNull] Func<PluginTask, TResult, IPluginResult> argGetSuccessful) {
        WcfResult<List<FileHandlingPluginTaskWcf>> lResult = await Task.Run(argGetTasks);

        if (!lResult.IsSuccess || lResult.PluginResult == null) {
            PluginTaskResultFactory.GetFailed(lResult).ShowResultIfAvailable();

            return new List<WcfResult<TResult>>();
        }

        foreach (FileHandlingPluginTaskWcf lTask in lResult.PluginResult) {
            if (argActionSettings != null) {
                lTask.SetSettings(new Dictionary<string, object>(argActionSettings));
            }
            lTask.SetEnvironment(new Dictionary<PluginTaskEnvironmentKeyWcf, string>(argEnvironment));
        }

        List<Task<WcfResult<TResult>>> lTasks = lResult.PluginResult.Select(t => Task.Run(() => RunTask(t, argStartTask, argGetSuccessful))).ToList();
        return await Task.WhenAll(lTasks);
    }

    /// <summary>
    /// Every started task gets exactly one finish; cancellation is checked before success.
    /// </summary>
    private WcfResult<TResult> RunTask([NotNull] FileHandlingPluginTaskWcf argTask, [NotNull] Func<FileHandlingPluginTaskWcf, WcfResult<TResult>> argStartTask, [NotNull] Func<PluginTask, TResult, IPluginResult> argGetSuccessful) {
        PluginTask lModel = argTask.ToModel(m_pluginId, m_capability);
        TaskStarted.Invoke(lModel, m_pluginId, true);

        WcfResult<TResult> lTaskResult = argStartTask(argTask);

        IPluginResult lResult;
        if (lTaskResult.IsCancelled) {
            lResult = PluginTaskResultFactory.GetCancelled();
        } else if (lTaskResult.IsSuccess) {
            lResult = argGetSuccessful(lModel, lTaskResult.PluginResult);
        } else {
            lResult = PluginTaskResultFactory.GetFailed(lTaskResult);
        }

        TaskFinished.Invoke(lModel, lResult);
        return lTaskResult;
    }
}
