/*
 * Groups setting elements under one description.
 */
using System.Collections.Generic;
using System.Linq;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

public class SettingElementsGroup : SettingBase
{
	[NotNull]
	public List<SettingElement> Elements { get; }

	public SettingElementsGroup([NotNull] ItemDescription argDescription, IEnumerable<SettingElement> argElements)
		: base(argDescription)
	{
		// A null sequence yields an empty list. Otherwise the elements are copied, so later
		// changes to the source do not reach this list.
		Elements = argElements?.ToList() ?? new List<SettingElement>();
	}
}
