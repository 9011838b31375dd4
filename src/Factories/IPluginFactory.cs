/*
 * Contract for creating a Plugin from a relative path and its manifest metadata, alongside the
 * RootPath it exposes.
 */
using GARTARO.C1.Plugins.Common;

namespace GARTARO.C1.Plugins.Factories
{
    public interface IPluginFactory
    {
        string RootPath { get; }

        Plugin CreatePlugin(string argRelativePath, PluginMetaData argMetaData);
    }
}
