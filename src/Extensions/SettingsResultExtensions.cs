/*
 * Maps the answers of the settings calls to UpdateSettingsResult. A call that did not succeed
 * becomes an Error result carrying the call's error text. Otherwise the plugin's answer type is
 * translated, and the update call also keeps the plugin's message.
 */
using GARTARO.C1.Plugins.Agent;
using GARTARO.C1.Plugins.Common.Wcf;
using GARTARO.C1.Plugins.Common.Wcf.Settings;
using GARTARO.C1.Plugins.Settings;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins.Extensions;

public static class SettingsResultExtensions
{
	/// <summary>
	/// A failed call gives the Error type with the call's error text.
	/// </summary>
	[NotNull]
	public static UpdateSettingsResult ToUpdateResult([NotNull] this WcfResult<SettingsUpdateReturnTypeWcf> argResult)
	{
		// A success with a null answer also yields Error, as does a cancelled call; both carry a
		// null error text, since neither result sets ErrorMessage.
		if (!argResult.IsSuccess || argResult.PluginResult == null)
		{
			return new UpdateSettingsResult(SettingsReturnType.Error, argResult.ErrorMessage);
		}
		return new UpdateSettingsResult(argResult.PluginResult.Type.ToModel(), argResult.PluginResult.Message);
	}

	[NotNull]
	public static UpdateSettingsResult ToUpdateResult([NotNull] this WcfResult<SettingsReturnTypeWcf> argResult)
	{
		// An enum answer cannot be null, so only IsSuccess is checked.
		if (!argResult.IsSuccess)
		{
			return new UpdateSettingsResult(SettingsReturnType.Error, argResult.ErrorMessage);
		}
		return new UpdateSettingsResult(argResult.PluginResult.ToModel());
	}

	private static SettingsReturnType ToModel(this SettingsReturnTypeWcf argType)
	{
		switch (argType)
		{
			case SettingsReturnTypeWcf.Accepted:
				return SettingsReturnType.Accepted;
			case SettingsReturnTypeWcf.ReloadSettings:
				return SettingsReturnType.ReloadSettings;
			// Rejected and any value not listed above become Rejected.
			default:
				return SettingsReturnType.Rejected;
		}
	}
}
