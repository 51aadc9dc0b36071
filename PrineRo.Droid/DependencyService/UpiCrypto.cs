using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using PrineRo.Interface;

namespace PrineRo.Droid.DependencyService
{
    // AES-256-CBC with a PBKDF2 key from the password (SHA-256 of the key string); MD5 for the request token.
    public class UpiCrypto : IUpiCrypto
    {
        static readonly byte[] SaltBytes = { 1, 2, 3, 4, 5, 6, 7, 8 };

        public string Encrypt(string plainText, string key)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(plainText), SHA256.HashData(Encoding.UTF8.GetBytes(key))));
        }

        public string Decrypt(string encryptedText, string key)
        {
            return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(encryptedText), SHA256.HashData(Encoding.UTF8.GetBytes(key))));
        }

        public byte[] Encrypt(byte[] bytesToBeEncrypted, byte[] passwordBytes)
        {
            using (var aes = CreateAes(passwordBytes))
                return aes.EncryptCbc(bytesToBeEncrypted, aes.IV);
        }

        public byte[] Decrypt(byte[] bytesToBeDecrypted, byte[] passwordBytes)
        {
            using (var aes = CreateAes(passwordBytes))
                return aes.DecryptCbc(bytesToBeDecrypted, aes.IV);
        }

        static Aes CreateAes(byte[] passwordBytes)
        {
            var keyAndIv = Rfc2898DeriveBytes.Pbkdf2(passwordBytes, SaltBytes, 1000, HashAlgorithmName.SHA1, 48);
            var aes = Aes.Create();
            aes.Key = keyAndIv.AsSpan(0, 32).ToArray();
            aes.IV = keyAndIv.AsSpan(32, 16).ToArray();
            return aes;
        }

        public string ToHexString(string hexdata)
        {
            return Convert.ToHexString(Encoding.UTF8.GetBytes(hexdata)).ToLowerInvariant();
        }

        public string FromHexString(string hexString)
        {
            return Encoding.UTF8.GetString(Convert.FromHexString(hexString));
        }

        public string CalculateMd5Hash(string data)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(data))).ToLowerInvariant();
        }
    }
}
