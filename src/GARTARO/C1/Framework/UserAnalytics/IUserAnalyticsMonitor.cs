namespace GARTARO.C1.Framework.UserAnalytics
{
    /// <summary>
    /// Handed in by the host application.
    /// </summary>
    public interface IUserAnalyticsMonitor
    {
        void TrackFeature(string argName, string argValue);
    }
}
