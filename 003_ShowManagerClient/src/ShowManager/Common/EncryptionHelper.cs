using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ShowManager.Client.Constants;

namespace ShowManager.Common
{
    /// <summary>
    /// The request checksum the server checks, and the protection of judge signature files
    /// (*.dat) kept on disk.
    /// </summary>
    public static class EncryptionHelper
    {
        /// <summary>
        /// Hex SHA-256 of the checksum ID and the request time to the minute, so the server can
        /// recompute it from the sendDateTime it is sent.
        /// </summary>
        public static string GenerateChecksum(string checksumID, DateTime utcTime)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes($"{checksumID}|{utcTime.ToString("yyyyMMddHHmm", CultureInfo.InvariantCulture)}"));
                return string.Concat(hash.Select(x => x.ToString("x2")));
            }
        }

        /// <summary>
        /// AES encryption under the site's zip password; the random IV leads the result.
        /// </summary>
        public static byte[] Protect(byte[] data)
        {
            using (var aes = CreateAes())
            using (var ms = new MemoryStream())
            {
                ms.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    crypto.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }

        public static byte[] Unprotect(byte[] data)
        {
            using (var aes = CreateAes())
            {
                aes.IV = data.Take(aes.BlockSize / 8).ToArray();
                using (var decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(data, aes.IV.Length, data.Length - aes.IV.Length);
                }
            }
        }

        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(StringHelper.GetSecureAppSetting(SecureAppSettingKeys.ZipPassword) ?? string.Empty));
            }
            return aes;
        }
    }
}
