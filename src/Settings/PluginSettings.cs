using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Settings;

/// <summary>
/// A plugin's settings, as groups of elements.
/// </summary>
public class PluginSettings
{
	[NotNull]
	public List<SettingElementsGroup> Groups { get; }

	/// <summary>
	/// A null sequence gives no groups.
	/// </summary>
	public PluginSettings([CanBeNull] IEnumerable<SettingElementsGroup> argGroups)
	{
		Groups = argGroups?.ToList() ?? new List<SettingElementsGroup>();
	}

	/// <summary>
	/// Writes setting values as the text at the end of a coplugin:// address: escaped JSON.
	/// </summary>
	[NotNull]
	public static string SerializeValues([NotNull] IDictionary<string, object> argValues)
	{
		return Uri.EscapeDataString(JsonSerializer.Serialize(argValues));
	}

	/// <summary>
	/// Reads the values back with their types: a bool, a string or a list of strings.
	/// </summary>
	/// <returns>The values, or null when the text is not such values.</returns>
	[CanBeNull]
	public static IDictionary<string, object> DeserializeValues([NotNull] string argText)
	{
		try
		{
			using JsonDocument document = JsonDocument.Parse(Uri.UnescapeDataString(argText));
			return document.RootElement.EnumerateObject().ToDictionary(p => p.Name, p => ToValue(p.Value));
		}
		catch (Exception ex) when (ex is JsonException || ex is InvalidOperationException)
		{
			return null;
		}
	}

	private static object ToValue(JsonElement argElement)
	{
		switch (argElement.ValueKind)
		{
			case JsonValueKind.True:
			case JsonValueKind.False:
				return argElement.GetBoolean();
			case JsonValueKind.Array:
				return argElement.EnumerateArray().Select(e => e.GetString()).ToList();
			default:
				return argElement.GetString();
		}
	}
}
