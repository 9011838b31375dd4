using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf
{
    /// <summary>
    /// The answer of a call to a plugin's host process: the plugin's result, or that the call was
    /// cancelled or failed with an error text.
    /// </summary>
    [DataContract]
    public class WcfResult<T>
    {
        [DataMember]
        public bool IsSuccess { get; private set; }

        [DataMember]
        public bool IsCancelled { get; private set; }

        [DataMember]
        public T PluginResult { get; private set; }

        [DataMember]
        public string ErrorMessage { get; private set; }

        public static WcfResult<T> Success(T argResult) => new WcfResult<T> { IsSuccess = true, PluginResult = argResult };

        public static WcfResult<T> Failed(string argError) => new WcfResult<T> { ErrorMessage = argError };

        public static WcfResult<T> Cancelled() => new WcfResult<T> { IsCancelled = true };
    }
}
