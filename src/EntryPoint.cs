/*
 * Wraps an entry point string, stored in double quotes by EscapeSpaces, so ToString returns the
 * quoted form.
 */
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    public class EntryPoint
    {
        [NotNull]
        private readonly string m_entryPoint;

        public EntryPoint([NotNull] string argEntryPoint)
        {
            m_entryPoint = argEntryPoint.EscapeSpaces().ToString();
        }

        public override string ToString()
        {
            return m_entryPoint;
        }
    }
}
