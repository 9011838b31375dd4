/*
 * Holds the English texts for plugin start failures and a generic internal error as compile-time
 * string constants.
 */
namespace GARTARO.C1.Localization
{
    public static class I18N
    {
        public const string PLUGIN_INITIALIZATION_FAILED_MISSING_ENTRYPOINT = "The plugin could not be started: its entry point file is missing.";

        public const string PLUGIN_INITIALIZATION_FAILED_DISCOVERY_FAILED = "The plugin could not be started: its description could not be read.";

        public const string INTERNAL_ERROR = "An internal error occurred.";
    }
}
