/*
 * Hashes a file's whole content with MD5 and returns 32 lowercase hex characters, with the dashes
 * BitConverter puts between bytes removed.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Launcher.Share.Extensions
{
    public static class FileInfoExtension
    {
        public static string CalculateMD5(this FileInfo file)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = file.OpenRead())
                {
                    var hash = md5.ComputeHash(stream);
                    return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }
        }
    }
}
