/*
 * Stores the plugins and reads them back in serializable form.
 */
using System.Collections.Generic;

namespace GARTARO.C1.Plugins
{
    public interface IPluginPersistencyManager
    {
        bool Save(IEnumerable<Plugin> argPlugins);

        IEnumerable<SerializablePlugin> Load();
    }
}
