using System;
using System.ServiceModel;

namespace GARTARO.C1.Plugins.Common.Wcf
{
    public static class BindingHelper
    {
        /// <summary>
        /// Sets the binding's timeouts, quotas large enough for settings and images, and no
        /// security, since the host process listens on the loopback address only.
        /// </summary>
        public static void SetBindingOptions(NetTcpBinding argBinding, TimeSpan argTimeout)
        {
            argBinding.OpenTimeout = argTimeout;
            argBinding.CloseTimeout = argTimeout;
            argBinding.SendTimeout = argTimeout;
            argBinding.ReceiveTimeout = argTimeout;
            argBinding.MaxReceivedMessageSize = int.MaxValue;
            argBinding.MaxBufferSize = int.MaxValue;
            argBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            argBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            argBinding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            argBinding.Security.Mode = SecurityMode.None;
        }
    }
}
