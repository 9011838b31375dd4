/*
 * Translates text messages from the plugin host process into PluginHostMessages values, and maps
 * those values to localized user-facing text. ToEnum compares the input with each member's name in
 * turn. GetMessage has dedicated text only for a missing entry point and for failed discovery.
 */
using GARTARO.C1.Localization;
using GARTARO.C1.Plugins.Common.ProcessManagement;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.ProcessManagement
{
    public static class PluginHostMessagesConverter
    {
        public static PluginHostMessages ToEnum([NotNull] this string argMessage)
        {
            // string.Equals is ordinal and case-sensitive, so a different casing or trailing
            // whitespace falls through to Unknown.
            if (argMessage.Equals(PluginHostMessages.MissingEntryPoint.ToString()))
            {
                return PluginHostMessages.MissingEntryPoint;
            }

            if (argMessage.Equals(PluginHostMessages.PluginHostProcessStarted.ToString()))
            {
                return PluginHostMessages.PluginHostProcessStarted;
            }

            if (argMessage.Equals(PluginHostMessages.ServiceHostStarted.ToString()))
            {
                return PluginHostMessages.ServiceHostStarted;
            }

            if (argMessage.Equals(PluginHostMessages.ApplicationHostStarted.ToString()))
            {
                return PluginHostMessages.ApplicationHostStarted;
            }

            if (argMessage.Equals(PluginHostMessages.WcfHostStarted.ToString()))
            {
                return PluginHostMessages.WcfHostStarted;
            }

            if (argMessage.Equals(PluginHostMessages.PortOccupied.ToString()))
            {
                return PluginHostMessages.PortOccupied;
            }

            if (argMessage.Equals(PluginHostMessages.PluginCategoriesNotDefined.ToString()))
            {
                return PluginHostMessages.PluginCategoriesNotDefined;
            }

            if (argMessage.Equals(PluginHostMessages.DiscoveryFailed.ToString()))
            {
                return PluginHostMessages.DiscoveryFailed;
            }

            // Text that matches none of the names, an empty string included, yields Unknown. A
            // null receiver throws NullReferenceException at the first Equals call.
            return PluginHostMessages.Unknown;
        }

        public static string GetMessage(PluginHostMessages argMessageType)
        {
            switch (argMessageType)
            {
                case PluginHostMessages.MissingEntryPoint:
                    return I18N.PLUGIN_INITIALIZATION_FAILED_MISSING_ENTRYPOINT;
                case PluginHostMessages.DiscoveryFailed:
                    return I18N.PLUGIN_INITIALIZATION_FAILED_DISCOVERY_FAILED;
                // These values, and Unknown through default, all get the generic internal error
                // text. For example, PortOccupied shows the same text as an unexpected value.
                case PluginHostMessages.PortOccupied:
                case PluginHostMessages.PluginHostProcessStarted:
                case PluginHostMessages.ApplicationHostStarted:
                case PluginHostMessages.ServiceHostStarted:
                case PluginHostMessages.WcfHostStarted:
                case PluginHostMessages.PluginCategoriesNotDefined:
                default:
                    return I18N.INTERNAL_ERROR;
            }
        }
    }
}
