/*
 * Free-text setting: writing Text notifies the plugin through ValueSetting, and ToWcf sends the
 * current text as a TextItemWcf.
 */
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

public class TextFieldSetting : ValueSetting<string>
{
	public string Text
	{
		get => Value;
		set => Value = value;
	}

	public TextFieldSetting([NotNull] ItemDescription argDescription, string argValue)
		: base(argDescription, argValue, "Text")
	{
	}

	public override ItemWcf ToWcf()
	{
		return new TextItemWcf(Description.ToWcf(), Text);
	}
}
