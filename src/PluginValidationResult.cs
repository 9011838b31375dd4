using System.Collections.Generic;
using System.Linq;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    /// <summary>
    /// Object used for validating plugins
    /// </summary>
    public class PluginValidationResult
    {
        /// <summary>
        /// Holds errors and their values
        /// </summary>
        [NotNull]
        public Dictionary<string, string> Errors = new Dictionary<string, string>();

        /// <summary>
        /// Any errors to report regarding this validation
        /// </summary>
        public bool HasErrors => Errors?.Any() == true;

        public PluginValidationResult([NotNull] Dictionary<string, string> argErrors)
        {
            // The given dictionary replaces the default, so HasErrors still checks for null.
            Errors = argErrors;
        }
    }
}
