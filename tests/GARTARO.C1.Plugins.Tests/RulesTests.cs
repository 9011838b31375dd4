using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;
using GARTARO.C1.Framework.Collections;
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.PortHandling;
using GARTARO.C1.Plugins.Settings;
using Xunit;

namespace GARTARO.C1.Plugins.Tests;

/// <summary>
/// Saved state, action addresses and the rules the jobs rest on, without a host process.
/// </summary>
public class RulesTests
{
    [Fact]
    public void SavedStateIsWrittenAndReadBack()
    {
        // The keys are the same relative paths the entries carry, in the ".\\id" form TestHost
        // uses.
        var dictionary = new SerializableDictionary<string, SerializablePlugin>
        {
            [".\\com.example.a"] = new SerializablePlugin(".\\com.example.a", PluginId.TryCreate("com.example.a"), true),
            [".\\com.example.b"] = new SerializablePlugin(".\\com.example.b", PluginId.TryCreate("com.example.b"), false),
        };
        var serializer = new XmlSerializer(typeof(SerializableDictionary<string, SerializablePlugin>));
        var text = new StringWriter();
        serializer.Serialize(text, dictionary);

        var read = (SerializableDictionary<string, SerializablePlugin>)serializer.Deserialize(new StringReader(text.ToString()));
        // The empty action passed as the second argument means nothing is done when it is called.
        // Loading is expected to keep insertion order, a then b.
        List<SerializablePlugin> loaded = new PersistencyManager(read, () => { }).Load().ToList();

        Assert.Equal(2, loaded.Count);
        Assert.Equal(PluginId.TryCreate("com.example.a"), loaded[0].Id);
        Assert.Equal((".\\com.example.b", false), (loaded[1].RelativePath, loaded[1].IsEnabled));
    }

    [Fact]
    public void ActionAddressesAreParsedWithTheirSettingValues()
    {
        var values = new Dictionary<string, object> { ["Watermark"] = true, ["Caption"] = "a b/c", ["Ids"] = new List<string> { "x", "y" } };

        Assert.True(Plugin.TryParsePluginIdAndAction($"coplugin://com.example.copy/Publish/copy/{PluginSettings.SerializeValues(values)}", out PluginId id, out PluginCapability capability, out string action, out IDictionary<string, object> parsed));
        Assert.Equal(("com.example.copy", PluginCapability.Publish, "copy"), (id.ToString(), capability, action));
        Assert.Equal(true, parsed["Watermark"]);
        Assert.Equal("a b/c", parsed["Caption"]);
        Assert.Equal(new List<string> { "x", "y" }, parsed["Ids"]);

        Assert.True(Plugin.TryParsePluginIdAndAction("coplugin://com.example.copy/OpenWith/view", out _, out capability, out action, out parsed));
        // When the address has no values segment, the parsed dictionary comes back null rather
        // than empty.
        Assert.Equal((PluginCapability.OpenWith, "view", null), (capability, action, parsed));
    }

    [Theory]
    [InlineData("coplugin://nodots/Publish/copy")]
    [InlineData("coplugin://com.example.copy/Print/copy")]
    [InlineData("http://com.example.copy/Publish/copy")]
    public void MalformedActionAddressesAreRejected(string argAddress)
    {
        Assert.False(Plugin.TryParsePluginIdAndAction(argAddress, out PluginId id, out PluginCapability capability, out _, out _));
        Assert.Equal((PluginId.Empty, PluginCapability.Unknown), (id, capability));
    }

    [Fact]
    public void FileTypesAreCountedByExtension()
    {
        // Worked example: a.jpg and /x/b.jpg give ".jpg" = 2, c.tif gives ".tif" = 1, and "d" has
        // no extension and is counted under "". A null input gives null, not an empty dictionary.
        Assert.Equal(new Dictionary<string, int> { [".jpg"] = 2, [".tif"] = 1, [""] = 1 }, PluginManager.PluginManager.GetFileTypes(new[] { "a.jpg", "/x/b.jpg", "c.tif", "d" }));
        Assert.Null(PluginManager.PluginManager.GetFileTypes(null));
    }

    [Fact]
    public void PortScannerSkipsATakenPortAndFailsPastItsRange()
    {
        // Port 0 lets the system pick a free port. The listener then holds it, so the first port
        // of the range is taken.
        var taken = new TcpListener(IPAddress.Loopback, 0);
        taken.Start();
        int port = ((IPEndPoint)taken.LocalEndpoint).Port;
        var scanner = new PortScanner(port, port + 1);

        Assert.Equal(new PortScanner.Result(port + 1, PortScanner.ScanStatus.Success), scanner.FindAvailablePort());
        // The second call must fail rather than start again at the beginning of the range.
        Assert.Equal(PortScanner.ScanStatus.Failed, scanner.FindAvailablePort().Status);
        taken.Stop();
    }

    [Fact]
    public async Task CallsToAPortWhereNothingListensFail()
    {
        var host = new TestHost();
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        PluginId id = PluginId.TryCreate("com.example.gone");
        id.Port = ((IPEndPoint)free.LocalEndpoint).Port;
        // The port was free a moment ago and is now closed, so nothing is listening there.
        free.Stop();
        var agent = new SettingsAgent(host, host.ChannelFactory, id);

        // A failed read gives null, while a failed update gives an Error result with a message.
        Assert.Null(await agent.GetSettingsAsync());
        UpdateSettingsResult result = await agent.TryUpdateSettingsAsync("Caption", "x");
        Assert.Equal(SettingsReturnType.Error, result.Type);
        Assert.NotEmpty(result.ErrorMessageFromPlugin);
    }

    [Fact]
    public void AgentFactorySkipsUnmappedCapabilitiesAndAgentsWhoseConstructorDoesNotFit()
    {
        // Publish is mapped to SettingsAgent, whose constructor is expected not to fit. Edit is
        // passed below with no mapping at all. Settings alone should yield an agent.
        var host = new TestHost(new Dictionary<PluginCapability, Type> { [PluginCapability.Settings] = typeof(SettingsAgent), [PluginCapability.Publish] = typeof(SettingsAgent) });

        IEnumerable<object> agents = host.AgentFactory.CreateServiceAgents(new CapabilitiesList(new[] { PluginCapability.Settings, PluginCapability.Publish, PluginCapability.Edit }), PluginId.TryCreate("com.example.a"));

        Assert.IsType<SettingsAgent>(Assert.Single(agents));
    }
}
