/*
 * Takes the host application's part so that the plugin services and agents can run in tests. It
 * holds the default capability-to-agent map and gives the result factory minimal results that
 * carry only a text. It writes plugin folders, each with a manifest, under a temporary root.
 * CreateService reads such a folder back with the discovery service and builds the service through
 * PluginServiceFactory, with logs under the same root. Host processes are found by scanning /proc,
 * which ties the tests to Linux. The assembly attribute turns off parallel runs because all tests
 * share the process list and Trace.Listeners.
 */
using System.Diagnostics;
using System.Text.Json;
using GARTARO.C1.Framework;
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Factories;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Factories;
using GARTARO.C1.Plugins.ProgressHandling;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GARTARO.C1.Plugins.Tests;

/// <summary>
/// Plays the host application's part: its result factories and activities, the agent map, and
/// plugin folders under a temporary root.
/// </summary>
internal class TestHost : IPluginTaskResultFactory, IActivityManager
{
    /// <summary>
    /// There are six capabilities. The start test expects a started host to report exactly these
    /// keys.
    /// </summary>
    public static readonly Dictionary<PluginCapability, Type> AgentTypes = new()
    {
        [PluginCapability.Publish] = typeof(PublishingAgent),
        [PluginCapability.Edit] = typeof(EditingAgent),
        [PluginCapability.OpenWith] = typeof(OpenWithAgent),
        [PluginCapability.Settings] = typeof(SettingsAgent),
        [PluginCapability.ActionSettings] = typeof(ActionSettingsAgent),
        [PluginCapability.VariantProcessing] = typeof(VariantProcessingAgent),
    };

    /// <summary>
    /// Every instance creates its own new temporary directory, which is not deleted here.
    /// </summary>
    public readonly string Root = Directory.CreateTempSubdirectory("plugins").FullName;
    public readonly List<IActivity> ActivityList = new();
    public readonly ChannelFactory ChannelFactory;
    public readonly ServiceAgentFactory AgentFactory;

    public IEnumerable<IActivity> Activities => ActivityList;

    public TestHost(Dictionary<PluginCapability, Type> argAgentTypes = null)
    {
        // The progress handler is tied to this host. The agent factory gets two no-op callbacks
        // and this host for two arguments, because it implements both host interfaces.
        ChannelFactory = new ChannelFactory(new PluginProgressHandler(this));
        AgentFactory = new ServiceAgentFactory(argAgentTypes ?? AgentTypes, ChannelFactory, (t, i, b) => { }, (t, r) => { }, this, this);
    }

    /// <summary>
    /// A plugin folder with its manifest and, unless told otherwise, its entry point.
    /// </summary>
    public string CreatePluginFolder(string argId, bool argWithEntryPoint = true)
    {
        string folder = Directory.CreateDirectory(Path.Combine(Root, argId)).FullName;
        // The manifest names plugin.dll whether or not the file is written, which is how the
        // missing entry point case comes about.
        File.WriteAllText(Path.Combine(folder, "manifest.json"), JsonSerializer.Serialize(new { Id = argId, Name = "Copy", EntryPoint = "plugin.dll" }));
        if (argWithEntryPoint)
        {
            // The file is left empty; only its presence matters to the start tests.
            File.WriteAllText(Path.Combine(folder, "plugin.dll"), "");
        }
        return folder;
    }

    /// <summary>
    /// The service for a plugin folder, made as PluginFactory makes it from the manifest.
    /// </summary>
    public (IPluginService, PluginId) CreateService(string argId, bool argWithEntryPoint = true)
    {
        PluginMetaData metaData = DiscoveryServiceFactory.Get().GetPathMetaData(CreatePluginFolder(argId, argWithEntryPoint)).MetaData;
        var factory = new PluginServiceFactory(Path.Combine(Root, "logs"), Root, AgentFactory);
        // The relative path uses the same ".\\id" form that the saved state tests use.
        return (factory.CreatePluginService(metaData.Id, $".\\{metaData.Id}", new EntryPoint(metaData.EntryPoint)), metaData.Id);
    }

    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so every id is new and can be matched as
    /// a substring of a command line.
    /// </summary>
    public static string NewId() => $"com.example.p{Guid.NewGuid():N}";

    /// <summary>
    /// Kills the host process started for the plugin id.
    /// </summary>
    public static void KillHost(string argId)
    {
        foreach (int pid in HostProcessIds(argId))
        {
            Process.GetProcessById(pid).Kill();
        }
    }

    /// <summary>
    /// The running processes whose command line names the plugin id.
    /// </summary>
    public static List<int> HostProcessIds(string argId)
    {
        var pids = new List<int>();
        // On Linux, every numeric entry in /proc is a process, and its cmdline file holds that
        // process's arguments. Any command line that contains the id counts as a match.
        foreach (string dir in Directory.GetDirectories("/proc"))
        {
            if (int.TryParse(Path.GetFileName(dir), out int pid) && File.Exists(Path.Combine(dir, "cmdline")) && File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(argId))
            {
                pids.Add(pid);
            }
        }
        return pids;
    }

    /// <summary>
    /// Each result only carries a text describing the outcome, and showing it does nothing.
    /// </summary>
    public IPluginResult GetFailed<T>(WcfResult<T> argResult) => new Result("failed " + argResult.ErrorMessage);
    public IPluginResult GetCancelled() => new Result("cancelled");
    public IPluginResult GetPublishSuccessful(PluginTask argTask, PluginActionPublishResultWcf argResult) => new Result("published");
    public IPluginResult GetEditSuccessful(PluginTask argTask, PluginActionEditResultWcf argResult) => new Result("edited");
    public IPluginResult GetOpenWithSuccessful(PluginTask argTask, PluginActionOpenWithResultWcf argResult) => new Result("opened");

    private record Result(string Text) : IPluginResult
    {
        public void ShowResultIfAvailable() { }
    }
}

/// <summary>
/// An activity of the host application showing one plugin task.
/// </summary>
internal class TestActivity : IPluginActivity
{
    public string Id { get; init; }
    public ActivityState State { get; init; } = ActivityState.Running;
    public bool IsDefined => true;
    public string DisplayName { get; private set; }
    public List<(int, int)> Progress { get; } = new();

    public void ChangeDisplayName(string argDisplayName) => DisplayName = argDisplayName;
    /// <summary>
    /// Each completed and total pair is kept in call order, and argIsDefined is not recorded.
    /// </summary>
    public void SetProgress(int argCompleted, int argTotal, bool argIsDefined) => Progress.Add((argCompleted, argTotal));
}
