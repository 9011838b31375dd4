/*
 * A settings item carrying one string Value beside its description; only the constructor and the
 * serializer can set it.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [DataContract]
    public class LabelItemWcf : ItemWcf
    {
        [DataMember]
        public string Value { get; private set; }

        public LabelItemWcf(ItemDescriptionWcf argDescription, string argValue) : base(argDescription)
        {
            Value = argValue;
        }
    }
}
