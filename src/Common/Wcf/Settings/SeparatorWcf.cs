/*
 * An entry with no data that splits the options of a ListItemWcf.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [DataContract]
    public class SeparatorWcf : ListEntryWcf
    {
    }
}
