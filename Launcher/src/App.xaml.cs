/*
 * Starts the launcher as a single instance. It reads the default launcher settings, builds a log
 * whose debug mode comes from them, and quits if another launcher process is already running.
 * Otherwise it schedules a delayed update check, runs the DEP commands, and then creates and shows
 * the main window with the shared settings service, log and settings object. Any startup exception
 * is logged and ends the application.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using AutoUpdaterDotNET;
using Launcher.Core.Services;
using Launcher.Share;
using Launcher.Share.Helper;
using Launcher.Share.ViewModels;

namespace Launcher
{
    public partial class App : Application
    {
        private ILog log;

        public App()
        {
            LogHelper.Configure();
            AutoUpdater.RunUpdateAsAdmin = true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                var settingsService = new SettingsService();
                var launcherSettingsViewModel = (LauncherSettingsViewModel)settingsService.GetSettings(Games.@default);

                // The log exists only after settings load, so if reading settings throws, it is
                // still null and the catch falls back to a non-debug log.
                log = LogHelper.GetLog(launcherSettingsViewModel.ModoDebug);

                var existindoProc = GetExistingAppProcess();

                if (existindoProc == null)
                {
                    // Not awaited. The async void method returns at its first await, so the window
                    // is shown before the update check, which starts about three seconds later.
                    VerificarUpdate();
                    DesativarDEP();
                    base.OnStartup(e);
                    log.Debug($"Iniciando aplicação com os argumentos {JsonConvert.SerializeObject(e)}");
                    MainWindow = new MainWindow(settingsService, log, launcherSettingsViewModel);
                    MainWindow.Show();
                }
                else
                {
                    log.Debug($"O Launcher já está sendo executado desde {existindoProc.StartTime}");
                    Shutdown();
                }
            }
            catch (Exception ex)
            {
                (log ?? LogHelper.GetLog(false)).Error(ex);
                Shutdown();
            }
        }

        /// <summary>
        /// Looks for another process with this launcher's name, ignoring the Visual Studio .vshost
        /// suffix. Whether this copy runs as Launcher or Launcher.vshost, it matches either name.
        /// The current process is excluded by Id, and null means none was found.
        /// </summary>
        private Process GetExistingAppProcess()
        {
            var proc = Process.GetCurrentProcess();
            var processName = proc.ProcessName.Replace(".vshost", "");

            return Process.GetProcesses().FirstOrDefault(x =>
                (x.ProcessName == processName || x.ProcessName == proc.ProcessName || x.ProcessName == $"{proc.ProcessName}.vshost") &&
                x.Id != proc.Id);
        }

        private async void VerificarUpdate()
        {
            try
            {
                await Task.Delay(3000);
                // The file-time value makes the update URL differ on every run.
                var url = $"{LinkConstants.UrlUpdateLauncher}?v={DateTime.Now.ToFileTime()}";
                log.Debug($"Verificando update em {url}");
                AutoUpdater.Start(url);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        private void DesativarDEP()
        {
            var cmd = "/c bcdedit /set nx OptIn";
            log.Debug($"Executando {cmd}");
            CmdHelper.RunCMD(cmd, true);

            var pathDEP = PathConstants.DirectoryBase + @"\DEP.bat";
            if (System.IO.File.Exists(pathDEP))
            {
                log.Debug($"Executando {pathDEP}");
                using var proc = new Process();
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                proc.StartInfo.FileName = pathDEP;
                proc.StartInfo.Verb = "runas";

                proc.Start();
                proc.WaitForExit();
            }
        }
    }
}
