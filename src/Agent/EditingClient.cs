/*
 * Thin client for the editing contract: each method makes one call on a channel through the base
 * class's GetResult, which wraps the answer in a WcfResult.
 */
using System.Collections.Generic;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Agent
{
    class EditingClient : Client<IPluginHostEditing>, IPluginHostEditing {
        public EditingClient([NotNull] IChannelFactory argChannelFactory, PluginId argId, [NotNull] Timeouts argTimeouts) : base(argChannelFactory, argId, argTimeouts) { }

        /// <summary>
        /// Listing tasks is bounded by GetTasksTimeout.
        /// </summary>
        public WcfResult<List<FileHandlingPluginTaskWcf>> GetTasks(PluginActionWcf argAction, List<string> argFiles) {
            return GetResult(channel => channel.GetTasks(argAction, argFiles), Timeouts.GetTasksTimeout);
        }

        /// <summary>
        /// Running an edit task is bounded by RunTaskTimeout, separately from the task listing.
        /// </summary>
        public WcfResult<PluginActionEditResultWcf> StartEditTask(FileHandlingPluginTaskWcf argTask) {
            return GetResult(channel => channel.StartEditTask(argTask), Timeouts.RunTaskTimeout);
        }
    }
}
