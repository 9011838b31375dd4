/*
 * A settings item whose PasswordValue holds the password in the encrypted form the constructor
 * receives; nothing here encrypts or decrypts it.
 */
using System.Runtime.Serialization;

namespace GARTARO.C1.Plugins.Common.Wcf.Settings
{
    /// <summary>
    /// The password is encrypted with PasswordEncryptionHelper.
    /// </summary>
    [DataContract]
    public class PasswordItemWcf : ItemWcf
    {
        [DataMember]
        public string PasswordValue { get; private set; }

        public PasswordItemWcf(ItemDescriptionWcf argDescription, string argEncryptedPassword) : base(argDescription)
        {
            PasswordValue = argEncryptedPassword;
        }
    }
}
