using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Media;
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    public class Plugin
    {
        public const string c_pluginProtocol = "coplugin";

        public EnabledState Enabled
        {
            get
            {
                return m_enabled;
            }
            private set
            {
                m_enabled = value;

                // Every assignment raises StateChanged, even when the state does not change.
                StateChanged(this, m_enabled);
            }
        }

        [NotNull]
        public PluginMetaData MetaData { get; }

        [NotNull]
        public string RelativePath { get; }

        public bool IsBuiltIn { get; }

        [NotNull]
        public CapabilitiesList Capabilities
        {
            get { return m_service.Capabilities; }
        }

        /// <summary>
        /// Icon for the plugin
        /// </summary>
        [NotNull]
        public ImageSource Image { get; }

        /// <summary>
        /// Notify subscribers when the plugins state has changed
        /// </summary>
        [NotNull]
        public EventHandler<EnabledState> StateChanged = delegate { };

        /// <summary>
        /// Initializes a new <see cref="Plugin"/> instance in <see cref="EnabledState.Disabled"/>
        /// </summary>
        public Plugin([NotNull] string argRelativePath,
                      [NotNull] PluginMetaData argMetaData,
                      [NotNull] ImageSource argImage,
                      [NotNull] IPluginService argService,
                      bool argIsBuiltIn)
        {
            RelativePath = argRelativePath;
            Image = argImage;
            MetaData = argMetaData;
            m_service = argService;
            IsBuiltIn = argIsBuiltIn;

            // Subscribe to sever crashes
            m_service.PluginServiceDied += OnServiceDied;
        }

        /// <summary>
        /// Restarts the plugin when the server process crashes. (e.g. Unhandled exception)
        /// </summary>
        private async void OnServiceDied(object argSender, EventArgs argE)
        {
            // A crash is shown as Disabled before the restart, so subscribers see Disabled, then
            // Processing, then the outcome.
            Enabled = EnabledState.Disabled;

            // Restart the plugin
            await Enable();
        }

        /// <summary>
        /// Tries to start the service and updates <see cref="Enabled"/>
        /// </summary>
        /// <returns> Returns true if the plugin successfully started.</returns>
        [NotNull]
        public async Task<bool> Enable()
        {
            // Processing is raised first so listeners can tell a start is underway while TryStart
            // runs.
            Enabled = EnabledState.Processing;

            bool result = await m_service.TryStart();
            // A failed start leaves the plugin Disabled.
            Enabled = result ? EnabledState.Enabled : EnabledState.Disabled;

            return Enabled == EnabledState.Enabled;
        }

        /// <returns> Returns true if the plugin successfully stopped.</returns>
        public async Task<bool> Disable()
        {
            // Processing is raised before TryStop so listeners see the stop underway.
            Enabled = EnabledState.Processing;

            var result = await m_service.TryStop();
            // If stopping fails the plugin is treated as still running and stays Enabled.
            Enabled = result ? EnabledState.Disabled : EnabledState.Enabled;

            return Enabled == EnabledState.Disabled;
        }

        public static bool TryParsePluginIdAndAction(string argPath,
                                                     out PluginId argPluginId,
                                                     out PluginCapability argCapability,
                                                     out string argActionId,
                                                     out IDictionary<string, object> argActionSettingsValues)
        {
            // The capability alternatives come from the enum names, so adding a capability makes
            // it parseable without changing the pattern.
            string allCapabilitiesRegex = string.Join("|", Enum.GetNames(typeof(PluginCapability)));

            // Example value: coplugin://com.example.viewer/ImageViewer/View
            // where:
            //    com.example.viewer is the PluginId
            //    ImageViewer is the Capability
            //    View is the ActionId
            string pattern = $@"coplugin://((?:[a-zA-Z0-9-_]+\.)+[a-zA-Z0-9-_]+)/({allCapabilitiesRegex})/(.*?)(?:/([\s\S]*))?$";

            // The match is case sensitive, but the capability is parsed case-insensitively
            // afterwards.
            var match = Regex.Match(argPath, pattern);

            // Parse the PluginId
            argPluginId = null;
            if (match.Success)
            {
                // TryCreate may still reject an id that matched the pattern; a null result is
                // treated like no match.
                argPluginId = PluginId.TryCreate(match.Groups[1].Value);
            }

            // On failure every out value is reset, the id to Empty rather than null.
            if (argPluginId == null)
            {
                argPluginId = PluginId.Empty;
                argCapability = PluginCapability.Unknown;
                argActionId = null;
                argActionSettingsValues = null;
                return false;
            }

            // Parse the Capability
            if (!Enum.TryParse(match.Groups[2].Value, true, out argCapability))
            {
                // The regex only accepts enum names, so this fallback is only reached if parsing
                // rejects a matched name.
                argCapability = PluginCapability.Unknown;
            }

            // Parse the ActionId
            argActionId = match.Groups[3].Value;

            // Parse the Action settings
            argActionSettingsValues = null;
            // Group 4 always exists when the pattern matched; an empty value means no settings
            // part was given.
            if (match.Groups.Count > 4)
            {
                string actionString = match.Groups[4].Value;
                if (!string.IsNullOrEmpty(actionString))
                {
                    // Everything after the action id's following slash is handed to the settings
                    // deserializer unchanged.
                    argActionSettingsValues = PluginSettings.DeserializeValues(actionString);
                }
            }

            return true;
        }

        /// <returns> True if the plugin has the <see cref="PluginInterface"/> </returns>
        public bool HasInterface<T>()
        {
            // Interface lookups all go to the service, so they reflect whatever the host process
            // currently exposes.
            return m_service.HasInterface<T>();
        }

        /// <summary>
        /// Retrieves a <see cref="PluginInterface"/> if the plugin has one; otherwise <see langword="null"/>
        /// </summary>
        public T GetInterface<T>()
        {
            return m_service.GetInterface<T>();
        }

        /// <returns> True if the plugin has the <see cref="PluginInterface"/> </returns>
        public bool TryGetInterface<T>([NotNull] out T argPluginInterface)
        {
            return m_service.TryGetInterface(out argPluginInterface);
        }

        #region Private Fields

        private EnabledState m_enabled;

        [NotNull]
        private readonly IPluginService m_service;

        #endregion
    }
}
