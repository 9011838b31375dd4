/*
 * Tests calls into a running plugin through its settings agent and the publishing, action
 * settings, editing, open-with and variant processing clients. Each test gets a plugin service
 * with a new id from TestHost, started in InitializeAsync and stopped in DisposeAsync. The clients
 * use m_host.ChannelFactory and WcfAPI.Timeouts, and results are checked through WcfResult's
 * PluginResult, IsSuccess and IsCancelled.
 */
using System.Net;
using GARTARO.C1.Framework;
using GARTARO.C1.PluginHostProcess;
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Settings;
using Xunit;

namespace GARTARO.C1.Plugins.Tests;

/// <summary>
/// Calls to a started plugin through its agents and clients.
/// </summary>
public class PluginCallTests : IAsyncLifetime
{
    private readonly TestHost m_host = new();
    private IPluginService m_service;
    private PluginId m_id;

    public async Task InitializeAsync()
    {
        (m_service, m_id) = m_host.CreateService(TestHost.NewId());
        // Every test assumes a started plugin, so a failed start fails the test before its body
        // runs.
        Assert.True(await m_service.TryStart());
    }

    public async Task DisposeAsync() => await m_service.TryStop();

    [Fact]
    public async Task SettingsAgentReadsChangesAndResetsThePluginSettings()
    {
        ISettingsAgent agent = m_service.GetInterface<ISettingsAgent>();
        Dictionary<string, SettingItem> items = await ReadItems(agent);
        Assert.Equal(false, items["AddWatermark"].GetValue());
        Assert.Equal("Untitled", items["Caption"].GetValue());
        // The Info label's text contains the plugin id, which shows that the settings come from
        // this service's own plugin.
        Assert.Contains(m_id.ToString(), ((LabelSetting)items["Info"]).Text);
        Assert.IsType<ButtonSetting>(items["Reset"]);

        var watermark = (BooleanSetting)items["AddWatermark"];
        watermark.IsSelected = true;
        Assert.Equal(SettingsReturnType.Accepted, (await agent.TryUpdateSettingsAsync("AddWatermark", watermark.GetValue())).Type);
        // The password is sent encrypted with PasswordEncryptionHelper.
        Assert.Equal(SettingsReturnType.Accepted, (await agent.TryUpdateSettingsAsync("Password", PasswordEncryptionHelper.Encrypt("s3cret"))).Type);
        // An unknown key is rejected, and the plugin's error message names that key.
        UpdateSettingsResult rejected = await agent.TryUpdateSettingsAsync("NoSuchKey", "x");
        Assert.Equal(SettingsReturnType.Rejected, rejected.Type);
        Assert.Contains("NoSuchKey", rejected.ErrorMessageFromPlugin);

        items = await ReadItems(agent);
        Assert.Equal(true, items["AddWatermark"].GetValue());
        // NetworkCredential turns the stored password back into plain text, so it can be compared
        // with "s3cret".
        Assert.Equal("s3cret", new NetworkCredential("", ((PasswordSetting)items["Password"]).Password).Password);

        // Clicking the Reset button asks the caller to reload, and the reload shows AddWatermark
        // back at false.
        UpdateSettingsResult reset = await agent.TryHandleEventAsync(PluginSettingsEvent.ButtonClick, items["Reset"]);
        Assert.Equal(SettingsReturnType.ReloadSettings, reset.Type);
        Assert.Equal(false, (await ReadItems(agent))["AddWatermark"].GetValue());
    }

