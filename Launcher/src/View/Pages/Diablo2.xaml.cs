/*
 * Handles the Diablo2 page's buttons. Play checks the game files through the games service. Once
 * the files are current, it registers the gateway, applies the settings, moves the save folder and
 * starts the game executable. Settings opens a modal editor unless the game is already running.
 * The view model's Status decides which branch a play click takes. An install first copies archive
 * files from an earlier install, which it finds through the registry's save path.
 */
using Launcher.Share.Extensions;
using Launcher.Share.ViewModels;
using Launcher.View.UC;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;

namespace Launcher.View.Pages
{
    /// <summary>
    /// Interação lógica para Diablo2.xam
    /// </summary>
    public partial class Diablo2 : System.Windows.Controls.Page
    {
        /// <summary>
        /// The page's DataContext, cast on every access; it must be a GameViewModel before any
        /// handler runs or the cast throws.
        /// </summary>
        private GameViewModel vm => (GameViewModel)DataContext;
        public Diablo2()
        {
            InitializeComponent();
            UcGame.BtnJogar.Click += BtnJogarClickAsync;
            UcGame.BtnSetting.Click += BtnSettingClick;
        }
        private void BtnSettingClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Settings can't be edited while the game is open; the dialog task is not awaited,
                // so the handler returns at once.
                if (vm.gamesService.VerificarJogoAberto(Share.Games.diablo2))
                {
                    vm.mainWindow.ShowDialogAsync(Core.Resources.Language.editar_configuracoes, Core.Resources.Language.editar_configuracoes_erro, Core.Resources.Language.voltar);
                }
                else
                {
                    SettingsViewModel settings = vm.settingsService.GetSettings(Share.Games.diablo2);
                    // GetSettings returns the base type, so the stored diablo2 settings must be a
                    // Diablo2SettingsViewModel.
                    Diablo2Settings window = new Diablo2Settings(vm.settingsService, (Diablo2SettingsViewModel)settings);
                    window.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                vm.log.Error(ex);
            }
        }
        private async void BtnJogarClickAsync(object sender, RoutedEventArgs e)
        {
            try
            {
                // Called again in finally, so the block toggles back even when a step throws.
                vm.ToogleBlock();

                bool jogar = false;

                // For update or install a click only installs or repairs files and at most moves
                // Status to play; the game is launched only from the else branch, on a later
                // click.
                if (vm.Status == Share.Status.update || vm.Status == Share.Status.install)
                {
                    var forceReadFileIntegrity = vm.Status == Share.Status.install;

                    if (vm.Status == Share.Status.install)
                    {
                        vm.Status = Share.Status.installing;
                        await TryRecovery();
                    }

                    jogar = await vm.gamesService.ChecarUpdate(Share.Games.diablo2, vm.Patch.Nome, vm.Update, true, new Bloqueio(), forceReadFileIntegrity);
                    // On failure Status is left as is, so a failed install stays at installing.
                    vm.Status = jogar ? Share.Status.play : vm.Status;
                }
                else
                {
                    jogar = await vm.gamesService.ChecarUpdate(Share.Games.diablo2, vm.Patch.Nome, vm.Update, false, new Bloqueio());
                    // Any other status rechecks without the extra flag; a failed check falls back
                    // to update so the next click takes the repair branch.
                    vm.Status = jogar ? Share.Status.play : Share.Status.update;

                    if (jogar)
                    {
                        vm.gamesService.RegistrarGateway(Share.Games.diablo2);
                        var settings = (Diablo2SettingsViewModel)vm.settingsService.GetSettings(Share.Games.diablo2);                        
                        
                        IniciarJogo(settings);
                        VerificarErroDEP();
                    }
                }
            }
            catch (Exception ex)
            {
                vm.log.Error(ex);
            }
            finally
            {
                vm.ToogleBlock();
            }
        }
        /// <summary>
        /// Polls three times at one-second intervals for a process the Find extension matches
        /// against the two strings. On the first match it closes that process's main window, shows
        /// an error dialog and stops polling. If nothing matches within about three seconds,
        /// nothing happens; the caller doesn't await this.
        /// </summary>
        private async void VerificarErroDEP()
        {
            for (int i = 0; i < 3; i++)
            {
                await Task.Delay(1000);
                var process = Process.GetProcesses().Find("Game", "Diablo II Exception").FirstOrDefault();
                if(process != null)
                {
                    process.CloseMainWindow();
                    await vm.mainWindow.ShowDialogAsync(Core.Resources.Language.erro_dep, Core.Resources.Language.erro_dep_mensagem, Core.Resources.Language.voltar);
                    break;
                }
            }
        }
        private void IniciarJogo(Diablo2SettingsViewModel settings)
        {
            // Diretorio is concatenated without a separator, so it must end with one; with
            // windowed mode and better graphics both on, the arguments become " -nofixaspect
            // -skiptobnet -w -3dfx".
            var exe = $"{settings.Diretorio}Game.exe";
            var argumentos = $" -nofixaspect -skiptobnet";

            if (settings.ModoExibicao == ModoExibicao.janela)
                argumentos += $" -w";

            if (settings.MelhoresGraficos)
                argumentos += $" -3dfx";

            var game = new ProcessStartInfo(exe, argumentos);
            game.UseShellExecute = false;
            game.WorkingDirectory = settings.Diretorio;

            // Configuration and the save-folder move are skipped while a game process is open; the
            // new process starts in either case.
            if (!vm.gamesService.VerificarJogoAberto(Share.Games.diablo2))
            {
                vm.settingsService.Configure(settings);
                SetPastaSave();
            }

            Process.Start(game);
        }
        private void SetPastaSave()
        {
            var pathGame = Share.PathConstants.GetDirectoryGame(Share.Games.diablo2);
            string pathGameSave = $"{pathGame}Save\\";
            using var key = Registry.CurrentUser.OpenSubKey(@"Software\Blizzard Entertainment\Diablo II", true);
            if (key != null)
            {
                var pathSave = key.GetValue("Save Path");
                // Acts only when the registry already holds a save path that differs from the game
                // folder's Save subfolder; a missing key or value changes nothing.
                if (pathSave != null && pathSave.ToString() != pathGameSave)
                {
                    if (!Directory.Exists(pathGameSave))
                        Directory.CreateDirectory(pathGameSave);

                    var old = pathSave.ToString();

                    if (Directory.Exists(old))
                    {
                        // Only top-level files are copied, overwriting same-named ones; a failing
                        // file is logged and skipped, and the registry is repointed regardless.
                        foreach (var path in Directory.GetFiles(old))
                        {
                            try
                            {
                                File.Copy(path, pathGameSave + path.Split('\\').LastOrDefault(), true);
                            }
                            catch(Exception ex)
                            {
                                vm.log.Error(ex);
                            }
                        }
                    }

                    key.SetValue("Save Path", pathGameSave);
                }
            }
        }
        private async Task TryRecovery()
        {
            var pathGame = Share.PathConstants.GetDirectoryGame(Share.Games.diablo2) ?? "";

            using var key = Registry.CurrentUser.OpenSubKey(@"Software\Blizzard Entertainment\Diablo II", true);
            if (key != null)
            {
                var pathSave = key.GetValue("Save Path");
                if (pathSave != null)
                {
                    // Removes only the last "Save" in the stored path, so C:\D2\Save becomes
                    // C:\D2\, taken as the folder of an earlier install.
                    var oldPathString = new Regex("Save", RegexOptions.RightToLeft).Replace(pathSave.ToString(), string.Empty, 1);

                    if (Directory.Exists(oldPathString))
                    {
                        if (!Directory.Exists(pathGame))
                            Directory.CreateDirectory(pathGame);

                        var files = Directory.GetFiles(oldPathString, "*.mpq", SearchOption.TopDirectoryOnly);
                        for (int i = 0; i < files.Length; i++)
                        {
                            var file = files[i];
                            try
                            {
                                // Stripping the old folder leaves the file name, e.g. C:\D2\x.mpq
                                // gives x.mpq, which is appended to pathGame, so pathGame must end
                                // with a separator.
                                var newFile = pathGame + file.Replace(oldPathString, string.Empty);

                                await Task.Run(() => File.Copy(file, newFile, true));
                            }
                            catch (Exception ex)
                            {
                                vm.log.Error(ex);
                            }
                        }
                    }
                }
            }
        }
    }
}
