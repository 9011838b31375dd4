/*
 * Thin client for the publishing contract. Unlike the edit and open-with clients, it also lists
 * the publish actions the plugin offers. Each of its three calls runs on a channel through
 * GetResult, and each has the timeout for its kind of call.
 */
using System.Collections.Generic;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Agent
{
    class PublishingClient : Client<IPluginHostPublishing>, IPluginHostPublishing {
        public PublishingClient([NotNull] IChannelFactory argChannelFactory, PluginId argId, [NotNull] Timeouts argTimeouts) : base(argChannelFactory, argId, argTimeouts) { }

        /// <summary>
        /// Bounded by GetActionsTimeout, which is separate from the task timeouts.
        /// </summary>
        public WcfResult<List<PluginActionWcf>> GetPublishingActions(int argFilesAmount) {
            return GetResult(channel => channel.GetPublishingActions(argFilesAmount), Timeouts.GetActionsTimeout);
        }

        /// <summary>
        /// The returned tasks are later started one by one through StartPublishTask.
        /// </summary>
        public WcfResult<List<FileHandlingPluginTaskWcf>> GetTasks(PluginActionWcf argAction, List<string> argFiles) {
            return GetResult(channel => channel.GetTasks(argAction, argFiles), Timeouts.GetTasksTimeout);
        }

        public WcfResult<PluginActionPublishResultWcf> StartPublishTask(FileHandlingPluginTaskWcf argTask) {
            return GetResult(channel => channel.StartPublishTask(argTask), Timeouts.RunTaskTimeout);
        }
    }
}
