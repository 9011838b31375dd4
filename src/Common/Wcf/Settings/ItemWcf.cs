using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// Base of the setting items.
    /// </summary>
    [DataContract]
    [KnownType(typeof(BooleanItemWcf))]
    [KnownType(typeof(TextItemWcf))]
    [KnownType(typeof(LabelItemWcf))]
    [KnownType(typeof(PasswordItemWcf))]
    [KnownType(typeof(ButtonItemWcf))]
    [KnownType(typeof(FileItemWcf))]
    [KnownType(typeof(ListItemWcf))]
    [KnownType(typeof(MultipleListItemWcf))]
    public abstract class ItemWcf : ElementWcf
    {
        protected ItemWcf(ItemDescriptionWcf argDescription) : base(argDescription)
        {
        }
    }
}
