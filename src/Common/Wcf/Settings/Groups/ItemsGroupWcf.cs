/*
 * A group nested inside an ElementsGroupWcf. Its list holds ItemWcf only, and it is not an ItemWcf
 * itself, so groups nest at most one level deep.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings.Groups
{
    [DataContract]
    public class ItemsGroupWcf : ElementWcf
    {
        [DataMember]
        public List<ItemWcf> Items { get; private set; }

        public ItemsGroupWcf(ItemDescriptionWcf argDescription, List<ItemWcf> argItems) : base(argDescription)
        {
            Items = argItems;
        }
    }
}
