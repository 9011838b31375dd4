using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Common
{
    /// <summary>
    /// What a plugin's manifest says of it.
    /// </summary>
    public class PluginMetaData
    {
        [NotNull]
        public PluginId Id { get; }

        [NotNull]
        public string Name { get; }

        /// <summary>
        /// File name of the plugin's entry point inside its folder.
        /// </summary>
        [NotNull]
        public string EntryPoint { get; }

        public PluginMetaData([NotNull] PluginId argId, [NotNull] string argName, [NotNull] string argEntryPoint)
        {
            Id = argId;
            Name = argName;
            EntryPoint = argEntryPoint;
        }
    }
}
