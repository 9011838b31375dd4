/*
 * Converts the WCF settings tree into the settings model, from the top down. Settings become
 * element groups, each group's elements become either items or items groups, and items become
 * their concrete setting classes. Each level dispatches on the runtime WCF type with a chain of
 * type tests and throws NotSupportedException for a type it does not handle. Descriptions, file
 * properties and list entries are converted the same way, and one method maps a settings event
 * back to its WCF form.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security;
using GARTARO.C1.Framework.Extensions;
using GARTARO.C1.Plugins.Common;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.C1.Plugins.Common.Wcf.Settings.Groups;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

public static class SettingsExtensions
{
	public static PluginSettings ToModel([NotNull] this SettingsWcf argSettings)
	{
		// Null groups are filtered out here, but null elements and items further down are not.
		return new PluginSettings(from g in argSettings.ElementsGroups
			where g != null
			select g.ToModel());
	}

	/// <summary>
	/// The query is lazy: each enumeration converts the groups again and yields new model objects.
	/// </summary>
	public static IEnumerable<SettingElementsGroup> ToModel([NotNull] this IEnumerable<ElementsGroupWcf> argGroups)
	{
		return from g in argGroups
			where g != null
			select g.ToModel();
	}

	public static SettingElementsGroup ToModel([NotNull] this ElementsGroupWcf argGroup)
	{
		// The element selection runs inside the group's constructor, which copies it to a list.
		// Conversion errors for elements therefore surface while the group is being built.
		return new SettingElementsGroup(argGroup.Description.ToModel(), argGroup.Elements.Select(e => e.ToModel()));
	}

	[NotNull]
	public static ItemDescription ToModel([NotNull] this ItemDescriptionWcf argDescription)
	{
		return new ItemDescription(argDescription.Id, argDescription.Title, argDescription.InfoText);
	}

	[NotNull]
	public static FileItemProperties ToModel([NotNull] this FileItemPropertiesWcf argProperties)
	{
		// The allowed file types are copied into a new list.
		return new FileItemProperties(argProperties.IsFolderSelector, argProperties.AllowsMultipleSelections, argProperties.AllowedFileTypes.ToList(), argProperties.InitialDirectory, argProperties.Placeholder);
	}

	public static SettingElement ToModel([NotNull] this ElementWcf argElement)
	{
		// Items are tested before items groups. An element of neither kind, including null, throws
		// NotSupportedException.
		if (argElement is ItemWcf item)
		{
			return item.ToModel();
		}
		if (argElement is ItemsGroupWcf group)
		{
			return group.ToModel();
		}
		throw new NotSupportedException();
	}

	/// <summary>
	/// The tests run in this order and the first match wins, which matters if one WCF item type
	/// derives from another. The exception message carries the item's ToString.
	/// </summary>
	public static SettingItem ToModel([NotNull] this ItemWcf argItem)
	{
		if (argItem is BooleanItemWcf booleanItem)
		{
			return booleanItem.ToModel();
		}
		if (argItem is TextItemWcf textItem)
		{
			return textItem.ToModel();
		}
		if (argItem is ListItemWcf listItem)
		{
			return listItem.ToModel();
		}
		if (argItem is MultipleListItemWcf multipleListItem)
		{
			return multipleListItem.ToModel();
		}
		if (argItem is PasswordItemWcf passwordItem)
		{
			return passwordItem.ToModel();
		}
		if (argItem is ButtonItemWcf buttonItem)
		{
			return buttonItem.ToModel();
		}
		if (argItem is LabelItemWcf labelItem)
		{
			return labelItem.ToModel();
		}
		if (argItem is FileItemWcf fileItem)
		{
			return fileItem.ToModel();
		}
		throw new NotSupportedException(argItem.ToString());
	}

	public static SettingItemsGroup ToModel([NotNull] this ItemsGroupWcf argGroup)
	{
		return new SettingItemsGroup(argGroup.Description.ToModel(), argGroup.Items.Select(i => i.ToModel()));
	}

	public static BooleanSetting ToModel([NotNull] this BooleanItemWcf argItem)
	{
		return new BooleanSetting(argItem.Description.ToModel(), argItem.Value);
	}

	public static TextFieldSetting ToModel([NotNull] this TextItemWcf argItem)
	{
		return new TextFieldSetting(argItem.Description.ToModel(), argItem.Value);
	}

	public static LabelSetting ToModel([NotNull] this LabelItemWcf argItem)
	{
		return new LabelSetting(argItem.Description.ToModel(), argItem.Value);
	}

	public static PasswordSetting ToModel([NotNull] this PasswordItemWcf argItem)
	{
		// The stored password value is decrypted here and wrapped in a SecureString before the
		// model is built.
		SecureString decryptedPassword = PasswordEncryptionHelper.Decrypt(argItem.PasswordValue).ToSecureString();
		return new PasswordSetting(argItem.Description.ToModel(), decryptedPassword);
	}

	public static ButtonSetting ToModel([NotNull] this ButtonItemWcf argItem)
	{
		return new ButtonSetting(argItem.Description.ToModel());
	}

	public static FileSetting ToModel([NotNull] this FileItemWcf argItem)
	{
		return new FileSetting(argItem.Description.ToModel(), argItem.Properties.ToModel());
	}

	public static ListSingleSelectionSetting ToModel([NotNull] this ListItemWcf argItem)
	{
		ItemDescription description = argItem.Description.ToModel();
		IEnumerable<SettingsListEntry> options = from i in argItem.Items
			select i.ToModel();
		// A null selected item gives a null selection. The options are handed to the constructor
		// as a lazy query.
		return new ListSingleSelectionSetting(description, options, argItem.SelectedItem?.ToModel());
	}

	public static ListMultiSelectionSetting ToModel([NotNull] this MultipleListItemWcf argItem)
	{
		ItemDescription description = argItem.Description.ToModel();
		IEnumerable<SettingsListOption> options = from i in argItem.Items
			select i.ToModel();
		// A null SelectedItems stays null rather than becoming an empty sequence.
		return new ListMultiSelectionSetting(description, options, argItem.SelectedItems?.Select(i => i.ToModel()), argItem.HasSerachField);
	}

	public static SettingsListOption ToModel([NotNull] this ListOptionWcf argOption)
	{
		// An option without an image gets a null bitmap.
		return new SettingsListOption(argOption.Id, argOption.Image?.ToBitmapImage(), argOption.Title);
	}

	public static SettingsListSeparator ToModel([NotNull] this SeparatorWcf argSeparator)
	{
		return new SettingsListSeparator();
	}

	public static SettingsListEntry ToModel([NotNull] this ListEntryWcf argEntry)
	{
		// Options and separators are the only supported list entries; anything else throws
		// NotSupportedException with the entry's ToString.
		if (argEntry is ListOptionWcf option)
		{
			return option.ToModel();
		}
		if (argEntry is SeparatorWcf separator)
		{
			return separator.ToModel();
		}
		throw new NotSupportedException(argEntry.ToString());
	}

	public static SettingsEventWcf ToWcf(this PluginSettingsEvent argEvent)
	{
		// The event is returned as it is and converted implicitly to the WCF type, with no
		// per-value mapping here.
		return argEvent;
	}
}
