/*
 * Hands out the discovery service behind its interface.
 */
using GARTARO.C1.Plugins.Common.Discovery;

namespace GARTARO.C1.Plugins.Common.Factories
{
    public static class DiscoveryServiceFactory
    {
        public static IDiscoveryService Get()
        {
            // A new instance on each call; the service holds no state between reads.
            return new DiscoveryService();
        }
    }
}
