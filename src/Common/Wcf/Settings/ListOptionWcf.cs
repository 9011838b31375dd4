/*
 * One selectable option: an id, optional image bytes and a title. As a ListEntryWcf it can stand
 * beside separators in a ListItemWcf, and MultipleListItemWcf uses it directly for both its
 * options and its selection.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [DataContract]
    public class ListOptionWcf : ListEntryWcf
    {
        [DataMember]
        public string Id { get; private set; }

        /// <summary>
        /// An optional image, as image file bytes.
        /// </summary>
        [DataMember]
        public byte[] Image { get; private set; }

        [DataMember]
        public string Title { get; private set; }

        public ListOptionWcf(string argId, byte[] argImage, string argTitle)
        {
            Id = argId;
            Image = argImage;
            Title = argTitle;
        }
    }
}
