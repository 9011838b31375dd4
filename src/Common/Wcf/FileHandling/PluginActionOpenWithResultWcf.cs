/*
 * Carries the string naming the opened file back to the caller; the private setter lets only the
 * constructor and the data contract serializer fill it.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    /// <summary>
    /// What an open-with task produced.
    /// </summary>
    [DataContract]
    public class PluginActionOpenWithResultWcf
    {
        [DataMember]
        public string OpenedFile { get; private set; }

        public PluginActionOpenWithResultWcf(string argOpenedFile)
        {
            OpenedFile = argOpenedFile;
        }
    }
}
