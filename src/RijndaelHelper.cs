/*
 * Symmetric string encryption with Rijndael, where Encrypt turns text into Base64 ciphertext and
 * Decrypt reverses it. Both methods use the same static key and IV arrays, so a value decrypts
 * only if it was encrypted with these same arrays. The text is encoded by the stream writer and
 * reader, and the library defaults supply the cipher mode and padding.
 */
using System.IO;
using System.Security.Cryptography;

namespace MsFirmwareUpdater
{
    public static class RijndaelHelper
    {
        /// <summary>
        /// A 32-byte key selects a 256-bit key; the 16-byte IV matches the default 128-bit block
        /// size.
        /// </summary>
        private static readonly byte[] key = new byte[32];
        private static readonly byte[] vector = new byte[16];

        public static string Encrypt(string data)
        {
            string res;
            byte[] encrypted;
            using(RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Key = key;
                rijAlg.IV = vector;

                // Create an encryptor to perform the stream transform.
                ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for encryption.
                using(MemoryStream msEncrypt = new MemoryStream())
                {
                    // Disposing the StreamWriter also closes this CryptoStream, which writes the
                    // final padded block before the buffer is read; for example, "hello" becomes 5
                    // bytes, is padded to 16, and returns 24 Base64 characters.
                    using(CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using(StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(data);
                        }
                        // MemoryStream.ToArray still returns the bytes after the stream has been
                        // closed by the disposals above.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            res = System.Convert.ToBase64String(encrypted);
            return res;
        }

        /// <summary>
        /// Malformed Base64 or ciphertext produced with a different key throws, and the exception
        /// passes to the caller.
        /// </summary>
        public static string Decrypt(string data)
        {
            string res = null;
            using(RijndaelManaged rijAlg = new RijndaelManaged())
            {
                rijAlg.Key = key;
                rijAlg.IV = vector;

                // Create a decrytor to perform the stream transform.
                ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

                // Create the streams used for decryption.
                using(MemoryStream msDecrypt = new MemoryStream(System.Convert.FromBase64String(data)))
                {
                    using(CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using(StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            res = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }
            return res;
        }
    }
}
