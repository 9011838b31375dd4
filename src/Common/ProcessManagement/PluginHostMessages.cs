namespace GARTARO.C1.Plugins.Common.ProcessManagement
{
    /// <summary>
    /// The messages a plugin's host process writes on its standard output, one per line.
    /// </summary>
    public enum PluginHostMessages
    {
        Unknown,
        MissingEntryPoint,
        PluginHostProcessStarted,
        ServiceHostStarted,
        ApplicationHostStarted,
        WcfHostStarted,
        PortOccupied,
        PluginCategoriesNotDefined,
        DiscoveryFailed,
    }
}
