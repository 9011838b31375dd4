using System;

namespace GARTARO.C1.Plugins.Common
{
    public interface IChannelFactory
    {
        /// <summary>
        /// A channel to contract T of the plugin's host process listening on the port.
        /// </summary>
        T CreateChannel<T>(PluginId argId, TimeSpan argTimeout, int argPort);
    }
}
