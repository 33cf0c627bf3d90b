/*
 * Utility classes: the MD5 of a file's content, a recursive file listing that excludes one name,
 * AES-CBC text encryption and decryption with a key built into the code, and an e-mail format
 * check by regular expression. Their only state is the key and the compiled regex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Rycommon
{
    public static class RyMd5
    {
        /// <summary>
        /// 文件内容的 md5（32 位小写十六进制）
        /// </summary>
        public static string GetFileMd5(string filePath)
        {
            using (FileStream stream = File.OpenRead(filePath))
            {
                // The whole stream is hashed, and the 16-byte digest becomes 32 lowercase hex
                // characters.
                return Convert.ToHexString(MD5.HashData(stream)).ToLowerInvariant();
            }
        }
    }

    public static class RyFile
    {
        /// <summary>
        /// 目录及其子目录下的所有文件路径，跳过文件名（不含扩展名）为 exceptFileName 的文件
        /// </summary>
        public static List<string> GetAllFilePathIncludeSonFloder(string folderPath, string exceptFileName)
        {
            List<string> filePathList = new List<string>();
            foreach (string filePath in Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories))
            {
                // The comparison is case-sensitive on the name without extension, so passing
                // "config" skips both config.json and config.xml in every subfolder.
                if (exceptFileName == null || Path.GetFileNameWithoutExtension(filePath) != exceptFileName)
                {
                    filePathList.Add(filePath);
                }
            }
            return filePathList;
        }
    }

    /// <summary>
    /// 与支付服务交换的文本的对称加密（AES-CBC，密文为 Base64(IV + 密文)）
    /// </summary>
    public static class RyEncrypt
    {
        /// <summary>
        /// A SHA-256 digest is 32 bytes, so this is an AES-256 key, shared by Encrypt and Decrypt.
        /// </summary>
        private static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("Rycommon.RyEncrypt"));

        public static string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                // Aes.Create generates a random IV for each call, so the same text encrypts
                // differently every time; the IV goes in front of the ciphertext for Decrypt.
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        public static string Decrypt(string cipherText)
        {
            byte[] source = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                // The first 16 bytes (the AES block size) are the IV and the rest is ciphertext;
                // DecryptCbc removes the PKCS7 padding that EncryptCbc adds by default.
                int ivLength = aes.BlockSize / 8;
                byte[] plain = aes.DecryptCbc(source.AsSpan(ivLength), source.AsSpan(0, ivLength));
                return Encoding.UTF8.GetString(plain);
            }
        }
    }

    public static class RyVerifyUitlity
    {
        private static readonly Regex emailRegex = new Regex(@"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");

        public static bool IsEmail(string email)
        {
            return email != null && emailRegex.IsMatch(email);
        }
    }
}
