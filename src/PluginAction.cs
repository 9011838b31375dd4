/*
 * Describes one plugin action and builds the coplugin address that identifies it, optionally with
 * serialized settings appended. It also carries a one-way flag that records whether the action has
 * already been reported to analytics.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    /// <summary>
    /// Describes an action that a plugin can perform.
    /// </summary>
    public class PluginAction
    {
        public PluginAction(PluginId argPluginId,
                            [NotNull] string argDisplayName,
                            [CanBeNull] BitmapSource argImage,
                            [NotNull] string argId,
                            PluginCapability argCapability)
        {
            PluginId = argPluginId;
            DisplayName = argDisplayName;
            Image = argImage;
            Id = argId;
            Capability = argCapability;
        }

        public PluginId PluginId { get; }

        [NotNull]
        public string DisplayName { get; }

        /// <summary>
        /// An optional icon for the action
        /// </summary>
        [CanBeNull]
        public BitmapSource Image { get; }

        [NotNull]
        public string Id { get; }

        /// <summary>
        /// An optional context that's provided to the plugin upon trigger.
        /// </summary>
        [CanBeNull]
        public string Context { get; }

        public PluginCapability Capability { get; }


        public string GetActionAddress()
        {
            // E.x.: "coplugin://com.example.viewer/ImageViewer/View";
            return $"{Plugin.c_pluginProtocol}://{PluginId}/{Capability}/{Id}";
        }

        /// <summary>
        /// With settings, the serialized values become a fourth segment, which the parser returns
        /// as the action settings. Null settings give the plain address.
        /// </summary>
        public string GetActionAddress(IDictionary<string, object> argActionSettings)
        {
            if (argActionSettings == null)
            {
                return GetActionAddress();
            }

            // E.x.: "coplugin://com.example.viewer/ImageViewer/View/<PluginSettings>"
            return $"{GetActionAddress()}/{PluginSettings.SerializeValues(argActionSettings)}";
        }

        /// <summary>
        /// Starts true, and only MarkAsReported clears it. Nothing sets it back, so each action is
        /// reported at most once.
        /// </summary>
        public bool ReportAnalytics { get; private set; } = true; 
        public void MarkAsReported()
        {
            ReportAnalytics = false;
        }
    }
}
