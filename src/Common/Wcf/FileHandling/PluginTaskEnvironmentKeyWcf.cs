namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    /// <summary>
    /// What the application tells a task of its environment.
    /// </summary>
    public enum PluginTaskEnvironmentKeyWcf
    {
        ColorProfile,
        ExportStyle,
    }
}
