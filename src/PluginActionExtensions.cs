/*
 * Maps plugin actions to and from their WCF form. The icon is carried as bytes on the WCF side and
 * as a bitmap in the model, and a missing icon stays null in both directions.
 */
using GARTARO.C1.Framework.Extensions;
using GARTARO.C1.Plugins.Common.Wcf.FileHandling;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.Plugins
{
    public static class PluginActionExtensions
    {
        [NotNull]
        public static PluginAction ToModel([NotNull] this PluginActionWcf argActionWcf, Common.PluginId argPluginId, PluginCapability argCapability)
        {
            var image = argActionWcf.Image?.ToBitmapImage();
            // The plugin id and capability come from the caller, not from argActionWcf.
            return new PluginAction(argPluginId, argActionWcf.DisplayName, image, argActionWcf.Identifier, argCapability);
        }

        [NotNull]
        public static PluginActionWcf ToWcf([NotNull] this PluginAction argAction)
        {
            var image = argAction.Image?.ImageToByte();

            return new PluginActionWcf(argAction.DisplayName, argAction.Id, image);
        }
    }
}
