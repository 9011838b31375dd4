/*
 * Encrypts and decrypts passwords with AES under a key derived from a fixed text, so both sides of
 * the exchange derive the same key. Encrypt prefixes a fresh IV to the cipher text and encodes
 * both in Base64; Decrypt splits the IV off by block size and reverses the steps. Null or empty
 * input maps to an empty string in both directions.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace GARTARO.C1.Plugins.Common
{
    /// <summary>
    /// Encrypts passwords with AES for the way between the application and a plugin's host
    /// process; both sides hold the same key. The text is the IV followed by the cipher text, in
    /// Base64.
    /// </summary>
    public static class PasswordEncryptionHelper
    {
        /// <summary>
        /// SHA-256 gives a 32-byte key, so AES runs with a 256-bit key.
        /// </summary>
        private static readonly byte[] s_key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("GARTARO.C1.Plugins.PasswordEncryptionHelper"));

        public static string Encrypt(string argPassword)
        {
            // Null and empty both give "", which Decrypt maps back to "".
            if (string.IsNullOrEmpty(argPassword))
            {
                return "";
            }

            // Aes.Create makes a new random IV for each instance, so the same password encrypts to
            // different text each time.
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(s_key, aes.IV))
            {
                byte[] plain = Encoding.UTF8.GetBytes(argPassword);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                // Example: a 5-byte password pads to one 16-byte block, so 16 IV bytes plus 16
                // cipher bytes give 32 bytes, or 44 Base64 characters.
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        public static string Decrypt(string argEncrypted)
        {
            if (string.IsNullOrEmpty(argEncrypted))
            {
                return "";
            }

            // Text that is not Base64 throws FormatException here.
            byte[] data = Convert.FromBase64String(argEncrypted);
            using (Aes aes = Aes.Create())
            {
                // BlockSize is in bits: 128 bits give the 16-byte IV that Encrypt wrote first.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                using (ICryptoTransform decryptor = aes.CreateDecryptor(s_key, iv))
                {
                    // Decrypting with the wrong key or damaged data can throw a
                    // CryptographicException during padding removal.
                    byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
