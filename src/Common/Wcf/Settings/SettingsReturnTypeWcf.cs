namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// The plugin's answer to a settings change or event.
    /// </summary>
    public enum SettingsReturnTypeWcf
    {
        Accepted,
        Rejected,
        ReloadSettings,
    }
}
