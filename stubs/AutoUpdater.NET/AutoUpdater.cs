// Stand-in for Autoupdater.NET (not served here), written from the launcher's calls: Start reads the
// XML at the url (<item><version>…</version><url>…</url></item>) and, when that version is newer than
// the running program's, downloads the installer it names into the temp folder and starts it, as
// administrator when RunUpdateAsAdmin is set.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        public static bool RunUpdateAsAdmin { get; set; }

        public static void Start(string appCast)
        {
            Task.Run(async () =>
            {
                using (var client = new HttpClient())
                {
                    var item = XDocument.Parse(await client.GetStringAsync(appCast)).Root;
                    var version = new Version(item.Element("version").Value);
                    if (version <= Assembly.GetEntryAssembly().GetName().Version)
                        return;

                    var url = item.Element("url").Value;
                    var installer = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(url).LocalPath));
                    File.WriteAllBytes(installer, await client.GetByteArrayAsync(url));
                    Process.Start(new ProcessStartInfo(installer) { UseShellExecute = true, Verb = RunUpdateAsAdmin ? "runas" : string.Empty });
                }
            });
        }
    }
}
