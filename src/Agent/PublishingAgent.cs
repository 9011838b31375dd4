/*
 * Runs publish actions of one plugin over WCF and reports each task's start and end to the
 * callbacks held by AgentWithActivity. GetPublishActionsAsync lists the actions offered for a file
 * count; RunPublishActionAsync asks the plugin to split an action over the files into tasks, gives
 * each task copies of the settings and environment, and passes them to GetPublishTaskResults,
 * which runs them concurrently. Each call builds a new PublishingClient.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GARTARO.C1.Framework;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Extensions;
using GARTARO.ResharperAnnotations;

// ReSharper disable once CheckNamespace

namespace GARTARO.C1.Plugins.Agent;

public class PublishingAgent : AgentWithActivity, IPublishingAgent {
    public PluginId PluginId => m_pluginId;

    public PublishingAgent(IPluginTaskResultFactory argPluginTaskResultFactory, [NotNull] IChannelFactory argChannelFactory, PluginId argPluginId, [NotNull] Action<PluginTask, PluginId, bool> argTaskStartedAction, [NotNull] Action<PluginTask, IPluginResult> argTaskFinishedAction) : base(argPluginTaskResultFactory,argPluginId,argTaskStartedAction, argTaskFinishedAction, argChannelFactory) {
    }

    /// <summary>
    /// A failed or missing result yields an empty list rather than an error; each returned action
    /// is tagged with this plugin's id and the Publish capability.
    /// </summary>
    public async Task<List<PluginAction>> GetPublishActionsAsync([NotNull]int argFilesAmount) {
        return await Task.Run(delegate {
            WcfResult<List<PluginActionWcf>> lPluginActionsResult = CreateClient()?.GetPublishingActions(argFilesAmount);

            List<PluginAction> lList = new List<PluginAction>();

            if (lPluginActionsResult != null && lPluginActionsResult.IsSuccess) {
                lList.AddRange(lPluginActionsResult.PluginResult.Select(ar => ar.ToModel(m_pluginId, PluginCapability.Publish)));
            }

            return lList;
        });
    }

    public async Task<List<WcfResult<PluginActionPublishResultWcf>>> RunPublishActionAsync([NotNull] PluginAction argPluginAction, [NotNull]IEnumerable<string> argFiles, [NotNull]IDictionary<string, object> argActionSettings, [NotNull]IDictionary<PluginTaskEnvironmentKeyWcf,string> argEnvironment) {
        WcfResult<List<FileHandlingPluginTaskWcf>> lResult = CreateClient()?.GetTasks(argPluginAction.ToWcf(), argFiles.ToList());
            
        // On failure the failure result is shown if available, and an empty list is returned
        // without starting any task.
        if (!lResult.IsSuccess || lResult.PluginResult == null) {
            PluginTaskResultFactory.GetFailed(lResult).ShowResultIfAvailable();

            return new List<WcfResult<PluginActionPublishResultWcf>>();
        }

        foreach (FileHandlingPluginTaskWcf lTask in lResult.PluginResult) {
            // Each task receives its own new dictionaries, so no task shares a settings or
            // environment instance with its siblings or with the caller.
            lTask.SetSettings(new Dictionary<string, object>(argActionSettings));
            lTask.SetEnvironment(new Dictionary<PluginTaskEnvironmentKeyWcf,string>(argEnvironment));
        }

        return await GetPublishTaskResults(lResult.PluginResult);
    }

    /// <summary>
    /// One client serves all tasks, which run in parallel on the thread pool; Task.WhenAll returns
    /// the results in input order, not completion order.
    /// </summary>
    private async Task<List<WcfResult<PluginActionPublishResultWcf>>> GetPublishTaskResults([NotNull] IEnumerable<FileHandlingPluginTaskWcf> argPluginResult) {
        PublishingClient lClient = CreateClient();
        List<Task<WcfResult<PluginActionPublishResultWcf>>> lTasks = new List<Task<WcfResult<PluginActionPublishResultWcf>>>();

        foreach (FileHandlingPluginTaskWcf lPluginTask in argPluginResult) {
            Task<WcfResult<PluginActionPublishResultWcf>> lActionTask = Task.Run(() => {
                PluginTask lModel = lPluginTask.ToModel(m_pluginId, PluginCapability.Publish);

                // TaskStarted fires before the remote call and TaskFinished after it, both on the
                // worker thread, so several tasks may invoke these callbacks at the same time.
                TaskStarted.Invoke(lModel, m_pluginId, true);

                WcfResult<PluginActionPublishResultWcf> lTaskResult = lClient.StartPublishTask(lPluginTask);

                IPluginResult lResult = null;
                    
                // Cancellation is checked before success, so a result flagged both ways is
                // reported as cancelled.
                if (lTaskResult.IsCancelled) {
                    lResult = PluginTaskResultFactory.GetCancelled();
                } else if (lTaskResult.IsSuccess) {
                    lResult = PluginTaskResultFactory.GetPublishSuccessful(lModel,lTaskResult.PluginResult);
                } else {
                    lResult = PluginTaskResultFactory.GetFailed(lTaskResult);
                }

                TaskFinished.Invoke(lModel, lResult);

                return lTaskResult;
            });

            lTasks.Add(lActionTask);
        }
        return (await Task.WhenAll(lTasks)).ToList();
    }

    [NotNull]
    private PublishingClient CreateClient() {
        return new PublishingClient(m_channelFactory, m_pluginId, WcfAPI.Timeouts);
    }
}
