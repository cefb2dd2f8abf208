// Stand-in for the maker's MjLibWinform library: DES for the saved password, SHA-256 hashing.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MjLibWinform
{
    public static class Crypto
    {
        public static string EncryptDES(string text, string key)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            using (var des = CreateDES(key))
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string DecryptDES(string text, string key)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            using (var des = CreateDES(key))
            {
                byte[] data = Convert.FromBase64String(text);
                byte[] plain = des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }

        public static string GetSHA256Hash(string text)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                return BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        // The key's first eight UTF-8 bytes serve as both DES key and IV.
        private static DES CreateDES(string key)
        {
            byte[] k = new byte[8];
            byte[] src = Encoding.UTF8.GetBytes(key);
            Array.Copy(src, k, Math.Min(8, src.Length));
            var des = DES.Create();
            des.Key = k;
            des.IV = k;
            return des;
        }
    }
}
