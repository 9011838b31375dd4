/*
 * Holds the options of a file or folder picker: folder mode, multiple selection, allowed file
 * types, start folder and placeholder. ToWcf copies them unchanged into a FileItemPropertiesWcf.
 */
using System.Collections.Generic;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

public class FileItemProperties
{
	public bool IsFolderSelector { get; }

	public bool AllowsMultipleSelections { get; }

	[NotNull]
	public List<string> AllowedFileTypes { get; }

	public string InitialDirectory { get; }

	public string Placeholder { get; }

	public FileItemProperties(bool argIsFolderSelector, bool argAllowsMultipleSelections, [NotNull] List<string> argAllowedFileTypes, string argInitialDirectory, string argPlaceholder)
	{
		IsFolderSelector = argIsFolderSelector;
		AllowsMultipleSelections = argAllowsMultipleSelections;
		// The caller's list is stored as it is, not copied, so later changes to it show here.
		AllowedFileTypes = argAllowedFileTypes;
		InitialDirectory = argInitialDirectory;
		Placeholder = argPlaceholder;
	}

	[NotNull]
	public FileItemPropertiesWcf ToWcf()
	{
		return new FileItemPropertiesWcf(IsFolderSelector, AllowsMultipleSelections, AllowedFileTypes, InitialDirectory, Placeholder);
	}
}
