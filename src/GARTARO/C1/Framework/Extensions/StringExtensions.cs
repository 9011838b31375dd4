/*
 * Copies a string character by character into a read-only SecureString; a null string gives an
 * empty one.
 */
using System.Security;

namespace GARTARO.C1.Framework.Extensions
{
    public static class StringExtensions
    {
        public static SecureString ToSecureString(this string argText)
        {
            var result = new SecureString();
            foreach (char c in argText ?? "")
            {
                result.AppendChar(c);
            }
            result.MakeReadOnly();
            return result;
        }
    }
}
