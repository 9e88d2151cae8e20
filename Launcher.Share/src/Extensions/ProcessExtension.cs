/*
 * Process helpers that open a URL through the shell and filter a process array by name and window
 * title.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Launcher.Share.Extensions
{
    public static class ProcessExtension
    {
        public static void OpenWebsite(this Process process, string url)
        {
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.FileName = url;
            process.Start();
        }

        public static IQueryable<Process> Find(this Process[] process, string exe, string title, bool exactly = false)
        {
            // ProcessName has no .exe extension, so exe must be given without it. The title
            // matches exactly, or else as an ordinal, case-sensitive substring.
            return exactly ? process.Where(x => x.ProcessName == exe && x.MainWindowTitle == title).AsQueryable() : process.Where(x => x.ProcessName == exe && x.MainWindowTitle.Contains(title)).AsQueryable();
        }
    }
}
