using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// A file or folder picker. The path the user picks is its value; the plugin gets it as an
/// update, since the data contract holds only the picker's properties.
/// </summary>
public class FileSetting : ValueSetting<string>
{
	[NotNull]
	public FileItemProperties Properties { get; }

	public string Path
	{
		get => Value;
		set => Value = value;
	}

	public FileSetting([NotNull] ItemDescription argDescription, [NotNull] FileItemProperties argProperties)
		: base(argDescription, null, "Path")
	{
		Properties = argProperties;
	}

	public override ItemWcf ToWcf()
	{
		return new FileItemWcf(Description.ToWcf(), Properties.ToWcf());
	}
}
