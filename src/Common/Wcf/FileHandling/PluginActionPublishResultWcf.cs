/*
 * StartPublishTask returns this inside a WcfResult: the published files and a message. Both are
 * set once, by the constructor or by the data contract serializer on receipt, and the list is
 * stored as given without a copy.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    /// <summary>
    /// What a publish task produced.
    /// </summary>
    [DataContract]
    public class PluginActionPublishResultWcf
    {
        [DataMember]
        public List<string> PublishedFiles { get; private set; }

        [DataMember]
        public string Message { get; private set; }

        public PluginActionPublishResultWcf(List<string> argPublishedFiles, string argMessage)
        {
            PublishedFiles = argPublishedFiles;
            Message = argMessage;
        }
    }
}
