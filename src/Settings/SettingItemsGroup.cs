/*
 * Groups setting items under one description, forming an element that can sit inside an elements
 * group.
 */
using System.Collections.Generic;
using System.Linq;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

public class SettingItemsGroup : SettingElement
{
	[NotNull]
	public IList<SettingItem> SettingItems { get; }

	public SettingItemsGroup([NotNull] ItemDescription argDescription, [NotNull] IEnumerable<SettingItem> argItems)
		: base(argDescription)
	{
		// A null sequence is not accepted here: ToList throws ArgumentNullException.
		SettingItems = argItems.ToList();
	}
}
