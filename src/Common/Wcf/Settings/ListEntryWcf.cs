using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// An entry of a list: an option or a separator.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ListOptionWcf))]
    [KnownType(typeof(SeparatorWcf))]
    public abstract class ListEntryWcf
    {
    }
}
