/*
 * Runs a hidden cmd.exe with the given arguments and waits for it to exit; with admin it asks for
 * elevation through the shell.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Launcher.Share.Helper
{
    public static class CmdHelper
    {
        public static void RunCMD(string arguments, bool admin = false)
        {
            // On 64-bit Windows a 32-bit process reaches the 64-bit cmd.exe through Sysnative.
            ProcessStartInfo cmdsi = new ProcessStartInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows),
                Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess ? @"Sysnative\cmd.exe" : @"System32\cmd.exe"),
                arguments);
            // runas needs shell execute, which cannot redirect output.
            cmdsi.UseShellExecute = admin;
            cmdsi.RedirectStandardOutput = !admin;
            cmdsi.CreateNoWindow = true;
            cmdsi.WindowStyle = ProcessWindowStyle.Hidden;

            if (admin)
            {
                cmdsi.Verb = "runas";
            }
            using var cmd = new Process() { StartInfo = cmdsi };
            cmd.Start();
            // Reading the output first keeps a full pipe from stalling WaitForExit.
            if (!admin)
                cmd.StandardOutput.ReadToEnd();
            cmd.WaitForExit();
        }
    }
}
