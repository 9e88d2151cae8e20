/*
 * Returns a file's length in bytes, or 0 when the file does not exist, so missing and empty files
 * look alike.
 */
using System.IO;

namespace Launcher.Share.Extensions
{
    public static class StringExtension
    {
        public static long GetFileSize(this string pathFile)
        {
            if (File.Exists(pathFile))
            {
                FileInfo fileInfo = new FileInfo(pathFile);

                return fileInfo.Length;
            }

            return 0;
        }
    }
}
