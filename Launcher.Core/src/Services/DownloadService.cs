/*
 * Downloads game files through the Downloader library and reports progress into a shared
 * GamesUpdate object, and decides per file whether an update is needed. ChecarUpdate filters the
 * file list, skips entries that resolve outside the game directory, and compares each existing
 * file by size or MD5. With baixar set it awaits Download for each missing or differing file, one
 * after another. Without it, it only reports whether everything is current. Download stores the
 * GamesUpdate in a field before starting, and the three event handlers write progress into that
 * object.
 */
using Downloader;
using log4net;
using Launcher.Share;
using Launcher.Share.Extensions;
using Launcher.Share.Interfaces;
using Launcher.Share.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Launcher.Core.Services
{
    public class DownloadService : IDownloadService
    {
        /// <summary>
        /// A single downloader is reused for every call. Its event handlers are attached once in
        /// the constructor.
        /// </summary>
        private readonly Downloader.DownloadService downloader;
        private readonly ILog log;
        /// <summary>
        /// Stays null until the first Download call. The event handlers dereference it, so the
        /// events must not fire before then.
        /// </summary>
        private GamesUpdate update;

        public DownloadService(ILog log)
        {
            this.log = log;
            // Splits each file into 8 chunks fetched 4 at a time, with speed capped at
            // 1024*1024*10 = 10485760 bytes per second.
            var downloadOpt = new DownloadConfiguration {
                BufferBlockSize = 10240,
                ChunkCount = 8,
                MaximumBytesPerSecond = 1024*1024*10, // 10MB/s
                MaxTryAgainOnFailover = 5,
                MaximumMemoryBufferBytes = 1024*1024*50, // 50MB
                ParallelDownload = true,
                ParallelCount = 4,
                Timeout = 1000,
                RangeDownload = false,
                RangeLow = 0,
                RangeHigh = 0,
                ClearPackageOnCompletionWithFailure = true,
                MinimumSizeOfChunking = 1024,
                ReserveStorageSpaceBeforeStartingDownload = true
            };
            downloader = new Downloader.DownloadService(downloadOpt);
            downloader.DownloadStarted += OnDownloadStarted;
            downloader.DownloadProgressChanged += OnDownloadProgressChanged;
            downloader.DownloadFileCompleted += OnDownloadFileCompleted;
        }

        public async Task Download(string arquivo, string url, GamesUpdate update)
        {
            log.Debug($"Download do arquivo {arquivo} via {url}");
            // Assigned before awaiting the download so the started and progress handlers write
            // into this call's object.
            this.update = update;
            await downloader.DownloadFileTaskAsync(url, arquivo);            
        }

        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e) 
        {
            log.Debug($"Download Evento: {JsonConvert.SerializeObject(e)}");
            log.Debug($"Download completo: {JsonConvert.SerializeObject(sender)}");
            // Puts the object back to the idle state, whatever the completion event reports.
            update.IsDownload = false;
            update.Completo = 0;
            update.Download = update.File = string.Empty;            
        }

        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Truncates the double percentage, so 99.7 is shown as 99.
            update.Completo = (int)e.ProgressPercentage;
            update.Download = $"Download {e.AverageBytesPerSecondSpeed.ToSizeBySecond(DoubleExtension.SizeUnits.MB)}";
        }

        private void OnDownloadStarted(object sender, DownloadStartedEventArgs e)
        {
            log.Debug($"Download iniciado: {JsonConvert.SerializeObject(e)}");
            update.IsDownload = true;
            update.Completo = 0;
            update.Download = string.Empty;
            // Keeps only the text after the last backslash, so C:\Games\x\data.mpq becomes
            // data.mpq.
            update.File = e.FileName.Split('\\').LastOrDefault();
        }

        public async Task<bool> ChecarUpdate(IEnumerable<FilesViewModel> arquivos, Games game, GamesUpdate update, bool baixar, bool install = false)
        {
            log.Debug($"Checando atualização do jogo {game}");
            var pathGame = PathConstants.GetDirectoryGame(game);
            if(!Directory.Exists(pathGame))
                Directory.CreateDirectory(pathGame);
            // Outside install mode, entries flagged OnlyInInstall are dropped.
            if (!install)
            {
                log.Debug($"Obtendo arquivos somente de atualização");
                arquivos = arquivos.Where(x => !install && !x.OnlyInInstall);
            }

            // Download mode returns true even when some files were skipped.
            if (baixar)
            {
                foreach (var arq in arquivos)
                {
                    var pathFile = pathGame + arq.Arquivo;
                    // Skips entries that resolve outside the game directory, such as a name
                    // starting with ..\.
                    if (!IsInsideDirectory(pathGame, pathFile))
                    {
                        log.Warn($"Arquivo fora do diretório do jogo ignorado: {arq.Arquivo}");
                        continue;
                    }
                    if (File.Exists(pathFile))
                    {
                        // An existing file is downloaded again only when RulesCheckFile reports a
                        // difference. A missing file is always downloaded.
                        if (RulesCheckFile(arq, pathGame)) await Download(pathFile, arq.URL, update);
                    }
                    else
                        await Download(pathFile, arq.URL, update);
                }
                return true;
            }

            // Check-only mode returns false at the first file that is missing or differs, and true
            // otherwise.
            var files = arquivos.Where(x => install || !x.OnlyInInstall);
            foreach (var arq in files)
            {
                if (!IsInsideDirectory(pathGame, pathGame + arq.Arquivo))
                {
                    log.Warn($"Arquivo fora do diretório do jogo ignorado: {arq.Arquivo}");
                    continue;
                }
                if (File.Exists(pathGame + arq.Arquivo) && !RulesCheckFile(arq, pathGame))
                    continue;
                return false;
            }
            return true;
        }

        private static bool IsInsideDirectory(string baseDir, string path)
        {
            // The trailing separator keeps a sibling such as C:\Game2 from matching the root
            // C:\Game.
            var root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private bool RulesCheckFile(FilesViewModel file, string pathGame)
        {
            log.Debug($"Verificando diferença no arquivo {JsonConvert.SerializeObject(file)}");
            // Flagged files are never reported as changed once they exist.
            if (file.IgnoreUpdateFile)
                return false;
            FileInfo pathFile = new(pathGame + file.Arquivo);
            // Without a checksum, or for .mpq and .avi files, only the byte length is compared and
            // no hash is computed.
            if (string.IsNullOrWhiteSpace(file.Checksum) || 
                pathFile.Extension.Equals(".mpq", StringComparison.InvariantCultureIgnoreCase) ||
                pathFile.Extension.Equals(".avi", StringComparison.InvariantCultureIgnoreCase))
            {
                var sizes = pathFile.Length != file.Size;
                if (sizes) log.Debug($"Arquivo que precisa ser atualizado {JsonConvert.SerializeObject(file)}");
                return sizes;
            }

            // An exact string comparison of the computed MD5 against the stored value.
            var checksum = pathFile.CalculateMD5() != file.Checksum;
            if (checksum) log.Debug($"Arquivo que precisa ser atualizado {JsonConvert.SerializeObject(file)}");
            return checksum;
        }
    }
}
