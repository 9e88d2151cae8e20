/*
 * Page for Lineage II that wires the shared game control's Play and Settings buttons to handlers
 * working through the page's GameViewModel. Play runs the update check through the games service
 * and starts the client once the files are current. Settings only shows a dialog built from
 * language resource strings.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Launcher.Share;
using Launcher.Share.ViewModels;
using Launcher.View.UC;
using Wpf.Ui.Controls;

namespace Launcher.View.Pages
{
    public partial class Lineage2 : System.Windows.Controls.Page
    {
        private GameViewModel vm => (GameViewModel)DataContext;

        public Lineage2()
        {
            InitializeComponent();
            UcGame.BtnJogar.Click += BtnJogarClickAsync;
            UcGame.BtnSetting.Click += BtnSettingClick;
        }

        private void BtnSettingClick(object sender, RoutedEventArgs e)
        {
            try
            {
                vm.mainWindow.ShowDialogAsync(Core.Resources.Language.editar_configuracoes, Core.Resources.Language.editar_configuracoes_vazia, Core.Resources.Language.voltar);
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
                // Blocks the UI for the whole operation. The finally unblocks it on every path,
                // including the early return and exceptions.
                vm.ToogleBlock();
                var resultado = false;
                if (vm.Status == Status.update || vm.Status == Status.install)
                {
                    // Integrity reading is forced only for a fresh install; an update passes
                    // false. Either way this branch returns without launching, so the user presses
                    // Play again once the status is play.
                    var forceReadFileIntegrity = vm.Status == Status.install;

                    if (vm.Status == Status.install)
                        vm.Status = Status.installing;

                    resultado = await vm.gamesService.ChecarUpdate(Games.lineage2, vm.Patch.Nome, vm.Update, true, new Bloqueio(), forceReadFileIntegrity);

                    vm.Status = resultado ? Status.play : vm.Status;
                    
                    return;
                }

                // Normal play runs a check with the fourth argument false. Success launches the
                // game; failure switches the status to update.
                resultado = await vm.gamesService.ChecarUpdate(Games.lineage2, vm.Patch.Nome, vm.Update, false, new Bloqueio(), false);
                vm.Status = resultado ? Status.play : Status.update;
                if (resultado)
                {
                    var settings = (Lineage2SettingsViewModel)vm.settingsService.GetSettings(Games.lineage2);
                    IniciarJogo(settings);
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

        private void IniciarJogo(Lineage2SettingsViewModel settings)
        {
            // Paths are joined by plain concatenation, so Diretorio must end with a separator. For
            // example, C:\Games\L2\ gives C:\Games\L2\system\l2.exe, with system as the working
            // directory.
            var path = $@"{settings.Diretorio}system\l2.exe";
            var procInfo = new ProcessStartInfo(path);
            procInfo.UseShellExecute = false;
            procInfo.WorkingDirectory = $@"{settings.Diretorio}system";
            Process.Start(procInfo);
        }
    }
}
