/*
 * Asynchronous client for a plugin's settings contract. Each method awaits the base class's
 * GetResult around a channel call that itself returns a task, so callers get a WcfResult without
 * blocking.
 */
using System.Threading.Tasks;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Agent
{
    class SettingsClient : Client<IPluginHostSettings>, IPluginHostSettings {
        public SettingsClient([NotNull] IChannelFactory argChannelFactory, PluginId argId, [NotNull] Timeouts argTimeouts) : base(argChannelFactory, argId, argTimeouts) { }

        public async Task<WcfResult<SettingsWcf>> GetSettingsAsync() {
            // Bounded by GetSettingsTimeout.
            return await GetResult(channel => channel.GetSettingsAsync(), Timeouts.GetSettingsTimeout);
        }

        public async Task<WcfResult<SettingsUpdateReturnTypeWcf>> UpdateSettingsAsync(string argKey, object argValue) {
            // Bounded by UpdateSettingsTimeout.
            return await GetResult(channel => channel.UpdateSettingsAsync(argKey, argValue), Timeouts.UpdateSettingsTimeout);
        }

        public async Task<WcfResult<SettingsReturnTypeWcf>> HandleEventAsync(SettingsEventWcf argEvent, ItemWcf argItem) {
            // A settings event uses the same timeout as an update, UpdateSettingsTimeout, not a
            // separate one.
            return await GetResult(channel => channel.HandleEventAsync(argEvent, argItem), Timeouts.UpdateSettingsTimeout);
        }
    }
}
