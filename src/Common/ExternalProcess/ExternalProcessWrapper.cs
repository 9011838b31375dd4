using System;
using System.Diagnostics;
using GARTARO.C1.Plugins.Common.ProcessManagement;
using GARTARO.C1.Plugins.ProcessManagement;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Common.ExternalProcess
{
    /// <summary>
    /// Starts a plugin host process and follows the messages it writes on its standard output,
    /// one per line, until its WCF host runs.
    /// </summary>
    public class ExternalProcessWrapper
    {
        [NotNull]
        private readonly Process m_process;

        [NotNull]
        private readonly ProcessPriorityClass m_priority;

        [NotNull]
        private readonly Action<string> m_errorLog;

        /// <summary>
        /// Set once the process's WCF host runs.
        /// </summary>
        private volatile bool m_started;

        /// <summary>
        /// Raised when the process ends after its WCF host started (TryStart returned true). An exit
        /// before that is reported by TryStart's false and the text of the failure.
        /// </summary>
        public event EventHandler Exited;

        public ExternalProcessWrapper([NotNull] string argExePath, [NotNull] string argArguments, ProcessPriorityClass argPriority, [NotNull] Action<string> argErrorLog)
        {
            m_priority = argPriority;
            m_errorLog = argErrorLog;
            m_process = new Process
            {
                StartInfo = new ProcessStartInfo(argExePath, argArguments)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                },
                EnableRaisingEvents = true,
            };
            m_process.Exited += (s, e) => {
                if (m_started)
                {
                    Exited?.Invoke(this, EventArgs.Empty);
                }
            };
            m_process.ErrorDataReceived += (s, e) => {
                if (e.Data != null)
                {
                    m_errorLog(e.Data);
                }
            };
        }

        /// <summary>
        /// Starts the process and waits for its WCF host.
        /// </summary>
        /// <returns>True and the line the host writes after WcfHostStarted, or false and the text
        /// of the failure, once the process has been ended.</returns>
        public (bool, string) TryStart()
        {
            try
            {
                m_process.Start();
            }
            catch (Exception ex)
            {
                m_errorLog(ex.Message);
                return (false, PluginHostMessagesConverter.GetMessage(PluginHostMessages.Unknown));
            }
            m_process.BeginErrorReadLine();
            try
            {
                m_process.PriorityClass = m_priority;
            }
            catch (InvalidOperationException)
            {
                // The process has already exited; its messages below tell why.
            }

            string line;
            while ((line = m_process.StandardOutput.ReadLine()) != null)
            {
                PluginHostMessages message = line.Trim().ToEnum();
                switch (message)
                {
                    case PluginHostMessages.WcfHostStarted:
                        m_started = true;
                        string capabilities = m_process.StandardOutput.ReadLine() ?? "";
                        // Later output is read and dropped, so a full pipe never blocks the host.
                        _ = m_process.StandardOutput.ReadToEndAsync();
                        return (true, capabilities);
                    case PluginHostMessages.MissingEntryPoint:
                    case PluginHostMessages.PortOccupied:
                    case PluginHostMessages.PluginCategoriesNotDefined:
                    case PluginHostMessages.DiscoveryFailed:
                        return Fail(message);
                }
            }

            // The process ended before its WCF host ran.
            return Fail(PluginHostMessages.Unknown);
        }

        private (bool, string) Fail(PluginHostMessages argMessage)
        {
            string text = PluginHostMessagesConverter.GetMessage(argMessage);
            m_errorLog($"{argMessage}: {text}");
            Stop();
            return (false, text);
        }

        /// <summary>
        /// Ends the process and waits for it.
        /// </summary>
        /// <returns>True when the process is gone.</returns>
        public bool Stop()
        {
            try
            {
                if (!m_process.HasExited)
                {
                    m_process.Kill();
                }
                return m_process.WaitForExit(10000);
            }
            catch (InvalidOperationException)
            {
                // The process was never started.
                return true;
            }
        }
    }
}
