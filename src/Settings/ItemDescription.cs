/*
 * Holds the id, title and info text of a setting and converts them to the WCF description.
 */
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

public class ItemDescription
{
	[NotNull]
	public string Id { get; private set; }

	[NotNull]
	public string Title { get; private set; }

	[NotNull]
	public string InfoText { get; private set; }

	public ItemDescription([NotNull] string argId, [CanBeNull] string argTitle, [CanBeNull] string argInfoText)
	{
		Id = argId;
		// A null title or info text becomes an empty string, so both properties are never null.
		// The id is stored without any check.
		Title = argTitle ?? "";
		InfoText = argInfoText ?? "";
	}

	[NotNull]
	public ItemDescriptionWcf ToWcf()
	{
		return new ItemDescriptionWcf(Id, Title, InfoText);
	}
}
