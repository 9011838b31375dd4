using System;
using System.ComponentModel;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// A setting the user sees. PropertyChanged tells the view of every change;
/// PluginPropertyChanged tells the host of a value the user changed, which it sends to the
/// plugin, and PluginEventRaised of an event such as a button click.
/// </summary>
public abstract class SettingItem : SettingElement, INotifyPropertyChanged
{
	public event PropertyChangedEventHandler PropertyChanged;

	public event PropertyChangedEventHandler PluginPropertyChanged;

	public event EventHandler<PluginSettingsEvent> PluginEventRaised;

	protected SettingItem([NotNull] ItemDescription argDescription)
		: base(argDescription)
	{
	}

	[NotNull]
	public abstract ItemWcf ToWcf();

	public abstract void RestorePreviousValue();

	public abstract object GetValue();

	public abstract void SetValue(object argValue);

	protected void OnPropertyChanged(string argPropertyName)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(argPropertyName));
	}

	protected void OnPluginPropertyChanged(object argSender, PropertyChangedEventArgs argArgs)
	{
		OnPropertyChanged(argArgs.PropertyName);
		PluginPropertyChanged?.Invoke(argSender, argArgs);
	}

	protected void OnPluginEventRaised(object argSender, PluginSettingsEvent argEvent)
	{
		PluginEventRaised?.Invoke(argSender, argEvent);
	}
}
