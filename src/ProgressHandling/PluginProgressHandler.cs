using System.Linq;
using GARTARO.C1.Framework;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.ProgressHandling
{
    public class PluginProgressHandler : IPluginHostProgressHandler
    {
        public PluginProgressHandler([NotNull] IActivityManager argActivityManager)
        {
            m_activityManager = argActivityManager;
        }

        public bool ReportProgress([NotNull] FileHandlingPluginTaskWcf argTask, int argCompleted, int argTotal, [CanBeNull] string argMessage)
        {
            // Find the corresponding PluginActivity
            var activity = m_activityManager.Activities.FirstOrDefault(a => a is IPluginActivity && a.Id == argTask.Id.ToString());
            if (activity == null)
            {
                // This can happen if the activity is cancelled just as the plugin reports progress
                Log.LogLine(Log.TraceLevel.ERROR, Log.TraceTag.PLUGIN_HANDLING, $"Plugin is reporting progress for a task with Id: {argTask.Id} but the corresponding activity cannot be found." +
                                                                               $" Informing the plugin that the activity has been cancelled");

                // Returning false tells the plugin that the task was cancelled, so it stops working on it
                return false;
            }

            // Update activity to match progress reported
            UpdateActivityToCurrentState(activity, argCompleted, argTotal, argMessage);

            // Check if cancellation is requested by the activity manager - returning false if so 
            return activity.State != ActivityState.Cancelling;
        }

        /// <summary>
        /// This method updates the plugin activity to mach the state reported by the plugin.
        /// This does not include updating the state of the activity (not cancelled/cancelling)
        /// </summary>
        private void UpdateActivityToCurrentState([NotNull] IActivity argPluginActivity, int argCompleted, int argTotal, [CanBeNull] string argMessage)
        {
            // The progress message becomes the activity's display name, even when it is null.
            argPluginActivity.ChangeDisplayName(argMessage);
            // The activity keeps its own IsDefined value, so a report cannot switch it between
            // defined and undefined progress.
            argPluginActivity.SetProgress(argCompleted, argTotal, argPluginActivity.IsDefined);
        }

        #region Private fields

        [NotNull]
        private readonly IActivityManager m_activityManager;

        #endregion
    }
}
