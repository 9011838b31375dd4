namespace GARTARO.C1.Plugins
{
    /// <summary>
    /// What a plugin can do. The names are the capability tokens of coplugin:// addresses.
    /// </summary>
    public enum PluginCapability
    {
        Unknown,
        Publish,
        Edit,
        OpenWith,
        Settings,
        ActionSettings,
        VariantProcessing,
        ICC,
    }
}
