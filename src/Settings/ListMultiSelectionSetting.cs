/*
 * Keeps the full option list and, as its value, the selected options. The plugin sees the value as
 * a list of ids, and SetValue maps ids back to option objects.
 */
using System.Collections.Generic;
using System.Linq;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// A list with several selected options. Its value is the list of the selected options' ids.
/// </summary>
public class ListMultiSelectionSetting : ValueSetting<List<SettingsListOption>>
{
	[NotNull]
	public List<SettingsListOption> Options { get; }

	public bool HasSearchField { get; }

	[NotNull]
	public List<SettingsListOption> SelectedOptions
	{
		get => Value;
		set => Value = value;
	}

	public ListMultiSelectionSetting([NotNull] ItemDescription argDescription, [NotNull] IEnumerable<SettingsListOption> argOptions, [CanBeNull] IEnumerable<SettingsListOption> argSelected, bool argHasSearchField)
		: base(argDescription, argSelected?.ToList() ?? new List<SettingsListOption>(), "SelectedOptions")
	{
		Options = argOptions.ToList();
		HasSearchField = argHasSearchField;
	}

	public override ItemWcf ToWcf()
	{
		return new MultipleListItemWcf(Description.ToWcf(), Options.Select(o => o.ToWcf()).ToList(), SelectedOptions.Select(o => o.ToWcf()).ToList(), HasSearchField);
	}

	public override object GetValue()
	{
		return SelectedOptions.Select(o => o.Id).ToList();
	}

	public override void SetValue(object argValue)
	{
		var ids = (IEnumerable<string>)argValue;
		// Ids that match no option are dropped, and the result follows the order of Options, not
		// that of the ids. For example, ids [b, x, a] with options a, b, c give [a, b].
		// base.SetValue also resets the previous value and raises no event.
		base.SetValue(Options.Where(o => ids.Contains(o.Id)).ToList());
	}
}
