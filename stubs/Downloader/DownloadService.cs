// Stand-in for the Downloader package (not served here), written from Launcher.Core's calls:
// DownloadFileTaskAsync fetches the url over HTTP or HTTPS (through the system's proxy) into the file, creating
// its folder, and raises DownloadStarted, DownloadProgressChanged and DownloadFileCompleted. The
// configuration is taken as set and not applied. A failed download throws nothing and leaves no file.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Downloader
{
    public class DownloadConfiguration
    {
        public int BufferBlockSize { get; set; }
        public int ChunkCount { get; set; }
        public long MaximumBytesPerSecond { get; set; }
        public int MaxTryAgainOnFailover { get; set; }
        public long MaximumMemoryBufferBytes { get; set; }
        public bool ParallelDownload { get; set; }
        public int ParallelCount { get; set; }
        public int Timeout { get; set; }
        public bool RangeDownload { get; set; }
        public long RangeLow { get; set; }
        public long RangeHigh { get; set; }
        public bool ClearPackageOnCompletionWithFailure { get; set; }
        public long MinimumSizeOfChunking { get; set; }
        public bool ReserveStorageSpaceBeforeStartingDownload { get; set; }
    }

    public class DownloadStartedEventArgs : EventArgs
    {
        public DownloadStartedEventArgs(string fileName, long totalBytesToReceive)
        {
            FileName = fileName;
            TotalBytesToReceive = totalBytesToReceive;
        }

        public string FileName { get; }
        public long TotalBytesToReceive { get; }
    }

    public class DownloadProgressChangedEventArgs : EventArgs
    {
        public DownloadProgressChangedEventArgs(double progressPercentage, double averageBytesPerSecondSpeed)
        {
            ProgressPercentage = progressPercentage;
            AverageBytesPerSecondSpeed = averageBytesPerSecondSpeed;
        }

        public double ProgressPercentage { get; }
        public double AverageBytesPerSecondSpeed { get; }
    }

    public class DownloadService
    {
        public DownloadService(DownloadConfiguration options)
        {
        }

        public event EventHandler<DownloadStartedEventArgs> DownloadStarted;
        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;
        public event EventHandler<AsyncCompletedEventArgs> DownloadFileCompleted;

        public async Task DownloadFileTaskAsync(string address, string fileName)
        {
            Exception error = null;
            try
            {
                using (var client = new HttpClient())
                using (var response = await client.GetAsync(address, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    var total = response.Content.Headers.ContentLength ?? 0;
                    DownloadStarted?.Invoke(this, new DownloadStartedEventArgs(fileName, total));
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));

                    var watch = Stopwatch.StartNew();
                    using (var source = await response.Content.ReadAsStreamAsync())
                    using (var target = File.Create(fileName))
                    {
                        var buffer = new byte[81920];
                        long received = 0;
                        int read;
                        while ((read = await source.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            await target.WriteAsync(buffer, 0, read);
                            received += read;
                            DownloadProgressChanged?.Invoke(this, new DownloadProgressChangedEventArgs(
                                total > 0 ? received * 100.0 / total : 0, received / Math.Max(watch.Elapsed.TotalSeconds, 0.001)));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex;
                if (File.Exists(fileName))
                    File.Delete(fileName);
            }
            DownloadFileCompleted?.Invoke(this, new AsyncCompletedEventArgs(error, false, null));
        }
    }
}
