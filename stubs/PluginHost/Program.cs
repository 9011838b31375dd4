// Stand-in for the product's plugin host process, for running and testing the library here.
// Arguments: "<plugin path>" <plugin id> "<entry point>" <main process id> [<UI culture>] "<log folder>" <port>
// (the UI culture is missing altogether when the library's culture name is empty).

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using System.Threading.Tasks;
using GARTARO.C1.Plugins.Common.ProcessManagement;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Common.Wcf.Settings;

namespace GARTARO.C1.PluginHostStub
{
    public static class Program
    {
        /// <summary>
        /// The library's assembly, in which the client knows these contracts.
        /// </summary>
        private const string LIBRARY_ASSEMBLY = "GARTARO.C1.Plugins";

        private static readonly Type[] s_contracts =
        {
            typeof(IPluginHostSettings),
            typeof(IPluginHostActionSettings),
            typeof(IPluginHostPublishing),
            typeof(IPluginHostEditing),
            typeof(IPluginHostOpenWith),
            typeof(IPluginHostVariantProcessing),
        };

        public static int Main(string[] args)
        {
            Write(PluginHostMessages.PluginHostProcessStarted.ToString());
            if (args.Length < 6)
            {
                Console.Error.WriteLine("Usage: \"<plugin path>\" <plugin id> \"<entry point>\" <main process id> [<UI culture>] \"<log folder>\" <port>");
                return 1;
            }

            string pluginPath = args[0];
            string pluginId = args[1];
            string entryPoint = args[2];
            int mainProcessId = int.Parse(args[3]);
            int port = int.Parse(args[args.Length - 1]);

            if (!File.Exists(Path.Combine(pluginPath, entryPoint)))
            {
                Write(PluginHostMessages.MissingEntryPoint.ToString());
                return 2;
            }

            var binding = new NetTcpBinding(SecurityMode.None);
            BindingHelper.SetBindingOptions(binding, TimeSpan.FromMinutes(10));

            // Mono's net.tcp listener drops a connection that comes in while it still closes the
            // previous one, and that call hangs until its timeout. So the stand-in takes the
            // plugin's port itself and relays each connection to the ServiceHost on a second port.
            IPAddress loopback = IPAddress.Parse(WcfAPI.LOCALHOST_IP);
            var relay = new TcpListener(loopback, port);
            var hostPortFinder = new TcpListener(loopback, 0);
            hostPortFinder.Start();
            int hostPort = ((IPEndPoint)hostPortFinder.LocalEndpoint).Port;
            hostPortFinder.Stop();

            string baseAddress = $"net.tcp://{WcfAPI.LOCALHOST_IP}:{port}/IxdeVik/Plugins/{pluginId}/";
            var listenUri = new Uri($"net.tcp://{WcfAPI.LOCALHOST_IP}:{hostPort}/IxdeVik/Plugins/{pluginId}/");
            var host = new ServiceHost(new PluginHostService(pluginId));
            foreach (Type contract in s_contracts)
            {
                // Mono binds a port once per listen address, so all endpoints share one listenUri.
                ServiceEndpoint endpoint = host.AddServiceEndpoint(contract, binding, new Uri(baseAddress + contract.FullName), listenUri);
                ServiceKnownTypesBehavior.Apply(endpoint);
            }

            try
            {
                relay.Start();
                host.Open();
                new Thread(() => { while (true) { Relay(relay.AcceptTcpClient(), loopback, hostPort); } }) { IsBackground = true }.Start();
            }
            catch (Exception e)
            {
                if (IsPortInUse(e))
                {
                    Write(PluginHostMessages.PortOccupied.ToString());
                    return 3;
                }
                Console.Error.WriteLine(e);
                return 4;
            }

            Write(PluginHostMessages.WcfHostStarted.ToString());
            Write(string.Join("|", s_contracts.Select(c => $"{c.FullName}, {LIBRARY_ASSEMBLY}")));

            while (IsRunning(mainProcessId))
            {
                Thread.Sleep(500);
            }

            host.Abort();
            return 0;
        }

        private static void Write(string argLine)
        {
            Console.Out.WriteLine(argLine);
            Console.Out.Flush();
        }

        /// <summary>
        /// Relays one connection to the ServiceHost's port, byte for byte both ways. When the
        /// ServiceHost ends its side, the client's side is closed about 100 ms later, so the
        /// library's next call comes in once the ServiceHost is done with this one.
        /// </summary>
        private static async void Relay(TcpClient argClient, IPAddress argAddress, int argHostPort)
        {
            using (argClient)
            using (var service = new TcpClient())
            {
                try
                {
                    await service.ConnectAsync(argAddress, argHostPort);
                    NetworkStream clientStream = argClient.GetStream(), serviceStream = service.GetStream();
                    _ = clientStream.CopyToAsync(serviceStream).ContinueWith(t => service.Client.Shutdown(SocketShutdown.Send));
                    await serviceStream.CopyToAsync(clientStream);
                    await Task.Delay(100);
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
                {
                    // The connection broke off; closing both sides is all there is to do.
                }
            }
        }

        private static bool IsPortInUse(Exception argException)
        {
            for (Exception e = argException; e != null; e = e.InnerException)
            {
                if (e is AddressAlreadyInUseException || e is SocketException socketException && socketException.SocketErrorCode == SocketError.AddressAlreadyInUse)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsRunning(int argProcessId)
        {
            try
            {
                using (Process process = Process.GetProcessById(argProcessId))
                {
                    return !process.HasExited;
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
