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
            var pluginId = argPluginId;
            var displayName = argActionWcf.DisplayName;
            // The image is optional and stays null when the WCF action carries none.
            var img = argActionWcf.Image?.ToBitmapImage();
            var id = argActionWcf.Identifier;
            // The plugin id and capability come from the caller because the WCF action does not
            // carry them.
            var capability = argCapability;

            var result = new PluginAction(pluginId, displayName, img, id, capability);
            return result;
        }

        [NotNull]
        public static PluginActionWcf ToWcf([NotNull] this PluginAction argAction)
        {
            string displayName = argAction.DisplayName;
            var actionIdentifier= argAction.Id;
            // A null image is sent as null rather than an empty byte array.
            var image = argAction.Image?.ImageToByte();

            var result = new PluginActionWcf(displayName, actionIdentifier, image);
            return result;
        }
    }
}
