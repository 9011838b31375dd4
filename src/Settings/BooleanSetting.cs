/*
 * Holds a boolean setting that remembers its value from before the last change, so that change can
 * be undone. It also converts itself to its WCF form.
 */
using System.ComponentModel;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

public class BooleanSetting : SettingItem
{
	private bool m_isSelected;

	private bool m_previousIsSelected;

	public bool IsSelected
	{
		get
		{
			return m_isSelected;
		}
		set
		{
			// Each assignment saves the old value first, so RestorePreviousValue undoes only the
			// most recent change. For example, setting false then true twice leaves true as the
			// saved value.
			m_previousIsSelected = m_isSelected;
			m_isSelected = value;
			OnPluginPropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
		}
	}

	public BooleanSetting([NotNull] ItemDescription argDescription, bool argIsSelected)
		: base(argDescription)
	{
		m_isSelected = argIsSelected;
		m_previousIsSelected = m_isSelected;
	}

	public override ItemWcf ToWcf()
	{
		return new BooleanItemWcf(Description.ToWcf(), IsSelected);
	}

	/// <summary>
	/// Restoring writes the field directly and raises OnPropertyChanged instead of the plugin
	/// notification that the setter raises.
	/// </summary>
	public override void RestorePreviousValue()
	{
		m_isSelected = m_previousIsSelected;
		OnPropertyChanged("IsSelected");
	}

	public override object GetValue()
	{
		return IsSelected;
	}

	public override void SetValue(object argValue)
	{
		// Both fields are reset, so nothing is left to restore, and no change notification is
		// raised. A non-bool argument throws InvalidCastException, and null throws
		// NullReferenceException.
		m_previousIsSelected = (bool)argValue;
		m_isSelected = (bool)argValue;
	}
}
