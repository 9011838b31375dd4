/*
 * Base of everything a settings group can hold, carrying the description that every element
 * shares. The KnownType list tells the data contract serializer which concrete subclasses may
 * arrive where only ElementWcf or ItemWcf is declared. A new element type that is missing from
 * this list cannot be sent or received.
 */
using System.Runtime.Serialization;
using GARTARO.C1.Plugins.Common.Wcf.Settings.Groups;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// Base of what a group holds: an item or a group of items.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ItemsGroupWcf))]
    [KnownType(typeof(BooleanItemWcf))]
    [KnownType(typeof(TextItemWcf))]
    [KnownType(typeof(LabelItemWcf))]
    [KnownType(typeof(PasswordItemWcf))]
    [KnownType(typeof(ButtonItemWcf))]
    [KnownType(typeof(FileItemWcf))]
    [KnownType(typeof(ListItemWcf))]
    [KnownType(typeof(MultipleListItemWcf))]
    public abstract class ElementWcf
    {
        [DataMember]
        public ItemDescriptionWcf Description { get; private set; }

        protected ElementWcf(ItemDescriptionWcf argDescription)
        {
            Description = argDescription;
        }
    }
}
