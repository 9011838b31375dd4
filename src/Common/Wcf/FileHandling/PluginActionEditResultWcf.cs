/*
 * Carries the string naming the edited file back to the caller; the private setter lets only the
 * constructor and the data contract serializer fill it.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    /// <summary>
    /// What an edit task produced.
    /// </summary>
    [DataContract]
    public class PluginActionEditResultWcf
    {
        [DataMember]
        public string EditedFile { get; private set; }

        public PluginActionEditResultWcf(string argEditedFile)
        {
            EditedFile = argEditedFile;
        }
    }
}
