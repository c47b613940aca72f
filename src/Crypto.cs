using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DB
{
    /// <summary>
    /// AES with the key and IV derived from the shared secret, so the same text and secret always
    /// give the same cipher text (the registration check compares cipher texts).
    /// </summary>
    public static class Crypto
    {
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("DB.Crypto.Salt");

        private static Aes Create(string sharedSecret)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(sharedSecret, salt, 1000))
            {
                aes.Key = key.GetBytes(32);
                aes.IV = key.GetBytes(16);
            }
            return aes;
        }

        public static string EncryptStringAES(string plainText, string sharedSecret)
        {
            using (Aes aes = Create(sharedSecret))
            using (ICryptoTransform t = aes.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string DecryptStringAES(string cipherText, string sharedSecret)
        {
            using (Aes aes = Create(sharedSecret))
            using (ICryptoTransform t = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
