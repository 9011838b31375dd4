/*
 * Builds duplex WCF net.tcp channels to plugin services on a local address, with callbacks from
 * the remote side routed to the progress handler given at construction.
 */
using System;
using System.ServiceModel;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    public class ChannelFactory : IChannelFactory
    {
        [NotNull]
        private readonly IPluginHostProgressHandler m_progressHandler;

        public ChannelFactory([NotNull] IPluginHostProgressHandler argProgressHandler)
        {
            m_progressHandler = argProgressHandler;
        }

        [NotNull]
        public T CreateChannel<T>(PluginId argId, TimeSpan argTimeout, int argPort)
        {
            var binding = new NetTcpBinding();

            BindingHelper.SetBindingOptions(binding, argTimeout);

            string baseAddr = $"net.tcp://{WcfAPI.LOCALHOST_IP}:{argPort}/IxdeVik/Plugins/";
            // Each plugin and contract type get their own endpoint path: the plugin id, then
            // typeof(T) as text, appended to the base address on the given port.
            var uri = new Uri($"{baseAddr}{argId}/{typeof(T)}");
            var endpoint = new EndpointAddress(uri);

            var instanceContext = new InstanceContext(m_progressHandler);
            var factory = new DuplexChannelFactory<T>(instanceContext, binding, endpoint);
            return factory.CreateChannel();
        }
    }
}
