/*
 * Serves a launcher's per-game data and actions: it downloads and parses an update manifest to
 * pick a patch's files, gates beta versions behind a code list fetched over HTTP, fetches news,
 * reports install and running status, imports a registry file and deletes a game's folder.
 * ChecarUpdate and GetPatchs both start from DownloadUpdateFile, which has the download service
 * write the manifest into the update directory and then reads it back. GetPatchs falls back to
 * scanning local patch folders when no manifest with patches is available. Settings are read,
 * changed and written back through the settings service, so the chosen patch and the accepted beta
 * code persist between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Share;
using Launcher.Share.ViewModels;
using log4net;
using Newtonsoft.Json;
using System.Diagnostics;
using Launcher.Share.Extensions;
using System.Net.Http;
using Wpf.Ui.Controls;
using Launcher.Share.Interfaces;

namespace Launcher.Core.Services
{
    public class GamesService : IGamesService
    {
        private readonly IDownloadService downloadService;
        private readonly IMainWindow mainWindow;
        private readonly ISettingsService settingsService;
        private readonly ILog log;

        public GamesService(IMainWindow mainWindow, IDownloadService downloadService, ISettingsService settingsService, ILog log)
        {
            this.downloadService = downloadService;
            this.mainWindow = mainWindow;
            this.settingsService = settingsService;
            this.log = log;
        }

        /// <summary>
        /// Returns true without checking files when no manifest could be read, and false when the
        /// beta check blocks the chosen version. Otherwise it returns whatever the download service
        /// reports for the merged file list.
        /// </summary>
        public async Task<bool> ChecarUpdate(Games game, string patchName, GamesUpdate update, bool download, dynamic ucBlock,bool install = false)
        {
            if(await DownloadUpdateFile(game, update) is not { } fileUpdate)   
                return true;

            // First throws when no patch carries this name, so callers must pass a name from the
            // same manifest, such as one returned by GetPatchs.
            var patch = fileUpdate.Patchs.First(x => x.Nome == patchName);

            // Patch-specific files come first and the manifest's shared files are appended after
            // them, which matters for tie-breaking below.
            var patchLocal = patch.Arquivos.ToList();
            patchLocal.AddRange(fileUpdate.Arquivos);

            // Files are grouped by path with this patch's own folder prefix removed, so a patch
            // copy and a shared copy of the same file land in one group, and the entry with the
            // longest URL wins. For example, patch\P\1.0\data.mpq and data.mpq both group under
            // data.mpq. On equal URL lengths the stable ordering keeps the patch copy, because it
            // was listed first.
            var patchDistinct = patchLocal
                .GroupBy(x => x.Arquivo.Replace($"patch\\{patch.Nome}\\{patch.Versao}\\", string.Empty))
                .Select(x => x.OrderByDescending(s => s.URL.Length).First()).ToList();

            // Settings are dynamic, so Versao, Patch and CodigoBeta are resolved at run time. The
            // chosen patch and version are stored before the beta check reads Versao.
            dynamic settings = settingsService.GetSettings(game);
            settings.Versao = patch.Versao;
            settings.Patch = patch.Nome;

            // Item1 is the beta code to keep and Item2 says whether the version is blocked.
            var beta = await BloquearVersaoBeta(game, settings.Versao, settings.CodigoBeta, ucBlock);
            settings.CodigoBeta = beta.Item1;

            // Settings are saved even when the version ends up blocked, so the selected patch and
            // version persist either way.
            settingsService.SetSettings(game, settings);

            if (beta.Item2)
                return false;

            return await downloadService.ChecarUpdate(patchDistinct, game, update, download, install);
        }

        /// <summary>
        /// Ensures the update directory exists, asks the download service to fetch the game's
        /// manifest into it, and deserializes the file. Returns null when no file is present after
        /// the download attempt.
        /// </summary>
        private async Task<FilesUpdateViewModel> DownloadUpdateFile(Games game, GamesUpdate update)
        {
            var path = PathConstants.DirectoryUpdate;

            if(!Directory.Exists(path))
                Directory.CreateDirectory(path);

            // The file name is the enum value appended directly to the directory path, with no
            // separator added here.
            var pathUpdate = path + game;

            await downloadService.Download(pathUpdate, LinkConstants.FileNameUpdate(game), update);

          
            if (!File.Exists(pathUpdate))
                return null;

            return JsonConvert.DeserializeObject<FilesUpdateViewModel>(File.ReadAllText(pathUpdate));

        }

        /// <summary>
        /// Follows the same download-then-read pattern as the manifest, and yields an empty
        /// sequence rather than null when the news file is absent.
        /// </summary>
        public async Task<IEnumerable<GamesNoticias>> GetNoticias(Games game, GamesUpdate update)
        {
            log.Debug($"Obtendo notícias do jogo {game}");

            var path = PathConstants.DirectoryNews;

            if(!Directory.Exists(path))
                Directory.CreateDirectory(path);

            var pathNoticias = path + string.Format(PathConstants.FileNameNews, game);
            
            await downloadService.Download(pathNoticias, LinkConstants.FileNameNoticias(game), update);
            
            if(!File.Exists(pathNoticias))
                return Enumerable.Empty<GamesNoticias>();

            var json = File.ReadAllText(pathNoticias);
            
            return JsonConvert.DeserializeObject<IEnumerable<GamesNoticias>>(json);
        }

        /// <summary>
        /// Each supported game gets five links, for site, registration, item shop, forums and patch
        /// notes, each with an icon; any other game gets an empty sequence.
        /// </summary>
        public IEnumerable<GamesLinks> GetLinks(Games game)
        {
            log.Debug($"Obtendo links do jogo {game}");

            switch (game)
            {
                case Games.diablo2:
                    return
                    [
                        new GamesLinks(Resources.Language.site, "https://portal-one.example", SymbolRegular.Globe24),
                        new GamesLinks(Resources.Language.registrar_conta, "https://portal-one.example/register", SymbolRegular.PersonAdd24),
                        new GamesLinks(Resources.Language.item_shop, "https://portal-one.example/item-shop", SymbolRegular.Cart24),
                        new GamesLinks(Resources.Language.foruns, "https://portal-one.example/boards", SymbolRegular.ChatBubblesQuestion20),
                        new GamesLinks(Resources.Language.notas_patch, "https://portal-one.example/updatenote", SymbolRegular.Home20)
                    ];                    
                case Games.lineage2:
                    return
                    [
                        new GamesLinks(Resources.Language.site, "https://portal-two.example", SymbolRegular.Globe24),
                        new GamesLinks(Resources.Language.registrar_conta, "https://portal-two.example/register", SymbolRegular.PersonAdd24),
                        new GamesLinks(Resources.Language.item_shop, "https://portal-two.example/item-shop", SymbolRegular.Cart24),
                        new GamesLinks(Resources.Language.foruns, "https://portal-two.example/boards", SymbolRegular.ChatBubblesQuestion20),
                        new GamesLinks(Resources.Language.notas_patch, "https://portal-two.example/updatenote", SymbolRegular.Home20)
                    ];
                default:
                    return Enumerable.Empty<GamesLinks>();
            }
        }

        /// <summary>
        /// Unknown games yield an empty string rather than null.
        /// </summary>
        public string GetDescricao(Games game)
        {
            log.Debug($"Obtendo a descrição do jogo {game}");

            switch (game)
            {
                case Games.diablo2:
                    return Resources.Language.descricao_diablo2;
                case Games.lineage2:
                    return Resources.Language.descricao_lineage2;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A game counts as installed purely when its directory exists; the directory's contents
        /// are not checked.
        /// </summary>
        public Launcher.Share.Status GetStatus(Games game)
        {
            log.Debug($"Verificando status do jogo {game}");

            if (!Directory.Exists(PathConstants.GetDirectoryGame(game)))
                return Launcher.Share.Status.install;

            return Launcher.Share.Status.play;
        }

        /// <summary>
        /// Searches every running process with the Find extension, using the process name and
        /// window title chosen per game. For a game without a case, both stay empty strings.
        /// </summary>
        public bool VerificarJogoAberto(Games game)
        {
            log.Debug($"Verificando se o jogo {game} está aberto");

            var processName = string.Empty;
            var windowTitle = string.Empty;

            switch (game)
            {
                case Games.diablo2:
                    processName = "Game";
                    windowTitle = "Diablo II";
                    break;
                case Games.lineage2:
                    processName = "l2";
                    windowTitle = "Lineage II";
                    break;                
            }

            var processes = Process.GetProcesses();
            return processes.Find(processName, windowTitle, false).Any();
        }
        /// <summary>
        /// Imports gateway.reg from the game directory silently through regedit /s and does not
        /// wait for it to finish; nothing happens if the directory or file is missing. The path is
        /// built by plain concatenation, so the game directory value must end with a separator. It
        /// is quoted in the arguments so spaces survive.
        /// </summary>
        public void RegistrarGateway(Games game)
        {
            var pathGame = PathConstants.GetDirectoryGame(game);
            var pathReg = pathGame + "gateway.reg";

            if(Directory.Exists(pathGame) && File.Exists(pathReg))
            {
                var pathWindows = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                var pathRegEdit = pathWindows + "\\regedit.exe";
                var arguments = "/s \"" + pathReg + "\"";

                using Process process = new();                 

                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.WorkingDirectory = pathWindows;
                process.StartInfo.FileName = pathRegEdit;
                process.StartInfo.Arguments = arguments;

                log.Debug($"Executando {pathRegEdit} {arguments}");

                // Disposing the Process object after Start releases only the handle; regedit keeps
                // running.
                process.Start();
            }
        }

        /// <summary>
        /// Downloads the beta list from the game's beta URL on every call, and a failed request
        /// throws out of here and out of ChecarUpdate. A version not on the list is never blocked,
        /// and the stored code passes through unchanged. For a listed version, a stored code that
        /// already matches skips the dialog. Otherwise the ucBlock dialog is shown, and the version
        /// is blocked unless ucBlock's DataContext afterwards equals the required code.
        /// </summary>
        private async Task<(string codigoBeta, bool bloqueado)> BloquearVersaoBeta(Games game, string versao, string codigoBeta, dynamic ucBlock)
        {
            var bloqueado = false;

            var fileName = LinkConstants.FileNameBeta(game);
            using var client = new HttpClient();
            var content = await client.GetStringAsync(fileName);

            var beta = JsonConvert.DeserializeObject<List<BetaViewModel>>(content);

            if (beta.Any(x => x.Versao == versao))
            {
                BetaViewModel versaoBeta = beta.FirstOrDefault(x => x.Versao == versao);

                if (codigoBeta != versaoBeta.Code)
                {
                    await mainWindow.ShowDialogAsync(Resources.Language.codigo_avaliacao, ucBlock, Resources.Language.voltar, Resources.Language.ativar);
                    // The dialog's button result is ignored; only the value left in ucBlock's
                    // DataContext decides, compared at run time because ucBlock is dynamic.
                    bloqueado = ucBlock.DataContext != versaoBeta.Code;
                }

                if (bloqueado)
                {
                    await mainWindow.ShowDialogAsync(Resources.Language.codigo_avaliacao, Resources.Language.codigo_avaliacao_texto, Resources.Language.voltar);
                }
                else
                {
                    // Reached when the code already matched or was just entered correctly, so
                    // ChecarUpdate saves the required code.
                    codigoBeta = versaoBeta.Code;
                }
            }

            log.Debug($"Verificando versão beta {(codigoBeta, bloqueado)}");
            return (codigoBeta, bloqueado);
        }

        /// <summary>
        /// Refuses with a dialog and returns false while the game is running. Returns true without
        /// asking when the configured directory does not exist.
        /// </summary>
        public async Task<bool> DeletarJogo(Games game)
        {
            log.Debug($"Deletando jogo {game}");

            if (VerificarJogoAberto(game))
            {
                await this.mainWindow.ShowDialogAsync(Resources.Language.deletar_jogo, Resources.Language.deletar_jogo_erro, Resources.Language.voltar);
                return false;
            }

            var settings = this.settingsService.GetSettings(game);

            if (Directory.Exists(settings.Diretorio))
            {
                var message = string.Format(Resources.Language.deletar_jogo_mensagem, game.GetEnumDescription());
                var result = await this.mainWindow.ShowDialogAsync(Resources.Language.deletar_jogo, message, Resources.Language.voltar, Resources.Language.remover);

                // Only the secondary button, labelled remover, confirms; any other result returns
                // false.
                if (result != ContentDialogResult.Secondary)
                    return false;

                // The window is blocked for the duration of the deletion and unblocked in finally,
                // so a thrown exception still releases it.
                mainWindow.ToogleBlock();

                try
                {
                    // Files are deleted first, then directories deepest-first by ordering on full
                    // path length, since a parameterless DirectoryInfo.Delete fails on non-empty
                    // folders. Each failure is logged and skipped, so a locked file leaves its
                    // folders in place while the method still returns true. The root directory
                    // itself is never removed, because GetDirectories lists only its subfolders.
                    await Task.Run(() =>
                    {
                        var directory = new DirectoryInfo(settings.Diretorio);
                    
                        foreach (var file in directory.GetFiles("*", SearchOption.AllDirectories))
                        {
                            try { file.Delete(); }
                            catch (Exception ex) { this.log.Error(ex); }
                        }

                        foreach (var dir in directory.GetDirectories("*", SearchOption.AllDirectories).OrderByDescending(x => x.FullName.Length))
                        {
                            try { dir.Delete(); }
                            catch (Exception ex) { this.log.Error(ex); }
                        }
                    });
                }
                finally
                {
                    mainWindow.ToogleBlock();
                }
            }

            return true;
        }

        public async Task<(string patchName, string version)[]> GetPatchs(Games game, GamesUpdate update)
        {
           // Uses the local patch folders when the manifest is missing or has no patch list.
           if(await DownloadUpdateFile(game, update) is not { Patchs: { } } fileUpdate)
                return GetPatchsLocal(game);

            return fileUpdate.Patchs
                .Select(x => (x.Nome, x.Versao))
                .ToArray();
        }

        /// <summary>
        /// Each top-level folder under patch in the game directory is a patch name, and its most
        /// recently created subfolder is taken as its version. Patch folders without subfolders are
        /// left out. For example, patch\P containing 1.0 and 1.1, with 1.1 created last, yields (P,
        /// 1.1).
        /// </summary>
        private (string Nome, string Versao)[] GetPatchsLocal(Games game)
        {
            var patchs = new List<(string Nome, string Versao)>();
            var pathGame = Path.Combine(settingsService.GetSettings(game).Diretorio, "patch");
            
            if(!Directory.Exists(pathGame))
                return patchs.ToArray();            
            
            var patchGame = new DirectoryInfo(pathGame);

            foreach(var directory in patchGame.GetDirectories("*", SearchOption.TopDirectoryOnly))
            {
                var nome = directory.Name;
                var versao = directory.GetDirectories("*", SearchOption.TopDirectoryOnly)
                    .OrderByDescending(x => x.CreationTime)
                    .FirstOrDefault()?.Name;

                if(versao != null)
                    patchs.Add((nome, versao));
            }                

            return patchs.ToArray();
        }
    }
}
