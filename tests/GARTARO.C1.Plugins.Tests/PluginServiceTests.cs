/*
 * Tests start real host processes for a plugin folder that TestHost writes, then check the
 * service's TryStart and TryStop results, its capabilities and agents, and which processes under
 * /proc still name the plugin id. The death-event tests count PluginServiceDied with
 * Interlocked.Increment, so increments coming from a handler on any thread are not lost. They wait
 * a fixed time before asserting a count, so a late or second event is also counted. Two tests run
 * a shell script as the host, which lets them control exactly what the host prints.
 */
using System.Diagnostics;
using GARTARO.C1.Localization;
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.ExternalProcess;
using Xunit;

namespace GARTARO.C1.Plugins.Tests;

/// <summary>
/// Starting and stopping a plugin's host process through PluginServiceFactory.
/// </summary>
public class PluginServiceTests
{
    /// <summary>
    /// xUnit builds a new class instance for every test, so each test gets its own TestHost and
    /// temporary root.
    /// </summary>
    private readonly TestHost m_host = new();

    [Fact]
    public async Task StartGivesTheHostCapabilitiesAndAnAgentForEach()
    {
        string id = TestHost.NewId();
        (IPluginService service, _) = m_host.CreateService(id);

        Assert.True(await service.TryStart());
        // Both sides are ordered before comparing, so only the set of capabilities matters and not
        // the order the host reports them in.
        Assert.Equal(TestHost.AgentTypes.Keys.Order(), service.Capabilities.Values.Order());
        Assert.True(service.HasInterface<IPublishingAgent>());
        Assert.True(service.HasInterface<IEditingAgent>());
        Assert.True(service.HasInterface<IOpenWithAgent>());
        Assert.True(service.HasInterface<ISettingsAgent>());
        Assert.True(service.HasInterface<IActionSettingsAgent>());
        Assert.True(service.HasInterface<IVariantProcessingAgent>());

        Assert.True(await service.TryStop());
        // After a stop the agents are gone, so an agent that was present before start now reports
        // false.
        Assert.False(service.HasInterface<ISettingsAgent>());
        Assert.Empty(TestHost.HostProcessIds(id));
    }

    [Fact]
    public async Task MissingEntryPointFailsWithItsTextAndLeavesNoHostToDie()
    {
        var log = new StringWriter();
        // The listener catches the trace output, so the test can look for the missing entry point
        // text in it.
        var listener = new TextWriterTraceListener(log);
        Trace.Listeners.Add(listener);
        try
        {
            string id = TestHost.NewId();
            (IPluginService service, _) = m_host.CreateService(id, argWithEntryPoint: false);
            int deaths = 0;
            service.PluginServiceDied += (s, e) => Interlocked.Increment(ref deaths);

            Assert.False(await service.TryStart());
            Assert.Empty(TestHost.HostProcessIds(id));
            Assert.Contains(I18N.PLUGIN_INITIALIZATION_FAILED_MISSING_ENTRYPOINT, log.ToString());
            // The wait gives a late death event time to arrive before the count is checked for
            // zero.
            await Task.Delay(500);
            Assert.Equal(0, deaths);
        }
        finally
        {
            // The listener is removed even when an assert fails, so it does not keep collecting
            // trace output from later tests.
            Trace.Listeners.Remove(listener);
        }
    }

    [Fact]
    public async Task KilledHostRaisesPluginServiceDiedOnceAndAStopDoesNot()
    {
        string id = TestHost.NewId();
        (IPluginService crashing, _) = m_host.CreateService(id);
        (IPluginService stopped, _) = m_host.CreateService(TestHost.NewId());
        int crashes = 0, stops = 0;
        crashing.PluginServiceDied += (s, e) => Interlocked.Increment(ref crashes);
        stopped.PluginServiceDied += (s, e) => Interlocked.Increment(ref stops);
        Assert.True(await crashing.TryStart());
        Assert.True(await stopped.TryStart());

        TestHost.KillHost(id);
        Assert.True(await stopped.TryStop());
        // This polls at most 50 times at 100 ms, about five seconds, and stops as soon as the
        // first crash is counted.
        for (int i = 0; i < 50 && crashes == 0; i++)
        {
            await Task.Delay(100);
        }
        // The extra wait lets a second, duplicate death event arrive before the count is checked
        // for exactly one.
        await Task.Delay(500);

        Assert.Equal(1, crashes);
        Assert.Equal(0, stops);
    }

    [Fact]
    public async Task CapabilityNamesTheLibraryDoesNotKnowAreDropped()
    {
        PluginId id = PluginId.TryCreate(TestHost.NewId());
        // The second line lists two type names separated by '|', one unknown and one settings host
        // interface. exec sleep keeps the process running until it is stopped.
        string script = WriteHostScript("echo WcfHostStarted", "echo 'Some.IUnknownHost, Some|GARTARO.C1.Plugins.Common.Wcf.Settings.IPluginHostSettings, GARTARO.C1.Plugins'", "exec sleep 60");
        // The process factory ignores its argument and always runs the script through /bin/sh.
        var service = new PluginWcfService(pid => new ExternalProcessWrapper("/bin/sh", script, ProcessPriorityClass.Normal, s => { }), c => m_host.AgentFactory.CreateServiceAgents(c, id));

        Assert.True(await service.TryStart());
        Assert.Equal(new[] { PluginCapability.Settings }, service.Capabilities.Values);
        Assert.True(service.HasInterface<ISettingsAgent>());
        Assert.True(await service.TryStop());
    }

    [Fact]
    public void HostExitingBeforeItsWcfHostRunsFailsStart()
    {
        var errors = new System.Collections.Concurrent.ConcurrentBag<string>();
        // Error lines from the wrapper go into a concurrent bag through its callback.
        var process = new ExternalProcessWrapper("/bin/sh", WriteHostScript("echo PluginHostProcessStarted", "echo broken >&2"), ProcessPriorityClass.Normal, errors.Add);

        (bool started, string message) = process.TryStart();

        // The script prints a different first line and then exits, so the start is expected to
        // fail.
        Assert.False(started);
        Assert.Equal(I18N.INTERNAL_ERROR, message);
        Assert.Contains(errors, e => e.Contains(I18N.INTERNAL_ERROR));
    }

    private string WriteHostScript(params string[] argLines)
    {
        // The script always has the same name under the root, so a second call overwrites the
        // first.
        string path = Path.Combine(m_host.Root, "host.sh");
        File.WriteAllLines(path, argLines);
        return path;
    }
}
