/*
 * Finds a free TCP port on loopback by trying to bind ports from Min upward. The scanner keeps its
 * position, so each later call continues after the last port it tried. Once past Max it returns
 * Failed with port -1.
 */
using System.Net;
using System.Net.Sockets;
using GARTARO.C1.Framework;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.PortHandling
{
    internal class PortScanner
    {
        public enum ScanStatus
        {
            Success,
            Failed,
        }
        public record struct Result(int Port, ScanStatus Status);


        public int Min { get; }

        public int Max { get; }

        public int Port => m_port;

        public PortScanner(int argMin, int argMax, ILog argLogger = null)
        {
            Min = argMin;
            Max = argMax;
            m_port =  Min;
            m_logger = argLogger;
        }

        public Result FindAvailablePort()
        {
            // If argMin > argMax, the loop never runs and the first call fails at once.
            while (Min <= m_port && m_port <= Max)
            {
                var listener = new TcpListener(IPAddress.Loopback, m_port);
                try
                {
                    // Port available if an exception is not thrown 
                    listener.Start();
                    // Reads the bound port back from the listener instead of reusing m_port.
                    var port = (listener.LocalEndpoint as IPEndPoint).Port;

                    // Stop() will release the TcpListener.LocalEndPoint and releases the port.
                    listener.Stop();

                    return new Result(port, ScanStatus.Success);
                }
                catch (SocketException ex)
                {
                    // Checking port availability
                    m_logger?.LogLine(Log.TraceLevel.INFO, Log.TraceTag.PLUGIN_HANDLING, $"Port {m_port} already in use - continuing to scan for available port. Code: {ex.SocketErrorCode}");
                    continue;
                }
                finally
                {
                    // Runs on success as well as on failure, so a returned port is also skipped by
                    // the next call. For example, with range 5000–5002 and 5000 free, the first
                    // call returns 5000 and the next starts at 5001.
                    m_port++;
                }
            }

            // No available port found in the range - return signal port scanning failed
            return new Result(-1, ScanStatus.Failed);
        }

        #region Private fields

        private int m_port;
        private readonly ILog m_logger;

        #endregion
    }
}
