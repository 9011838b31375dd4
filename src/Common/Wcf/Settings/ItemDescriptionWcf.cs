/*
 * Identity and labels of a settings element or group: an id, a title and an info text, each set
 * once by the constructor.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [DataContract]
    public class ItemDescriptionWcf
    {
        [DataMember]
        public string Id { get; private set; }

        [DataMember]
        public string Title { get; private set; }

        [DataMember]
        public string InfoText { get; private set; }

        public ItemDescriptionWcf(string argId, string argTitle, string argInfoText)
        {
            Id = argId;
            Title = argTitle;
            InfoText = argInfoText;
        }
    }
}
