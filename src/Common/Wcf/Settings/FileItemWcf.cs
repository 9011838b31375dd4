/*
 * A settings item for picking files or folders; the attached FileItemPropertiesWcf decides how its
 * picker behaves.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    [DataContract]
    public class FileItemWcf : ItemWcf
    {
        [DataMember]
        public FileItemPropertiesWcf Properties { get; private set; }

        public FileItemWcf(ItemDescriptionWcf argDescription, FileItemPropertiesWcf argProperties) : base(argDescription)
        {
            Properties = argProperties;
        }
    }
}
