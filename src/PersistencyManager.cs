/*
 * Persists plugins through a dictionary keyed by relative path, shared with the caller. Save
 * rebuilds the dictionary from the given plugins and then runs the supplied save action. Load
 * reads the entries back from that same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARTARO.C1.Framework;
using GARTARO.C1.Framework.Collections;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
  /// <summary>
  /// Loads and saves all plugins in an Xml.
  /// </summary>
  public class PersistencyManager : IPluginPersistencyManager
  {
    [NotNull]
    private readonly SerializableDictionary<string, SerializablePlugin> m_persistedPluginsDictionary;

    [NotNull]
    private readonly Action m_saveDictionaryAction;

    public PersistencyManager([NotNull] SerializableDictionary<string, SerializablePlugin> argDictionary,
                              [NotNull] Action argSaveDictionaryAction)
    {
      m_persistedPluginsDictionary = argDictionary;
      m_saveDictionaryAction = argSaveDictionaryAction;
    }

    /// <returns> True if saved successfully </returns>
    public bool Save(IEnumerable<Plugin> argPlugins)
    {
      // Clearing first means plugins missing from argPlugins drop out of the persisted set.
      m_persistedPluginsDictionary.Clear();

      foreach (Plugin plugin in argPlugins)
      {
        try
        {
          // If Add throws ArgumentException, that plugin is logged and skipped, and the remaining
          // plugins are still added.
          m_persistedPluginsDictionary.Add(plugin.RelativePath, new SerializablePlugin(plugin));
        }
        catch (ArgumentException ex)
        {
          Log.LogLineAndDebugFail(Log.TraceLevel.ERROR, Log.TraceTag.PLUGIN_HANDLING, $"Adding to persistedPluginsDictionary failed {ex.Message}");
        }
      }
      m_saveDictionaryAction();
      // Returns true even when entries were skipped.
      return true;
    }

    /// <returns> Information about the persisted plugins</returns>
    public IEnumerable<SerializablePlugin> Load()
    {
      return m_persistedPluginsDictionary.Select(d => d.Value).ToList();
    }
  }
}
