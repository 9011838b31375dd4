/*
 * Runs one remote call per fresh WCF channel of contract THost. GetResult creates a channel for
 * the plugin's id and port with the given timeout, hands it to the caller's function and returns
 * that function's WcfResult. Any exception becomes a failed WcfResult instead of being thrown:
 * HandleException aborts the channel, then CleanUp closes it unless it is faulted.
 */
using System;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading.Tasks;
using GARTARO.C1.Framework;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;
using TraceTag = GARTARO.C1.Framework.Log.TraceTag;

namespace GARTARO.C1.Plugins.Agent {
    abstract class Client<THost> {

        [NotNull]
        protected readonly IChannelFactory ChannelFactory;
        protected readonly PluginId Id;

        [NotNull]
        protected readonly Timeouts Timeouts;

        protected Client([NotNull] IChannelFactory argChannelFactory, PluginId argId, [NotNull] Timeouts argTimeouts = null) {
            ChannelFactory = argChannelFactory;
            Id = argId;
            Timeouts = argTimeouts;
        }

        /// <summary>
        /// Async form: the channel is created per call and stays open until the awaited task
        /// completes, and only then does the finally block close it.
        /// </summary>
        protected async Task<WcfResult<TResult>> GetResult<TResult>([NotNull] Func<THost, Task<WcfResult<TResult>>> argCreateTaskFunc, TimeSpan argTimeout) {
            THost lChannel = default; 
            try {
                lChannel = ChannelFactory.CreateChannel<THost>(Id, argTimeout, Id.Port);

                return await argCreateTaskFunc.Invoke(lChannel);
            } catch(Exception ex) {
                return HandleException<TResult>(lChannel, ex);
            } finally {
                CleanUp(lChannel);
            }
        }

        protected WcfResult<TResult> GetResult<TResult>([NotNull] Func<THost, WcfResult<TResult>> argFunc, TimeSpan argTimeout) {
            THost lChannel = default;
            try {
                lChannel = ChannelFactory.CreateChannel<THost>(Id, argTimeout, Id.Port);

                // The sync call runs on the thread pool and is waited on, so a failure inside
                // argFunc reaches the catch wrapped in an AggregateException, and that wrapper's
                // message is the one logged.
                Task<WcfResult<TResult>> lTask = Task.Run(() => argFunc.Invoke(lChannel));
                lTask.Wait();
                return lTask.Result;
            } catch(Exception ex) {
                return HandleException<TResult>(lChannel, ex);
            } finally {
                CleanUp(lChannel);
            }
        }

        /// <summary>
        /// If CreateChannel itself threw, argChannel is still default, and the null-conditional
        /// skips the Abort.
        /// </summary>
        private WcfResult<TResult> HandleException<TResult>(THost argChannel, [CanBeNull] Exception e) {
            Log.LogLine(Log.TraceLevel.Err, TraceTag.GenericClient, $"Communication error : {e?.Message}");
            (argChannel as ICommunicationObject)?.Abort();
            return WcfResult<TResult>.Failed($"{e?.Message}");
        }

        private void CleanUp(THost argChannel) {
            try {
                // A default (null) channel fails the type test, so nothing is closed when channel
                // creation threw; a faulted channel is not closed.
                if (argChannel is IClientChannel lChannel && lChannel.State != CommunicationState.Faulted) {
                    lChannel.Close();
                }
            } catch(Exception ex) {
                Log.LogException(Log.TraceLevel.Err, TraceTag.GenericClient, ex, "Exception when closing channel?!");
            }
        }
    }
}
