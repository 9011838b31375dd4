using System;
using System.Threading.Tasks;

namespace GARTARO.C1.Plugins.Agent
{
    /// <summary>
    /// Runs a plugin and holds the agents for its capabilities.
    /// </summary>
    public interface IPluginService
    {
        event EventHandler PluginServiceDied;

        CapabilitiesList Capabilities { get; }

        Task<bool> TryStart();

        Task<bool> TryStop();

        bool HasInterface<T>();

        T GetInterface<T>();

        bool TryGetInterface<T>(out T argPluginInterface);
    }
}
