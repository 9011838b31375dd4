using System;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
  /// <summary>
  /// Gathers helper methods for escaping strings for Windows' ShellExtension registry keys.
  /// 
  /// For details please follow:
  /// https://docs.microsoft.com/en-us/windows/desktop/shell/fa-file-types
  /// https://docs.microsoft.com/en-us/windows/desktop/shell/fa-command-line
  /// </summary>
  internal static class StringExtensions
  {
    /// <summary>
    /// Encloses <paramref name="argString"/> in quotation-marks (").
    /// </summary>
    /// <param name="argString"> String to escape with (")</param>
    /// <returns>Input enclosed by (") e.i. "<paramref name="argString"/>"</returns>
    public static EscapedPath EscapeSpaces([NotNull] this string argString)
    {
      // Quotes are added even when the string has no spaces, e.g. C:\a.exe becomes "C:\a.exe".
      return new EscapedPath(argString);
    }
  }
}
