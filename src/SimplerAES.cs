/*
 * Turns a string into the Base64 of its AES-encrypted UTF-8 bytes and back again, using a fixed
 * key and initial vector shared by every instance. Both directions pass the byte array through one
 * CryptoStream helper.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BraraRo
{
    /// <summary>
    /// AES (Rijndael, 256-bit key, CBC) under the program's fixed key; the text travels as Base64.
    /// The PDA server holds the same key.
    /// </summary>
    public class SimplerAES
    {
        private static readonly byte[] key = { 50, 162, 112, 39, 44, 69, 107, 50, 69, 235, 49, 158, 62, 121, 175, 157, 225, 94, 184, 162, 244, 114, 213, 101, 65, 107, 28, 173, 237, 182, 79, 193 };
        private static readonly byte[] vector = { 146, 64, 191, 111, 23, 3, 113, 119, 231, 121, 221, 112, 79, 32, 114, 156 };

        private RijndaelManaged rm = new RijndaelManaged();

        public string Encrypt(string text)
        {
            return Convert.ToBase64String(transform(rm.CreateEncryptor(key, vector), Encoding.UTF8.GetBytes(text)));
        }

        public string Decrypt(string text)
        {
            return Encoding.UTF8.GetString(transform(rm.CreateDecryptor(key, vector), Convert.FromBase64String(text)));
        }

        private byte[] transform(ICryptoTransform transform, byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            // Leaving the using block flushes the last padded block into ms, and ToArray still
            // works after the stream is closed; for example, 5 bytes of text become one 16-byte
            // block, which is 24 Base64 characters.
            using (CryptoStream cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
            {
                cs.Write(data, 0, data.Length);
            }
            return ms.ToArray();
        }
    }
}
