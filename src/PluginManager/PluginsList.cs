/*
 * Holds the manager's set of known plugins behind a lock, with at most one entry per plugin id.
 * Adds replace any entry with the same id. Get hands out a copy so callers can enumerate while
 * others change the list. PluginsListChanged fires after each add or remove.
 */
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.PluginManager;

internal class PluginsList
{

    /// <summary>
    /// List of known plugins currently available on disk for and tracked by the Plugin Manager.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private readonly List<Plugin> m_plugins;

    [NotNull]
    private readonly object m_listLock = new object();

    [NotNull]
    public event EventHandler PluginsListChanged = (a, c) => { };

    public PluginsList([NotNull] [ItemNotNull] IEnumerable<Plugin> argPlugins)
    {
        m_plugins = new List<Plugin>();

        lock (m_listLock)
        {
            m_plugins.AddRange(argPlugins.ToList());
        }
    }

    public PluginsList() { m_plugins = new List<Plugin>(); }

    public void Add([NotNull] Plugin argPlugin)
    {
        AddOrUpdatePrivate(argPlugin);

        // The event is raised outside the lock, so handlers may call back into the list without
        // deadlocking.
        PluginsListChanged(this, EventArgs.Empty);
    }

    public void Add([NotNull] [ItemNotNull] IEnumerable<Plugin> argPlugins)
    {
        foreach (Plugin plugin in argPlugins)
        {
            AddOrUpdatePrivate(plugin);
        }

        // For a batch, the event fires once after all plugins are added, and it fires even when
        // the batch is empty.
        PluginsListChanged(this, EventArgs.Empty);
    }

    public void Remove([NotNull] Plugin argPlugin)
    {
        lock (m_listLock)
        {
            m_plugins.Remove(argPlugin);
        }

        PluginsListChanged(this, EventArgs.Empty);
    }

    [NotNull]
    public IEnumerable<Plugin> Get()
    {
        lock (m_listLock)
        {
            return m_plugins.ToList();
        }
    }

    private void AddOrUpdatePrivate([NotNull] Plugin argPlugin)
    {
        lock (m_listLock)
        {
            // Matching is by metadata id, so reinstalling an id swaps the old instance for the new
            // one.
            Plugin oldPlugin = m_plugins.FirstOrDefault(p => p.MetaData.Id == argPlugin.MetaData.Id);
            if (oldPlugin != null)
            {
                m_plugins.Remove(oldPlugin);
            }

            m_plugins.Add(argPlugin);
        }
    }
}
