/*
 * Represents a button among plugin settings. It carries only a description, has no value to read,
 * set or restore, and reports clicks as a plugin settings event.
 */
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

public class ButtonSetting : SettingItem
{
	public ButtonSetting([NotNull] ItemDescription argDescription)
		: base(argDescription)
	{
	}

	public override ItemWcf ToWcf()
	{
		return new ButtonItemWcf(Description.ToWcf());
	}

	public override void RestorePreviousValue()
	{
	}

	public override object GetValue()
	{
		return null;
	}

	public override void SetValue(object argValue)
	{
		// Code that sets values across all items must skip buttons, because this call always
		// throws.
		throw new InvalidOperationException();
	}

	public void ButtonClick()
	{
		OnPluginEventRaised(this, PluginSettingsEvent.ButtonClick);
	}
}
