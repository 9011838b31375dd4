/*
 * Describes an action that a plugin offers: a display name, an identifier and optional icon bytes.
 * It travels in both directions: publishing actions come back as a list of it, and the task,
 * settings and variant-processing calls each take one as an argument.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    [DataContract]
    public class PluginActionWcf
    {
        [DataMember]
        public string DisplayName { get; private set; }

        [DataMember]
        public string Identifier { get; private set; }

        /// <summary>
        /// An optional icon, as image file bytes.
        /// </summary>
        [DataMember]
        public byte[] Image { get; private set; }

        public PluginActionWcf(string argDisplayName, string argIdentifier, byte[] argImage)
        {
            DisplayName = argDisplayName;
            Identifier = argIdentifier;
            Image = argImage;
        }
    }
}
