/*
 * A list setting that allows several selections. It keeps all options and the selected ones as two
 * separate lists of ListOptionWcf, plus a search field flag. Unlike ListItemWcf, it has no
 * separators.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// A list with several selected options.
    /// </summary>
    [DataContract]
    public class MultipleListItemWcf : ItemWcf
    {
        [DataMember]
        public List<ListOptionWcf> Items { get; private set; }

        [DataMember]
        public List<ListOptionWcf> SelectedItems { get; private set; }

        [DataMember]
        public bool HasSerachField { get; private set; }

        public MultipleListItemWcf(ItemDescriptionWcf argDescription, List<ListOptionWcf> argItems, List<ListOptionWcf> argSelectedItems, bool argHasSearchField) : base(argDescription)
        {
            Items = argItems;
            SelectedItems = argSelectedItems;
            // The name on the wire follows the property, HasSerachField, so both sides must use
            // exactly that name.
            HasSerachField = argHasSearchField;
        }
    }
}
