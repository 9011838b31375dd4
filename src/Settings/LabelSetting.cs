/*
 * A read-only text item: GetValue returns its text, RestorePreviousValue does nothing, and
 * SetValue always throws.
 */
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// A text the plugin shows; the user cannot change it.
/// </summary>
public class LabelSetting : SettingItem
{
	public string Text { get; }

	public LabelSetting([NotNull] ItemDescription argDescription, string argValue)
		: base(argDescription)
	{
		Text = argValue;
	}

	public override ItemWcf ToWcf()
	{
		return new LabelItemWcf(Description.ToWcf(), Text);
	}

	/// <summary>
	/// Nothing needs restoring because Text is set only in the constructor.
	/// </summary>
	public override void RestorePreviousValue()
	{
	}

	public override object GetValue()
	{
		return Text;
	}

	public override void SetValue(object argValue)
	{
		throw new InvalidOperationException();
	}
}
