using System.IO;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
  /// <summary>
  /// Holds the full, quoted path of a <see cref="Plugin"/>.
  /// </summary>
  public class PluginPath
  {
    [NotNull]
    private readonly string m_path;

    public PluginPath([NotNull] string argPluginRoot, [NotNull] string argRelativePath)
    {
      // Leading dots and backslashes are removed so ".\sub\p.exe" joins as root\sub\p.exe instead
      // of resetting or nesting; the result is quoted.
      m_path = Path.Combine(argPluginRoot, argRelativePath.TrimStart('.', '\\')).EscapeSpaces().ToString();
    }

    public override string ToString()
    {
      return m_path;
    }
  }
}
