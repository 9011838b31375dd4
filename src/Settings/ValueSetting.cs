using System.ComponentModel;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// A setting item with one value that keeps its previous value, as BooleanSetting does.
/// </summary>
public abstract class ValueSetting<T> : SettingItem
{
	private T m_value;

	private T m_previousValue;

	[NotNull]
	private readonly string m_propertyName;

	protected ValueSetting([NotNull] ItemDescription argDescription, T argValue, [NotNull] string argPropertyName)
		: base(argDescription)
	{
		m_value = argValue;
		m_previousValue = argValue;
		m_propertyName = argPropertyName;
	}

	/// <summary>
	/// Each assignment keeps the prior value and notifies the plugin.
	/// </summary>
	protected T Value
	{
		get
		{
			return m_value;
		}
		set
		{
			m_previousValue = m_value;
			m_value = value;
			OnPluginPropertyChanged(this, new PropertyChangedEventArgs(m_propertyName));
		}
	}

	public override void RestorePreviousValue()
	{
		m_value = m_previousValue;
		OnPropertyChanged(m_propertyName);
	}

	public override object GetValue()
	{
		return m_value;
	}

	/// <summary>
	/// Setting a value from outside also resets the previous value.
	/// </summary>
	public override void SetValue(object argValue)
	{
		m_previousValue = (T)argValue;
		m_value = (T)argValue;
	}
}
