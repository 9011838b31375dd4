using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// Base of the settings models: what a setting or a group is described by.
/// </summary>
public class SettingBase
{
	[NotNull]
	public ItemDescription Description { get; }

	public SettingBase([NotNull] ItemDescription argDescription)
	{
		Description = argDescription;
	}
}
