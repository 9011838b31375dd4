using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// An entry of a list setting: an option or a separator.
/// </summary>
public abstract class SettingsListEntry
{
	[NotNull]
	public abstract ListEntryWcf ToWcf();
}
