/*
 * One top-level group of settings: a description and an ordered list of elements. Each element is
 * either a single item or an ItemsGroupWcf of items.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [DataContract]
    public class ElementsGroupWcf
    {
        [DataMember]
        public ItemDescriptionWcf Description { get; private set; }

        [DataMember]
        public List<ElementWcf> Elements { get; private set; }

        public ElementsGroupWcf(ItemDescriptionWcf argDescription, List<ElementWcf> argElements)
        {
            Description = argDescription;
            Elements = argElements;
        }
    }
}
