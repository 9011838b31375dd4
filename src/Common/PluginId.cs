using System.Text.RegularExpressions;
using System.Xml.Serialization;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Common
{
    /// <summary>
    /// The reverse-domain id of a plugin, e.g. com.example.viewer. Two ids are equal when their
    /// texts are; the port is not part of the identity.
    /// </summary>
    public class PluginId
    {
        private static readonly Regex s_idPattern = new Regex(@"^(?:[a-zA-Z0-9-_]+\.)+[a-zA-Z0-9-_]+$");

        [NotNull]
        public static PluginId Empty => new PluginId();

        /// <summary>
        /// The id text; settable for XmlSerializer.
        /// </summary>
        [NotNull]
        public string Value { get; set; } = "";

        /// <summary>
        /// The port the plugin's host process listens on.
        /// </summary>
        [XmlIgnore]
        public int Port { get; set; }

        public PluginId()
        {
        }

        private PluginId([NotNull] string argValue)
        {
            Value = argValue;
        }

        /// <returns>The id, or null when the text is not in reverse-domain form.</returns>
        [CanBeNull]
        public static PluginId TryCreate([CanBeNull] string argValue)
        {
            return argValue != null && s_idPattern.IsMatch(argValue) ? new PluginId(argValue) : null;
        }

        public override string ToString() => Value;

        public override bool Equals(object argOther) => argOther is PluginId other && other.Value == Value;

        public override int GetHashCode() => Value.GetHashCode();

        public static bool operator ==(PluginId argLeft, PluginId argRight) => Equals(argLeft, argRight);

        public static bool operator !=(PluginId argLeft, PluginId argRight) => !Equals(argLeft, argRight);
    }
}
