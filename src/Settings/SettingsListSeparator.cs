/*
 * A list entry without data that ToWcf sends as a SeparatorWcf.
 */
using GARTARO.C1.Plugins.Common.Wcf.Settings;

namespace GARTARO.C1.Plugins.Settings;

public class SettingsListSeparator : SettingsListEntry
{
	public override ListEntryWcf ToWcf()
	{
		return new SeparatorWcf();
	}
}
