using GARTARO.C1.Plugins.Common;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
  /// <summary>
  /// Object which fully represents a plugin, though does not keep a reference to the actual plugin object.
  /// </summary>
  public class SerializablePlugin
  {
    /// <summary>
    /// The parameterless constructor is kept for serialization, which fills the properties
    /// afterwards.
    /// </summary>
    public SerializablePlugin()
    {
    }

    public SerializablePlugin([NotNull] Plugin argPlugin)
    {
      this.RelativePath = argPlugin.RelativePath;
      // Processing is stored as not enabled, so only a fully started plugin is saved as enabled.
      this.IsEnabled = argPlugin.Enabled == EnabledState.Enabled;
      this.Id = argPlugin.MetaData.Id;
    }

    public SerializablePlugin([NotNull] string argRelativePath, PluginId argPluginId, bool argIsEnabled)
    {
      this.RelativePath = argRelativePath;
      this.IsEnabled = argIsEnabled;
      this.Id = argPluginId;
    }

    [NotNull]
    public string RelativePath { get; set; }

    [NotNull]
    public PluginId Id { get; set; }

    public bool IsEnabled { get; set; }
  }
}
