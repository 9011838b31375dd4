using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// A list with one selected option; its entries may be separators.
    /// </summary>
    [DataContract]
    public class ListItemWcf : ItemWcf
    {
        [DataMember]
        public List<ListEntryWcf> Items { get; private set; }

        [DataMember]
        public ListOptionWcf SelectedItem { get; private set; }

        public ListItemWcf(ItemDescriptionWcf argDescription, List<ListEntryWcf> argItems, ListOptionWcf argSelectedItem) : base(argDescription)
        {
            Items = argItems;
            SelectedItem = argSelectedItem;
        }
    }
}
