/*
 * Starts an external plugin process, learns from its start message which host contracts it offers,
 * and exposes agent objects built for those capabilities. TryStart creates the process with the
 * current process id, starts it, maps each '|'-separated type name to a PluginCapability, and
 * replaces Capabilities and the agent list; TryStop clears the agents and stops the process. An
 * unexpected exit is forwarded as PluginServiceDied. Callers find agents by type through
 * HasInterface, GetInterface and TryGetInterface, which find nothing before a successful TryStart
 * or after TryStop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GARTARO.C1.Framework;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.ExternalProcess;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;
using TraceTag = GARTARO.C1.Framework.Log.TraceTag;

namespace GARTARO.C1.Plugins.Agent {

    internal class PluginWcfService : IPluginService {

        [NotNull]
        public event EventHandler PluginServiceDied = delegate { };

        [NotNull]
        public CapabilitiesList Capabilities { get; private set; }

        [CanBeNull]
        private ExternalProcessWrapper m_process;

        /// <summary>
        /// Replaced as a whole on each successful start; empty until then and again after TryStop.
        /// </summary>
        [NotNull]
        private IList<object> m_agents;

        [NotNull]
        private Func<CapabilitiesList, IEnumerable<object>> CreateAgents { get;}

        [NotNull]
        private Func<int, ExternalProcessWrapper> CreatePluginProcess { get; }

        public PluginWcfService([NotNull] Func<int, ExternalProcessWrapper> argCreateProcessFunc, [NotNull] Func<CapabilitiesList, IEnumerable<object>> argCreateAgentsFunc) {
            CreatePluginProcess = argCreateProcessFunc;
            CreateAgents = argCreateAgentsFunc;
            Capabilities = new CapabilitiesList();
            m_agents = new List<object>();
        }

        /// <summary>
        /// Runs on the thread pool. Returns false when the factory yields no process or the process
        /// fails to start; in both cases Capabilities and the agent list keep their earlier values.
        /// </summary>
        public Task<bool> TryStart() {
            return Task.Run(() => {
                int lCurrentProcessId = Process.GetCurrentProcess().Id;
                m_process = CreatePluginProcess.Invoke(lCurrentProcessId);

                if (m_process == null) {
                    return false;
                }
                // The exit handler is attached before the process starts; the wrapper raises
                // Exited only after a good start, so a failed start is reported by TryStart alone.
                m_process.Exited += OnProcessUnexpectedlyExited;
                (bool lResult, string lResultMessage) = m_process.TryStart();
                if (!lResult) {
                    return false;
                }

                // Example: a message "A | B" splits and trims into "A" and "B". A name that
                // Type.GetType cannot resolve gives null, GetCapability maps null to Unknown, and
                // Unknown is filtered out, so such names add no capability.
                IEnumerable<string> lResultMessageSplit = lResultMessage.Split('|').Select(i => i.Trim());

                IEnumerable<Type> lTypes = lResultMessageSplit.Select(Type.GetType);
                IEnumerable<PluginCapability> lCapabilities = lTypes.Select(GetCapability).Where(c => c != PluginCapability.Unknown);
                Capabilities = new CapabilitiesList(lCapabilities);
                
                // Agents are built only after Capabilities is set and from that same filtered
                // list.
                m_agents = CreateAgents.Invoke(Capabilities).ToList();
                return lResult;
            });
        }

        /// <summary>
        /// Compares exact Type identity, so a derived type or null yields Unknown.
        /// </summary>
        private static PluginCapability GetCapability(Type argHostInterface) {

            if (argHostInterface == typeof(IPluginHostPublishing)) {
                return PluginCapability.Publish;
            } else if (argHostInterface == typeof(IPluginHostEditing)) {
                return PluginCapability.Edit;
            } else if (argHostInterface == typeof(IPluginHostOpenWith)) {
                return PluginCapability.OpenWith;
            } else if (argHostInterface == typeof(IPluginHostSettings)) {
                return PluginCapability.Settings;
            } else if (argHostInterface == typeof(IPluginHostActionSettings)) {
                return PluginCapability.ActionSettings;
            } else if (argHostInterface == typeof(IPluginHostVariantProcessing)) {
                return PluginCapability.VariantProcessing;
            } else {
                return PluginCapability.Unknown;
            }
            
        }

        public Task<bool> TryStop() {
            return Task.Run(() => {
                // Agents are dropped first, so lookups find nothing even if stopping the process
                // fails.
                m_agents.Clear();
                if (m_process == null) {
                    return true;
                }

                // Unsubscribing before Stop keeps any Exited raised during this deliberate stop
                // from being reported as PluginServiceDied.
                m_process.Exited -= OnProcessUnexpectedlyExited;
                return m_process.Stop();
            });
        }

        private void OnProcessUnexpectedlyExited(object argSender, EventArgs argE) {
            ExternalProcessWrapper lProcess = argSender as ExternalProcessWrapper;

            if (lProcess == null) {
                return;
            }

            // Detaching here means each subscription reports at most one death.
            lProcess.Exited -= OnProcessUnexpectedlyExited;
            PluginServiceDied?.Invoke(this, EventArgs.Empty);
        }


        public bool HasInterface<T>() {
            return m_agents.Any(a => a is T);
        }

        /// <summary>
        /// Returns the first matching agent in creation order; when none matches, the cast is
        /// applied to null.
        /// </summary>
        public T GetInterface<T>() {
            return (T)m_agents.FirstOrDefault(a => a is T);
        }

        /// <summary>
        /// True only when a matching agent was found; otherwise the out value is null and the
        /// result is false.
        /// </summary>
        public bool TryGetInterface<T>(out T argPluginInterface) {
            argPluginInterface = (T) m_agents.FirstOrDefault(a => a is T);
            return argPluginInterface != null;
        }
    }

    /// <summary>
    /// Each call opens its own channel through Client.GetResult; ValidateSettingsAsync uses the
    /// update-settings timeout.
    /// </summary>
    class ActionSettingsClient : Client<IPluginHostActionSettings>, IPluginHostActionSettings {
        public ActionSettingsClient([NotNull] IChannelFactory argChannelFactory, PluginId argId, [NotNull] Timeouts argTimeouts) : base(argChannelFactory, argId, argTimeouts) { }
        public async Task<WcfResult<SettingsWcf>> GetSettingsAsync(PluginActionWcf argAction, Dictionary<string, object> argCurrentValues) {
            return await GetResult(channel => channel.GetSettingsAsync(argAction, argCurrentValues), Timeouts.GetSettingsTimeout);
        }

        public async Task<WcfResult<bool>> UpdateSettingsAsync(PluginActionWcf argAction, Dictionary<string, object> argCurrentValues, string argUpdatedKey, object argUpdatedValue) {
            return await GetResult(channel => channel.UpdateSettingsAsync(argAction, argCurrentValues, argUpdatedKey, argUpdatedValue), Timeouts.UpdateSettingsTimeout);
        }

        public async Task<WcfResult<ValidationResultWcf>> ValidateSettingsAsync(PluginActionWcf argAction, Dictionary<string, object> argSettings) {
            return await GetResult(channel => channel.ValidateSettingsAsync(argAction, argSettings), Timeouts.UpdateSettingsTimeout);
        }
    }
}
