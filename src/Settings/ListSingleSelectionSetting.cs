/*
 * Single-choice list whose entries may include separators; the value is the selected option or
 * null, and the plugin sees it as that option's id.
 */
using System.Collections.Generic;
using System.Linq;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// A list with one selected option. Its value is the selected option's id.
/// </summary>
public class ListSingleSelectionSetting : ValueSetting<SettingsListOption>
{
	[NotNull]
	public List<SettingsListEntry> Options { get; }

	[CanBeNull]
	public SettingsListOption SelectedOption
	{
		get => Value;
		set => Value = value;
	}

	public ListSingleSelectionSetting([NotNull] ItemDescription argDescription, [NotNull] IEnumerable<SettingsListEntry> argOptions, [CanBeNull] SettingsListOption argSelected)
		: base(argDescription, argSelected, "SelectedOption")
	{
		Options = argOptions.ToList();
	}

	public override ItemWcf ToWcf()
	{
		return new ListItemWcf(Description.ToWcf(), Options.Select(o => o.ToWcf()).ToList(), SelectedOption?.ToWcf());
	}

	public override object GetValue()
	{
		return SelectedOption?.Id;
	}

	public override void SetValue(object argValue)
	{
		// Only real options, not separators, are searched, and the first with an equal id wins. An
		// unknown id or null leaves no selection.
		base.SetValue(Options.OfType<SettingsListOption>().FirstOrDefault(o => o.Id == (string)argValue));
	}
}
