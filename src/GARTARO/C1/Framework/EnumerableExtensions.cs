/*
 * Lazily drops null references from a sequence; the class constraint limits it to reference types.
 */
using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.Framework
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> NoNulls<T>(this IEnumerable<T> argItems) where T : class
        {
            return argItems.Where(i => i != null);
        }
    }
}
