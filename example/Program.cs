// Plays the host application's part: starts the sample plugin and changes one of its settings.
using GARTARO.C1.Framework;
using GARTARO.C1.Plugins;
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Factories;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.C1.Plugins.Factories;
using GARTARO.C1.Plugins.ProgressHandling;
using GARTARO.C1.Plugins.Settings;

// The first command-line argument, if given, is the caption the plugin is asked to take; with no
// arguments the fixed default is used.
string caption = args.Length > 0 ? args[0] : "Holiday";
// Plugins are looked up in a "plugins" folder next to the running executable, not in the working
// directory.
string pluginsRoot = Path.Combine(AppContext.BaseDirectory, "plugins");

// The manifest of the one plugin folder used here supplies the id, name and entry point that the
// service factory and the output below rely on.
PluginMetaData metaData = DiscoveryServiceFactory.Get().GetPathMetaData(Path.Combine(pluginsRoot, "com.example.copy")).MetaData;
Console.WriteLine($"Plugin: {metaData.Name} ({metaData.Id}), entry point {metaData.EntryPoint}");

var host = new ExampleHost();
// One agent type per capability; the agent factory gets this table with the channel factory and
// the host callbacks.
var agentTypes = new Dictionary<PluginCapability, Type>
{
    [PluginCapability.Publish] = typeof(PublishingAgent),
    [PluginCapability.Edit] = typeof(EditingAgent),
    [PluginCapability.OpenWith] = typeof(OpenWithAgent),
    [PluginCapability.Settings] = typeof(SettingsAgent),
    [PluginCapability.ActionSettings] = typeof(ActionSettingsAgent),
    [PluginCapability.VariantProcessing] = typeof(VariantProcessingAgent),
};
// The two empty lambdas receive the task-started and task-finished notifications, so this example
// ignores them; the host object fills two parameters because it implements both IActivityManager
// and IPluginTaskResultFactory.
var agentFactory = new ServiceAgentFactory(agentTypes, new ChannelFactory(new PluginProgressHandler(host)), (task, id, started) => { }, (task, result) => { }, host, host);
IPluginService service = new PluginServiceFactory(Path.GetTempPath(), pluginsRoot, agentFactory).CreatePluginService(metaData.Id, $".\\{metaData.Id}", new EntryPoint(metaData.EntryPoint));

// If the plugin does not start, the program ends with exit code 1 and nothing below runs.
if (!await service.TryStart())
{
    Console.WriteLine("The plugin did not start.");
    return 1;
}
Console.WriteLine($"Started; capabilities: {string.Join(", ", service.Capabilities.Values)}");

// This must run before the first PrintSettings call, because that local function reads the
// captured settings variable.
ISettingsAgent settings = service.GetInterface<ISettingsAgent>();
await PrintSettings("Settings before:");
// The key must match a setting the plugin exposes; any answer other than Accepted prints the
// plugin's own error text.
UpdateSettingsResult update = await settings.TryUpdateSettingsAsync("Caption", caption);
Console.WriteLine(update.Type == SettingsReturnType.Accepted ? $"Caption set to '{caption}'" : $"The plugin refused: {update.ErrorMessageFromPlugin}");
await PrintSettings("Settings after:");

// The exit code stays 0 whether or not the stop succeeds.
Console.WriteLine(await service.TryStop() ? "Plugin stopped" : "The plugin did not stop");
return 0;

async Task PrintSettings(string argHeading)
{
    Console.WriteLine(argHeading);
    // All groups are flattened and only SettingItem elements are kept, so any other element kind
    // in a group is not printed.
    foreach (SettingItem item in (await settings.GetSettingsAsync()).Groups.SelectMany(g => g.Elements).OfType<SettingItem>())
    {
        // Password values are never printed and buttons have no value; for other items, a null
        // value prints as an empty string through the interpolation.
        string value = item switch
        {
            PasswordSetting => "(hidden)",
            ButtonSetting => "(button)",
            _ => $"{item.GetValue()}",
        };
        Console.WriteLine($"  {item.Description.Title}: {value}");
    }
}

/// <summary>
/// The host application's activities and result factories, reduced to what the example needs.
/// </summary>
class ExampleHost : IActivityManager, IPluginTaskResultFactory
{
    /// <summary>
    /// The example tracks no activities, so the list is always empty.
    /// </summary>
    public IEnumerable<IActivity> Activities => Array.Empty<IActivity>();

    /// <summary>
    /// Each result is a console line that is printed only when ShowResultIfAvailable is called.
    /// </summary>
    public IPluginResult GetFailed<T>(WcfResult<T> argResult) => new Message($"Failed: {argResult.ErrorMessage}");
    public IPluginResult GetCancelled() => new Message("Cancelled");
    public IPluginResult GetPublishSuccessful(PluginTask argTask, PluginActionPublishResultWcf argResult) => new Message(argResult.Message);
    public IPluginResult GetEditSuccessful(PluginTask argTask, PluginActionEditResultWcf argResult) => new Message(argResult.EditedFile);
    public IPluginResult GetOpenWithSuccessful(PluginTask argTask, PluginActionOpenWithResultWcf argResult) => new Message(argResult.OpenedFile);

    private record Message(string Text) : IPluginResult
    {
        public void ShowResultIfAvailable() => Console.WriteLine(Text);
    }
}
