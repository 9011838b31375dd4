using GARTARO.C1.Plugins.Common;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Agent;

/// <summary>
/// Base for the agents of one plugin: its id and the factory of channels to its host process.
/// </summary>
public class AgentBase
{
    protected readonly PluginId m_pluginId;

    [NotNull]
    protected readonly IChannelFactory m_channelFactory;

    public AgentBase(PluginId argPluginId, [NotNull] IChannelFactory argChannelFactory)
    {
        m_pluginId = argPluginId;
        m_channelFactory = argChannelFactory;
    }
}
