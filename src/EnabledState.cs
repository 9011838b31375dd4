/*
 * Whether a plugin is disabled, enabled or processing.
 */
namespace GARTARO.C1.Plugins
{
    public enum EnabledState
    {
        Disabled,
        Processing,
        Enabled,
    }
}
