/*
 * Builds random strings and salts, and encrypts or decrypts text with AES through PCLCrypto.
 * NextSecureIndex maps four random bytes to an index, which GetRandomString and RandomString use
 * to pick characters. EncryptAes and DecryptAes derive the same key from a password held in the
 * method and a caller's salt string, so text decrypts only with the salt used to encrypt it.
 * DecryptAesNew takes its password from the sessionKey argument instead.
 */
using PrineRo.ViewModel;
using PCLCrypto;
using Plugin.SecureStorage;
using System;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace PrineRo.Helpers
{
    public class FinCryptography
    {
        /// <summary>
        /// Reduces a random unsigned 32-bit value modulo maxValue, giving 0 to maxValue-1; a
        /// maxValue of zero throws DivideByZeroException.
        /// </summary>
        private static int NextSecureIndex(int maxValue)
        {
            var randomBytes = WinRTCrypto.CryptographicBuffer.GenerateRandom(4);
            return (int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)maxValue);
        }

        public static string GetRandomString()
        {
            string result;
            const string alphaList = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890";
            int size = 24;

            try
            {
                // Repeats the 62-character alphabet 24 times and picks one random character from
                // each copy, so the result is always 24 characters long.
                result = new string(
                    Enumerable.Repeat(alphaList, Convert.ToInt32(size))
                              .Select(s => s[NextSecureIndex(s.Length)])
                              .ToArray());
            }
            catch (Exception e) { throw e; }

            return result;
        }
        public static string RandomString(int size)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < size; i++)
            {
                // Adds 65 to an index of 0 to 25, which lands on ASCII capitals: 0 gives 'A' and
                // 25 gives 'Z'. A size of zero returns an empty string.
                char ch = Convert.ToChar(NextSecureIndex(26) + 65);
                builder.Append(ch);
            }

            return builder.ToString();
        }

        public static string GetFormatedContent(string[] requestContentArray)
        {
            string requestContent = "";
            for (var i = 0; i < requestContentArray.Length; i++)
            {
                // Only exact empty strings are skipped and every other entry gets a leading space,
                // so {"a","","b"} builds " a b" and the final Substring(1) trims it to "a b".
                if (requestContentArray[i] != "")
                {
                    requestContent = requestContent + " " + requestContentArray[i];
                }
            }

            return requestContent.Length > 0 ? requestContent.Substring(1) : requestContent;
        }
        public static string CreateSalt(int lengthInBytes)
        {
            var seed = WinRTCrypto.CryptographicBuffer.GenerateRandom(lengthInBytes);

            // Base64 output is longer than the byte count, so 16 random bytes become 24
            // characters.
            return Convert.ToBase64String(seed, 0, seed.Length);
        }

        public static byte[] CreateDerivedKey(string password, byte[] salt, int keyLengthInBytes = 32, int iterations = 1000)
        {
            // Stretches password and salt into keyLengthInBytes bytes over the given iterations;
            // the 32-byte default yields a 256-bit AES key.
            return NetFxCrypto.DeriveBytes.GetBytes(
                password,
                salt,
                iterations,
                keyLengthInBytes);
        }

        public static string EncryptAes(string data, string salt)
        {
            var password = @"<AES_PASSWORD_PLACEHOLDER>";
            byte[] encryptedBytes = null;
            string encryptedData;

            try
            {
                // The salt string's UTF-8 bytes feed the derivation, even when it is a Base64 salt
                // from CreateSalt, so decryption must receive the identical string.
                var saltInBytes = Encoding.UTF8.GetBytes(salt);

                var derivedKeyBytes = CreateDerivedKey(password, saltInBytes);

                byte[] secretMessageInBytes = Encoding.UTF8.GetBytes(data);

                // Uses AES in CBC mode with PKCS7 padding, and the ciphertext is returned as
                // Base64 text.
                var aesAlgorithm = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);

                ICryptographicKey symetricKey = aesAlgorithm.CreateSymmetricKey(derivedKeyBytes);

                encryptedBytes = WinRTCrypto.CryptographicEngine.Encrypt(symetricKey, secretMessageInBytes);

                encryptedData = Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
            }
            catch (Exception e) { throw e; }

            return encryptedData;
        }

        public static string DecryptAes(string data, string salt)
        {
            var password = @"<AES_PASSWORD_PLACEHOLDER>";
            byte[] decryptedMessage = null;

            try
            {
                var saltInBytes = Encoding.UTF8.GetBytes(salt);

                var derivedKeyBytes = CreateDerivedKey(password, saltInBytes);

                // Expects Base64 text from EncryptAes; invalid Base64 throws FormatException,
                // which the catch rethrows to the caller.
                var encryptedMessageInBytes = Convert.FromBase64String(data);

                var aesAlgorithm = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
                ICryptographicKey symetricKey = aesAlgorithm.CreateSymmetricKey(derivedKeyBytes);

                decryptedMessage = WinRTCrypto.CryptographicEngine.Decrypt(symetricKey, encryptedMessageInBytes);
            }
            catch (Exception e) { throw e; }

            return Encoding.UTF8.GetString(decryptedMessage, 0, decryptedMessage.Length);
        }

        public static string DecryptAesNew(string data, string salt, string sessionKey)
        {
            var password = sessionKey;
            byte[] decryptedMessage = null;

            try
            {
                var saltInBytes = Encoding.UTF8.GetBytes(salt);

                var derivedKeyBytes = CreateDerivedKey(password, saltInBytes);

                var encryptedMessageInBytes = Convert.FromBase64String(data);

                var aesAlgorithm = WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithm.AesCbcPkcs7);
                ICryptographicKey symetricKey = aesAlgorithm.CreateSymmetricKey(derivedKeyBytes);

                decryptedMessage = WinRTCrypto.CryptographicEngine.Decrypt(symetricKey, encryptedMessageInBytes);
            }
            catch (Exception e) { throw e; }

            return Encoding.UTF8.GetString(decryptedMessage, 0, decryptedMessage.Length);
        }

    }
}
