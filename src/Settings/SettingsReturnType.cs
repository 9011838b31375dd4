namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// The plugin's answer to a settings change or event; Error when the call itself failed.
/// </summary>
public enum SettingsReturnType
{
	Accepted,
	Rejected,
	ReloadSettings,
	Error,
}
