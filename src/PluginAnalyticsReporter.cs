/*
 * Sends plugin-use events to the analytics monitor. Each tracking method builds a pipe-separated
 * feature name from a fixed prefix, a verb and the action's plugin id, and passes the action's
 * display name with it.
 */
using GARTARO.C1.Framework.UserAnalytics;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
   public class PluginAnalyticsReporter
   {
     public PluginAnalyticsReporter([NotNull]  IUserAnalyticsMonitor argAnalyticsMonitor)
     {
       m_analyticsMonitor = argAnalyticsMonitor;
     }

     public void TrackOpenWith(PluginAction argPluginAction)
     {
       // Only the verb segment differs between the three methods. The plugin id is formatted by
       // its ToString.
       string name = $"Plugin|OpenWith|{argPluginAction.PluginId}";

       m_analyticsMonitor.TrackFeature(name, argPluginAction.DisplayName);
     }

    public void TrackEditWith(PluginAction argPluginAction)
    {
      string name = $"Plugin|EditWith|{argPluginAction.PluginId}";

      m_analyticsMonitor.TrackFeature(name, argPluginAction.DisplayName);
    }

    public void TrackPublish(PluginAction argPluginAction)
    {
      string name = $"Plugin|Publish|{argPluginAction.PluginId}";

      m_analyticsMonitor.TrackFeature(name, argPluginAction.DisplayName);
    }

    #region Private fields

    [NotNull]
    private readonly IUserAnalyticsMonitor m_analyticsMonitor;

    #endregion
  }
}
