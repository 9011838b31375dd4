using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
  /// <summary>
  /// A request for a new plugin to replace an existing plugin
  /// </summary>
  public class ReplaceRequest
  {
    /// <summary>
    /// Holds the new plugin's path and the loaded plugin that it will replace.
    /// </summary>
    public ReplaceRequest([NotNull] string argPathToNewPlugin, [NotNull] Plugin argPluginToReplace)
    {
      PathToNewPlugin = argPathToNewPlugin;
      PluginToReplace = argPluginToReplace;
    }

    [NotNull]
    public string PathToNewPlugin { get; }

    [NotNull]
    public Plugin PluginToReplace { get; }
  }
}
