/*
 * Holds the capabilities a plugin reports and never lets the list be empty: with no values, or an
 * empty sequence, it holds the single entry Unknown.
 */
using System.Collections.Generic;
using System.Linq;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    /// <summary>
    /// Model containing all <see cref="PluginCapability"/> that a <see cref="Plugin"/> supports
    /// </summary>
    public class CapabilitiesList
    {
        [NotNull]
        public readonly IEnumerable<PluginCapability> Values;

        public CapabilitiesList()
        {
            Values = new[] {PluginCapability.Unknown};
        }

        public CapabilitiesList([NotNull] IEnumerable<PluginCapability> argValues)
        {
            // Any() enumerates the argument once, and then ToArray() enumerates it again into a
            // new array.
            Values = argValues.Any() ? argValues.ToArray() : new[] { PluginCapability.Unknown };
        }
    }
}
