using System.Collections.Generic;
using System.Linq;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// Elements are copied into a list once, so later changes to the source sequence are not seen.
/// </summary>
public class SettingElementsGroup : SettingBase
{
	[NotNull]
	public List<SettingElement> Elements { get; }

	public SettingElementsGroup([NotNull] ItemDescription argDescription, IEnumerable<SettingElement> argElements)
		: base(argDescription)
	{
		List<SettingElement> elements;
		if (argElements == null)
		{
			elements = null;
		}
		else
		{
			List<SettingElement> list = argElements.ToList();
			elements = list;
		}
		List<SettingElement> list2 = elements;
		// A null element sequence gives an empty list, so Elements is never null.
		if (list2 == null)
		{
			list2 = new List<SettingElement>();
		}
		Elements = list2;
	}
}
