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
        private readonly Downloader.DownloadService downloader;
        private readonly ILog log;
        private GamesUpdate games;

        public DownloadService(ILog log)
        {
            this.log = log;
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

        public async Task Download(string Arquivo, string URL, GamesUpdate games)
        {
            log.Debug($"Download do arquivo {Arquivo} via {URL}");
            this.games = games;
            await downloader.DownloadFileTaskAsync(URL, Arquivo);            
        }

        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e) 
        {
            log.Debug($"Download Evento: {JsonConvert.SerializeObject(e)}");
            log.Debug($"Download completo: {JsonConvert.SerializeObject(sender)}");
            games.IsDownload = false;
            games.Completo = 0;
            games.Download = games.File = string.Empty;            
        }

        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            games.Completo = (int)e.ProgressPercentage;
            games.Download = $"Download {e.AverageBytesPerSecondSpeed.ToSizeBySecond(DoubleExtension.SizeUnits.MB)}";
        }

        private void OnDownloadStarted(object sender, DownloadStartedEventArgs e)
        {
            log.Debug($"Download iniciado: {JsonConvert.SerializeObject(e)}");
            games.IsDownload = true;
            games.Completo = 0;
            games.Download = string.Empty;
            games.File = e.FileName.Split('\\').LastOrDefault();
        }

        public async Task<bool> ChecarUpdate(IEnumerable<FilesViewModel> arquivos, Games game, GamesUpdate games, bool baixar, bool install = false)
        {
            log.Debug($"Checando atualização do jogo {game}");
            var pathGame = PathConstants.GetDirectoryGame(game);
            if(!Directory.Exists(pathGame))
                Directory.CreateDirectory(pathGame);
            if (!install)
            {
                log.Debug($"Obtendo arquivos somente de atualização");
                arquivos = arquivos.Where(x => !install && !x.OnlyInInstall);
            }

            if (baixar)
            {
                foreach (var arq in arquivos)
                {
                    var pathFile = pathGame + arq.Arquivo;
                    if (!IsInsideDirectory(pathGame, pathFile))
                    {
                        log.Warn($"Arquivo fora do diretório do jogo ignorado: {arq.Arquivo}");
                        continue;
                    }
                    if (File.Exists(pathFile))
                    {
                        if (RulesCheckFile(arq, pathGame)) await Download(pathFile, arq.URL, games);
                    }
                    else
                        await Download(pathFile, arq.URL, games);
                }
                return true;
            }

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
            var root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private bool RulesCheckFile(FilesViewModel file, string pathGame)
        {
            log.Debug($"Verificando diferença no arquivo {JsonConvert.SerializeObject(file)}");
            if (file.IgnoreUpdateFile)
                return false;
            FileInfo pathFile = new(pathGame + file.Arquivo);
            if (string.IsNullOrWhiteSpace(file.Checksum) || 
                pathFile.Extension.Equals(".mpq", StringComparison.InvariantCultureIgnoreCase) ||
                pathFile.Extension.Equals(".avi", StringComparison.InvariantCultureIgnoreCase))
            {
                var sizes = pathFile.Length != file.Size;
                if (sizes) log.Debug($"Arquivo que precisa ser atualizado {JsonConvert.SerializeObject(file)}");
                return sizes;
            }

            var checksum = pathFile.CalculateMD5() != file.Checksum;
            if (checksum) log.Debug($"Arquivo que precisa ser atualizado {JsonConvert.SerializeObject(file)}");
            return checksum;
        }
    }
}
