/*
 * Encrypt and Decrypt come in string and byte-array overloads that take a key. Also provides hex
 * conversion in both directions and an MD5 hash string.
 */
using System;

namespace PrineRo.Interface
{
    public interface IUpiCrypto
    {
        string Encrypt(string plainText, string key);
        string Decrypt(string encryptedText, string key);
        Byte[] Encrypt(Byte[] bytesToBeEncrypted, byte[] passwordBytes);
        Byte[] Decrypt(Byte[] bytesToBeDecrypted, byte[] passwordBytes);
        String ToHexString(String hexdata);
        String FromHexString(String hexString);
        string CalculateMd5Hash(string data);
    }
}