    [Fact]
    public void PublishingClientCopiesFilesWithProgressToTheMatchingActivity()
    {
        var client = new PublishingClient(m_host.ChannelFactory, m_id, WcfAPI.Timeouts);
        string target = Directory.CreateDirectory(Path.Combine(m_host.Root, "target")).FullName;
        // The file names give each file's role: a and b are copied, cancelled.txt gets a
        // cancelling activity, and unwatched.txt gets no activity.
        List<string> files = new[] { "a.txt", "b.txt", "cancelled.txt", "unwatched.txt" }.Select(f => Path.Combine(m_host.Root, f)).ToList();
        files.ForEach(f => File.WriteAllText(f, f));

        PluginActionWcf action = Assert.Single(client.GetPublishingActions(files.Count).PluginResult);
        List<FileHandlingPluginTaskWcf> tasks = client.GetTasks(action, files).PluginResult;
        Assert.Equal(4, tasks.Count);
        // Only the first three tasks get an activity, matched by task id. The third one is
        // Cancelling, so cancelled.txt and unwatched.txt, which has no activity, both end as
        // IsCancelled.
        var activities = tasks.Take(3).Select((t, i) => new TestActivity { Id = t.Id.ToString(), State = i == 2 ? ActivityState.Cancelling : ActivityState.Running }).ToList();
        m_host.ActivityList.AddRange(activities);

        List<WcfResult<PluginActionPublishResultWcf>> results = tasks.Select(t => {
            // Each task needs TargetFolder set before it starts.
            t.SetSettings(new Dictionary<string, object> { ["TargetFolder"] = target });
            return client.StartPublishTask(t);
        }).ToList();

        Assert.True(results[0].IsSuccess && results[1].IsSuccess);
        Assert.Equal(Path.Combine(target, "a.txt"), Assert.Single(results[0].PluginResult.PublishedFiles));
        // b.txt is one file, so its activity gets progress (0, 1) and then (1, 1).
        Assert.Equal(new[] { (0, 1), (1, 1) }, activities[1].Progress);
        Assert.True(results[2].IsCancelled && results[3].IsCancelled);
        // Only a.txt and b.txt reach the target, and Order sorts the names because GetFiles has no
        // fixed order.
        Assert.Equal(new[] { "a.txt", "b.txt" }, Directory.GetFiles(target).Select(Path.GetFileName).Order());
    }

    [Fact]
    public async Task ActionSettingsClientReadsStoresAndValidatesTheTargetFolder()
    {
        var client = new ActionSettingsClient(m_host.ChannelFactory, m_id, WcfAPI.Timeouts);
        var action = new PluginActionWcf("Copy to folder", "copy", null);

        // The stored TargetFolder is read back as the only setting item of the action.
        Assert.True((await client.UpdateSettingsAsync(action, new(), "TargetFolder", m_host.Root)).PluginResult);
        SettingItem folder = (await client.GetSettingsAsync(action, new())).PluginResult.ElementsGroups.ToModel().Single().Elements.OfType<SettingItem>().Single();
        Assert.Equal(m_host.Root, folder.GetValue());

        Assert.False((await client.ValidateSettingsAsync(action, new() { ["TargetFolder"] = m_host.Root })).PluginResult.ToModel().HasErrors);
        // An empty TargetFolder is reported as an error under the TargetFolder key.
        Assert.Contains("TargetFolder", (await client.ValidateSettingsAsync(action, new() { ["TargetFolder"] = "" })).PluginResult.ToModel().Errors.Keys);
    }

    [Fact]
    public void EditingAndOpenWithClientsRunATaskPerFile()
    {
        string file = Path.Combine(m_host.Root, "photo.jpg");
        File.WriteAllText(file, "image");
        var editing = new EditingClient(m_host.ChannelFactory, m_id, WcfAPI.Timeouts);
        var openWith = new OpenWithClient(m_host.ChannelFactory, m_id, WcfAPI.Timeouts);
        var action = new PluginActionWcf("Open", "open", null);

        FileHandlingPluginTaskWcf editTask = Assert.Single(editing.GetTasks(action, new List<string> { file }).PluginResult);
        Assert.Equal("image", File.ReadAllText(editing.StartEditTask(editTask).PluginResult.EditedFile));
        FileHandlingPluginTaskWcf openTask = Assert.Single(openWith.GetTasks(action, new List<string> { file }).PluginResult);
        Assert.Equal(file, openWith.StartOpenWithTask(openTask).PluginResult.OpenedFile);
        // Once the file is deleted, the same open-with task no longer succeeds.
        File.Delete(file);
        Assert.False(openWith.StartOpenWithTask(openTask).IsSuccess);
    }

    [Fact]
    public async Task VariantProcessingClientGivesTheActionsSettingsXmlAndVisibility()
    {
        var client = new VariantProcessingClient(m_host.ChannelFactory, m_id, WcfAPI.Timeouts);
        var action = new PluginActionWcf("Copy to folder", "copy", null);

        // The XML for an action carries its name in an action attribute.
        Assert.Contains("action=\"copy\"", (await client.GetProcessingSettingsXmlForAction(action)).PluginResult);
        Assert.Equal(ProcessingSettingsVisibility.ShowAll, (await client.GetProcessingSettingsVisibilityForAction(action)).PluginResult.ToModel());
    }

    private static async Task<Dictionary<string, SettingItem>> ReadItems(ISettingsAgent argAgent)
    {
        // Items from all groups are keyed by Description.Id, so a repeated id would make
        // ToDictionary throw.
        return (await argAgent.GetSettingsAsync()).Groups.SelectMany(g => g.Elements).OfType<SettingItem>().ToDictionary(i => i.Description.Id);
    }
}
