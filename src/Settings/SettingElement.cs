using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// What a group of elements holds: an item or a group of items.
/// </summary>
public class SettingElement : SettingBase
{
	public SettingElement([NotNull] ItemDescription argDescription)
		: base(argDescription)
	{
	}
}
