/*
 * Holds a path enclosed in double quotes; GetStripped gives the unquoted text back.
 */
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    internal struct EscapedPath
    {
        [NotNull]
        public readonly string Value;

        public EscapedPath([NotNull] string argPath)
        {
            Value = '"' + argPath + '"';
        }

        public override string ToString()
        {
            return Value;
        }

        public string GetStripped()
        {
            // Trim removes every leading and trailing quote, including any the path itself had.
            return Value.Trim('"');
        }
    }
}
