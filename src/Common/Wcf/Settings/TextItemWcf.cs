/*
 * A settings item carrying one string Value beside its description, set once by the constructor.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [DataContract]
    public class TextItemWcf : ItemWcf
    {
        [DataMember]
        public string Value { get; private set; }

        public TextItemWcf(ItemDescriptionWcf argDescription, string argValue) : base(argDescription)
        {
            Value = argValue;
        }
    }
}
