/*
 * A selectable list option with an id, an optional image and a title. ToWcf turns it into a
 * ListOptionWcf, converting the image with ImageToByte, or passing null when there is none.
 */
using System.Windows.Media.Imaging;
using GARTARO.C1.Framework.Extensions;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

public class SettingsListOption : SettingsListEntry
{
	[NotNull]
	public string Id { get; }

	[CanBeNull]
	public BitmapImage Image { get; }

	public string Title { get; }

	public SettingsListOption([NotNull] string argId, [CanBeNull] BitmapImage argImage, string argTitle)
	{
		Id = argId;
		Image = argImage;
		Title = argTitle;
	}

	public override ListOptionWcf ToWcf()
	{
		return new ListOptionWcf(Id, Image?.ImageToByte(), Title);
	}
}
