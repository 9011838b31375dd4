/*
 * Root of a settings tree, returned by GetSettingsAsync: ordered groups, each holding single items
 * or nested item groups.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// A plugin's settings: groups of elements.
    /// </summary>
    [DataContract]
    public class SettingsWcf
    {
        [DataMember]
        public List<ElementsGroupWcf> ElementsGroups { get; private set; }

        public SettingsWcf(List<ElementsGroupWcf> argElementsGroups)
        {
            ElementsGroups = argElementsGroups;
        }
    }
}
