/*
 * A settings item holding one on/off Value; ElementWcf lists it as a known type, so it can travel
 * in any element list.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [DataContract]
    public class BooleanItemWcf : ItemWcf
    {
        [DataMember]
        public bool Value { get; private set; }

        public BooleanItemWcf(ItemDescriptionWcf argDescription, bool argValue) : base(argDescription)
        {
            Value = argValue;
        }
    }
}
