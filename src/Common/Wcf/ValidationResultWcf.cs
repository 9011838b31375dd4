using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf
{
    /// <summary>
    /// Errors of a validation by setting id.
    /// </summary>
    [DataContract]
    public class ValidationResultWcf
    {
        [DataMember]
        public Dictionary<string, string> Errors { get; private set; }

        public ValidationResultWcf(Dictionary<string, string> argErrors)
        {
            Errors = argErrors;
        }
    }
}
