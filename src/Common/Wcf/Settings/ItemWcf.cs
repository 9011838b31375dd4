using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// Base of the setting items; it takes its known types from ElementWcf.
    /// </summary>
    [DataContract]
    public abstract class ItemWcf : ElementWcf
    {
        protected ItemWcf(ItemDescriptionWcf argDescription) : base(argDescription)
        {
        }
    }
}
