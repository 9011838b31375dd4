/*
 * Builds a wrapper that runs the plugin host executable for one plugin, after reserving a port
 * through a scanner shared by all calls. The plugin's path, id, entry point and the caller's
 * process id are passed to the host as command-line arguments. If no port is found, or building
 * the wrapper throws, the failure is logged and null is returned, so callers must check for null.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GARTARO.C1.Framework;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.ExternalProcess;
using GARTARO.C1.Plugins.PortHandling;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Factories;

internal static class PluginProcessFactory
{
	[NotNull]
	private static readonly ILog s_logger = new LogWrapper();

	[NotNull]
	private static readonly PortScanner s_portScanner = new PortScanner(40000, 50000, s_logger);

	[CanBeNull]
	public static ExternalProcessWrapper CreateProcess([NotNull] string argPluginsLogFolder, PluginPath argPluginPath, EntryPoint argEntryPoint, PluginId argPluginId, int argMainProcessId)
	{
		try
		{
			PortScanner.Result result = s_portScanner.FindAvailablePort();
			if (result.Status != PortScanner.ScanStatus.Success)
			{
				s_logger.LogLine(Log.TraceLevel.Error, Log.TraceTag.Plugins, "Plugin could not be initialised.");
				return null;
			}
			// The found port is stored on the plugin id and is also passed as the last
			// command-line argument.
			argPluginId.Port = result.Port;
			// Arguments are positional and separated by spaces: path, id, entry point, parent
			// process id, the calling thread's UI culture name, log folder and port. Only the log
			// folder is quoted, so it may contain spaces.
			string arguments = $"{argPluginPath} {argPluginId} {argEntryPoint} {argMainProcessId} {Thread.CurrentThread.CurrentUICulture.Name} \"{argPluginsLogFolder}\" {result.Port}";
			// The host executable is looked up in a PluginHost folder under the application's base
			// directory.
			string hostExecutablePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PluginHost", "GARTARO.C1.PluginHostProcess.exe");
			// Any text the wrapper reports is logged as an error, prefixed with the plugin path.
			return new ExternalProcessWrapper(hostExecutablePath, arguments, ProcessPriorityClass.Normal, delegate(string text)
			{
				Log.LogLine(Log.TraceLevel.Error, Log.TraceTag.Plugins, $"Plugin wrapper: {argPluginPath} - {text}");
			});
		}
		catch (Exception ex)
		{
			// Any failure while preparing the process also yields null, with its cause logged.
			Log.LogException(Log.TraceLevel.Error, Log.TraceTag.Plugins, ex, "Plugin could not be initialised.");
			return null;
		}
	}
}
