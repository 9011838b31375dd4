/*
 * Whether processing settings are all shown or none are.
 */
namespace GARTARO.C1.Plugins
{
    public enum ProcessingSettingsVisibility
    {
        ShowAll,
        None,
    }
}
