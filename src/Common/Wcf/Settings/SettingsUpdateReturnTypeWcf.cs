using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// The plugin's answer to a changed value, with its message when it rejects the value.
    /// </summary>
    [DataContract]
    public class SettingsUpdateReturnTypeWcf
    {
        [DataMember]
        public SettingsReturnTypeWcf Type { get; private set; }

        [DataMember]
        public string Message { get; private set; }

        public SettingsUpdateReturnTypeWcf(SettingsReturnTypeWcf argType, string argMessage)
        {
            Type = argType;
            Message = argMessage;
        }
    }
}
