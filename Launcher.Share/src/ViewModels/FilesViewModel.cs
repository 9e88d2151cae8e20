/*
 * One downloadable file entry: name, URL, size, checksum string and two per-file flags.
 */
namespace Launcher.Share.ViewModels
{
    public class FilesViewModel
    {
        public string Arquivo { get; set; }
        public string URL { get; set; }
        public long Size { get; set; }
        public string Checksum { get; set; }
        public bool IgnoreUpdateFile { get; set; }
        public bool OnlyInInstall { get; set; }
    }
}
