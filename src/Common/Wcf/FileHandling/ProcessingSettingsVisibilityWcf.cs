/*
 * Answer of GetProcessingSettingsVisibilityForAction: show all of an action's processing settings,
 * or none.
 */
namespace GARTARO.C1.Plugins.Common.Wcf.FileHandling
{
    public enum ProcessingSettingsVisibilityWcf
    {
        ShowAll,
        None,
    }
}
