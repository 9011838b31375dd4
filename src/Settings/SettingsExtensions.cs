using System.Linq;
using GARTARO.C1.Framework.Extensions;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// Converts settings received over WCF into the editable setting models.
/// </summary>
public static class SettingsExtensions
{
	public static PluginSettings ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.SettingsWcf argSettings)
	{
		// Null groups from the add-on are dropped rather than converted.
		return new PluginSettings(from g in argSettings.ElementsGroups
			where g != null
			select g.ToModel());
	}

	public static System.Collections.Generic.IEnumerable<SettingElementsGroup> ToModel([NotNull] this System.Collections.Generic.IEnumerable<GARTARO.C1.Plugins.Common.Wcf.Settings.ElementsGroupWcf> argGroups)
	{
		return from g in argGroups
			where g != null
			select g.ToModel();
	}

	public static SettingElementsGroup ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.ElementsGroupWcf argGroup)
	{
		// Elements are converted lazily; the group constructor enumerates them when it copies them
		// into a list.
		return new SettingElementsGroup(argGroup.Description.ToModel(), argGroup.Elements.Select((GARTARO.C1.Plugins.Common.Wcf.Settings.ElementWcf e) => e.ToModel()));
	}

	[NotNull]
	public static ItemDescription ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.ItemDescriptionWcf argDescription)
	{
		return new ItemDescription(argDescription.Id, argDescription.Title, argDescription.InfoText);
	}

	[NotNull]
	public static FileItemProperties ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.FileItemPropertiesWcf argProperties)
	{
		return new FileItemProperties(argProperties.IsFolderSelector, argProperties.AllowsMultipleSelections, argProperties.AllowedFileTypes.ToList(), argProperties.InitialDirectory, argProperties.Placeholder);
	}

	public static SettingElement ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.ElementWcf argElement)
	{
		// Only plain items and item groups are supported; any other element type throws.
		if (argElement is GARTARO.C1.Plugins.Common.Wcf.Settings.ItemWcf argItem)
		{
			return argItem.ToModel();
		}
		if (argElement is GARTARO.C1.Plugins.Common.Wcf.Settings.Groups.ItemsGroupWcf argGroup)
		{
			return argGroup.ToModel();
		}
		throw new System.NotSupportedException();
	}

	public static SettingItem ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.ItemWcf argItem)
	{
		// Each concrete item type is tried in turn; an unknown type throws with the item's text.
		if (argItem is GARTARO.C1.Plugins.Common.Wcf.Settings.BooleanItemWcf argItem2)
		{
			return argItem2.ToModel();
		}
		if (argItem is GARTARO.C1.Plugins.Common.Wcf.Settings.TextItemWcf argItem3)
		{
			return argItem3.ToModel();
		}
		if (argItem is GARTARO.C1.Plugins.Common.Wcf.Settings.ListItemWcf argItem4)
		{
			return argItem4.ToModel();
		}
		if (argItem is GARTARO.C1.Plugins.Common.Wcf.Settings.MultipleListItemWcf argItem5)
		{
			return argItem5.ToModel();
		}
		if (argItem is GARTARO.C1.Plugins.Common.Wcf.Settings.PasswordItemWcf argItem6)
		{
			return argItem6.ToModel();
		}
		if (argItem is GARTARO.C1.Plugins.Common.Wcf.Settings.ButtonItemWcf argItem7)
		{
			return argItem7.ToModel();
		}
		if (argItem is GARTARO.C1.Plugins.Common.Wcf.Settings.LabelItemWcf argItem8)
		{
			return argItem8.ToModel();
		}
		if (argItem is GARTARO.C1.Plugins.Common.Wcf.Settings.FileItemWcf argItem9)
		{
			return argItem9.ToModel();
		}
		throw new System.NotSupportedException(argItem.ToString());
	}

	public static SettingItemsGroup ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.Groups.ItemsGroupWcf argGroup)
	{
		return new SettingItemsGroup(argGroup.Description.ToModel(), argGroup.Items.Select((GARTARO.C1.Plugins.Common.Wcf.Settings.ItemWcf i) => i.ToModel()));
	}

	public static BooleanSetting ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.BooleanItemWcf argItem)
	{
		return new BooleanSetting(argItem.Description.ToModel(), argItem.Value);
	}

	public static TextFieldSetting ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.TextItemWcf argItem)
	{
		return new TextFieldSetting(argItem.Description.ToModel(), argItem.Value);
	}

	public static LabelSetting ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.LabelItemWcf argItem)
	{
		return new LabelSetting(argItem.Description.ToModel(), argItem.Value);
	}

	public static PasswordSetting ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.PasswordItemWcf argItem)
	{
		// The password arrives encrypted and is kept decrypted only inside a SecureString in the
		// model.
		System.Security.SecureString argDecrypted = GARTARO.C1.Plugins.Common.PasswordEncryptionHelper.Decrypt(argItem.PasswordValue).ToSecureString();
		return new PasswordSetting(argItem.Description.ToModel(), argDecrypted);
	}

	public static ButtonSetting ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.ButtonItemWcf argItem)
	{
		return new ButtonSetting(argItem.Description.ToModel());
	}

	public static FileSetting ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.FileItemWcf argItem)
	{
		return new FileSetting(argItem.Description.ToModel(), argItem.Properties.ToModel());
	}

	public static ListSingleSelectionSetting ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.ListItemWcf argItem)
	{
		ItemDescription argDescription = argItem.Description.ToModel();
		// Single-selection lists may hold separators as well as options.
		System.Collections.Generic.IEnumerable<SettingsListEntry> argOptions = from i in argItem.Items
			select i.ToModel();
		GARTARO.C1.Plugins.Common.Wcf.Settings.ListOptionWcf selectedItem = argItem.SelectedItem;
		// A missing selection stays null instead of defaulting to the first option.
		return new ListSingleSelectionSetting(argDescription, argOptions, (selectedItem != null) ? selectedItem.ToModel() : null);
	}

	public static ListMultiSelectionSetting ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.MultipleListItemWcf argItem)
	{
		ItemDescription argDescription = argItem.Description.ToModel();
		System.Collections.Generic.IEnumerable<SettingsListOption> argOptions = from i in argItem.Items
			select i.ToModel();
		System.Collections.Generic.IList<GARTARO.C1.Plugins.Common.Wcf.Settings.ListOptionWcf> selectedItems = argItem.SelectedItems;
		// A null selection list stays null instead of becoming empty.
		return new ListMultiSelectionSetting(argDescription, argOptions, (selectedItems != null) ? selectedItems.Select((GARTARO.C1.Plugins.Common.Wcf.Settings.ListOptionWcf i) => i.ToModel()) : null, argItem.HasSerachField);
	}

	public static SettingsListOption ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.ListOptionWcf argOption)
	{
		string id = argOption.Id;
		byte[] image = argOption.Image;
		// An option without image bytes gets no image.
		return new SettingsListOption(id, (image != null) ? image.ToBitmapImage() : null, argOption.Title);
	}

	public static SettingsListSeparator ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.SeparatorWcf argSeparator)
	{
		return new SettingsListSeparator();
	}

	public static SettingsListEntry ToModel([NotNull] this GARTARO.C1.Plugins.Common.Wcf.Settings.ListEntryWcf argEntry)
	{
		if (argEntry is GARTARO.C1.Plugins.Common.Wcf.Settings.ListOptionWcf argOption)
		{
			return argOption.ToModel();
		}
		if (argEntry is GARTARO.C1.Plugins.Common.Wcf.Settings.SeparatorWcf argSeparator)
		{
			return argSeparator.ToModel();
		}
		throw new System.NotSupportedException(argEntry.ToString());
	}

	/// <summary>
	/// Relies on a conversion from PluginSettingsEvent to the WCF event type.
	/// </summary>
	public static GARTARO.C1.Plugins.Common.Wcf.Settings.SettingsEventWcf ToWcf(this PluginSettingsEvent argEvent)
	{
		return argEvent;
	}
}
