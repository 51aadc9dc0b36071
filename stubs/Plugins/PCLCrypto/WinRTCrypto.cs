// Stand-in for PCLCrypto (WinRTCrypto / NetFxCrypto as called): AES-CBC-PKCS7, random bytes and PBKDF2 handed on to System.Security.Cryptography.
using System;
using System.Security.Cryptography;

namespace PCLCrypto
{
    public enum SymmetricAlgorithm { AesCbcPkcs7 }

    public interface ICryptographicKey : IDisposable { int KeySize { get; } }
    public interface ICryptographicBuffer { byte[] GenerateRandom(int length); }
    public interface ISymmetricKeyAlgorithmProvider { int BlockLength { get; } ICryptographicKey CreateSymmetricKey(byte[] keyMaterial); }
    public interface ISymmetricKeyAlgorithmProviderFactory { ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm); }
    public interface ICryptographicEngine
    {
        byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv = null);
        byte[] Decrypt(ICryptographicKey key, byte[] data, byte[] iv = null);
    }
    public interface IDeriveBytes { byte[] GetBytes(string keyMaterial, byte[] salt, int iterations, int countBytes); }

    public static class WinRTCrypto
    {
        public static ICryptographicBuffer CryptographicBuffer { get; } = new Impl();
        public static ISymmetricKeyAlgorithmProviderFactory SymmetricKeyAlgorithmProvider { get; } = new Impl();
        public static ICryptographicEngine CryptographicEngine { get; } = new Impl();

        sealed class AesKey : ICryptographicKey
        {
            public AesKey(byte[] key) { Key = (byte[])key.Clone(); }
            public byte[] Key { get; }
            public int KeySize => Key.Length * 8;
            public void Dispose() { }
        }

        sealed class Impl : ICryptographicBuffer, ISymmetricKeyAlgorithmProviderFactory, ISymmetricKeyAlgorithmProvider, ICryptographicEngine
        {
            public byte[] GenerateRandom(int length)
            {
                var b = new byte[length];
                using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(b);
                return b;
            }

            public ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm) => this;
            public int BlockLength => 16;
            public ICryptographicKey CreateSymmetricKey(byte[] keyMaterial) => new AesKey(keyMaterial);

            static byte[] Run(ICryptographicKey key, byte[] data, byte[] iv, bool encrypt)
            {
                using (var aes = Aes.Create())
                {
                    aes.Mode = CipherMode.CBC; aes.Padding = PaddingMode.PKCS7;
                    aes.Key = ((AesKey)key).Key; aes.IV = iv ?? new byte[16];
                    using (var t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor()) return t.TransformFinalBlock(data, 0, data.Length);
                }
            }
            public byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv = null) => Run(key, data, iv, true);
            public byte[] Decrypt(ICryptographicKey key, byte[] data, byte[] iv = null) => Run(key, data, iv, false);
        }
    }

    public static class NetFxCrypto
    {
        public static IDeriveBytes DeriveBytes { get; } = new Pbkdf2();

        sealed class Pbkdf2 : IDeriveBytes
        {
            public byte[] GetBytes(string keyMaterial, byte[] salt, int iterations, int countBytes)
            {
                using (var d = new Rfc2898DeriveBytes(keyMaterial, salt, iterations)) return d.GetBytes(countBytes);
            }
        }
    }
}
