namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// An event of a setting item that the plugin handles.
    /// </summary>
    public enum SettingsEventWcf
    {
        ButtonClick,
    }
}
