/*
 * Maps the WCF settings-visibility value to the model enum: only None stays hidden, and every
 * other value shows all settings.
 */
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    public static class ProcessingSettingsVisibilityExtensions
    {
        [NotNull]
        public static ProcessingSettingsVisibility ToModel([NotNull] this ProcessingSettingsVisibilityWcf argVisibility)
        {
            switch (argVisibility)
            {
                case ProcessingSettingsVisibilityWcf.None:
                    return ProcessingSettingsVisibility.None;
                // This also covers values outside the defined members, such as a cast integer.
                default:
                    return ProcessingSettingsVisibility.ShowAll;
            }
        }
    }
}
