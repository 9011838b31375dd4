using GARTARO.C1.Plugins.Common.Wcf.Settings;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// An event of a setting item that goes to the plugin.
/// </summary>
public class PluginSettingsEvent
{
	public static PluginSettingsEvent ButtonClick { get; } = new PluginSettingsEvent(SettingsEventWcf.ButtonClick);

	private readonly SettingsEventWcf m_event;

	private PluginSettingsEvent(SettingsEventWcf argEvent)
	{
		m_event = argEvent;
	}

	public static implicit operator SettingsEventWcf(PluginSettingsEvent argEvent)
	{
		return argEvent.m_event;
	}
}
