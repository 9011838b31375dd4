/*
 * Reads a plugin's manifest and turns it into metadata. A null MetaData in the result stands for
 * any folder whose manifest cannot be read or parsed, or lacks a valid id, a name or an entry
 * point.
 */
using System;
using System.IO;
using System.Text.Json;

namespace GARTARO.C1.Plugins.Common.Discovery
{
    /// <summary>
    /// Reads manifest.json (Id, Name, EntryPoint) at the root of a plugin folder.
    /// </summary>
    internal class DiscoveryService : IDiscoveryService
    {
        private const string c_manifestFileName = "manifest.json";

        private class Manifest
        {
            public string Id { get; set; }

            public string Name { get; set; }

            public string EntryPoint { get; set; }
        }

        public GetMetaDataResult GetPathMetaData(string argFolder)
        {
            Manifest manifest;
            try
            {
                // System.Text.Json matches property names case-sensitively by default, so a
                // manifest key written as "id" leaves Id null and the folder is rejected below.
                manifest = JsonSerializer.Deserialize<Manifest>(File.ReadAllText(Path.Combine(argFolder, c_manifestFileName)));
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is JsonException)
            {
                // Only I/O, access and JSON errors are turned into an empty result; any other
                // exception reaches the caller.
                return new GetMetaDataResult(null);
            }

            // The null check on manifest covers a file holding the JSON literal null; an id such
            // as "viewer", with no dot, fails the pattern and also gives null metadata.
            PluginId id = PluginId.TryCreate(manifest?.Id);
            if (id == null || manifest.Name == null || manifest.EntryPoint == null)
            {
                return new GetMetaDataResult(null);
            }

            return new GetMetaDataResult(new PluginMetaData(id, manifest.Name, manifest.EntryPoint));
        }
    }
}
