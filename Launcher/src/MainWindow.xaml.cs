/*
 * Hosts the launcher's navigation shell and implements IMainWindow, so other code can navigate,
 * show dialogs and block the menu. The constructor applies the saved language and builds the
 * download and games services. It then writes version and directory into the shared settings
 * object and sets a MainWindowViewModel as DataContext. Finally it hides menu entries for games
 * not enabled in settings. Once content renders, WhenContentRendered opens the saved game's page.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using log4net;
using Wpf.Ui.Controls;
using Launcher.Core.Services;
using Launcher.Helper;
using Launcher.Share;
using Launcher.Share.Extensions;
using Launcher.Share.Interfaces;
using Launcher.Share.ViewModels;
using Launcher.View.Pages;

namespace Launcher
{
    public partial class MainWindow : FluentWindow, IMainWindow
    {
        /// <summary>
        /// Usable only after the constructor assigns DataContext; before that it is null.
        /// </summary>
        private MainWindowViewModel vm => (MainWindowViewModel)DataContext;

        private readonly ISettingsService settingsService;
        private readonly ILog log;
        private LauncherSettingsViewModel launcherSettingsViewModel;

        public MainWindow(ISettingsService settingsService, ILog log, LauncherSettingsViewModel launcherSettingsViewModel)
        {
            try
            {
                this.log = log;
                this.settingsService = settingsService;
                this.launcherSettingsViewModel = launcherSettingsViewModel;
                // If Idioma does not parse, idioma keeps the enum's default value, and that is
                // what gets applied. This runs before InitializeComponent, so the controls are
                // built after the culture change.
                Enum.TryParse(launcherSettingsViewModel.Idioma, true, out Linguagem idioma);
                LocaleHelper.SetLocaleCulture(idioma, log);

                log.Debug("Inicializando componentes");
                InitializeComponent();

                var downloadService = new DownloadService(log);
                var gamesService = new GamesService(this, downloadService, settingsService, log);

                // Must run before the view model is created. It fills Versao, Diretorio and
                // SettingsService on the same settings object the view model receives, then saves
                // it.
                GetVersion();

                DataContext = new MainWindowViewModel(this, gamesService, settingsService, log, launcherSettingsViewModel);

                ShowMenu();
            }
            catch (Exception e)
            {
                log.Error(e);
                // Rethrown after logging; App.OnStartup's catch then logs it again and shuts down.
                throw;
            }
        }

        /// <summary>
        /// Accepts both Portuguese and English labels for the new and options pages. An unknown
        /// name leaves the menu cleared and navigates nowhere.
        /// </summary>
        public void NavigateMenu(string page, object viewModel)
        {
            Menu.CleanMenu();
            switch (page)
            {
                case "Diablo II":
                    Menu.Navigate(typeof(Diablo2), viewModel);
                    break;
                case "Lineage II":
                    Menu.Navigate(typeof(Lineage2), viewModel);
                    break;
                case "Novo":
                case "New":
                    Menu.Navigate(typeof(Novo), viewModel);
                    break;
                case "Opções":
                case "Options":
                    Menu.Navigate(typeof(Opcoes), viewModel);
                    break;
            }
        }

        public void ToogleBlock()
        {
            Menu.ToogleBlock();
        }

        public async Task<ContentDialogResult> ShowDialogAsync(string title, object page, string closeButton, string secondButton = null)
        {
            var dialog = new ContentDialog(RootContentDialogPresenter)
            {
                Title = title,
                Content = page,
                CloseButtonText = closeButton
            };
            // Only a non-null second label adds the info-styled secondary button; otherwise the
            // dialog has just the close button.
            if (secondButton != null)
            {
                dialog.IsSecondaryButtonEnabled = true;
                dialog.SecondaryButtonText = secondButton;
                dialog.SecondaryButtonAppearance = ControlAppearance.Info;
            }

            return await dialog.ShowAsync();
        }

        public void ShowMenu()
        {
            // Reads settings from the service rather than the field, so the menu follows what was
            // last saved. Items without a Tag keep their current visibility.
            var settings = (LauncherSettingsViewModel)settingsService.GetSettings(Games.@default);

            foreach (NavigationViewItem item in Menu.MenuItems)
            {
                if (item.Tag != null)
                {
                    item.Visibility = settings.Games.Contains(item.Tag.ToString()) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        private void WhenContentRendered(object sender, EventArgs e)
        {
            NavigationViewItem menu = null;
            if (!string.IsNullOrEmpty(launcherSettingsViewModel.Game))
            {
                menu = Menu.MenuItems.Cast<NavigationViewItem>().FirstOrDefault(x => x.Tag?.ToString() == launcherSettingsViewModel.Game);
            }

            // Fallback when no game is saved or the saved one matches no item's tag.
            if (menu == null)
                menu = (NavigationViewItem)Menu.MenuItems[Menu.MenuItems.Count - 1];
            vm.NavigationMenuCommand.Execute(menu);
        }

        private void GetVersion()
        {
            launcherSettingsViewModel.Versao = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
            launcherSettingsViewModel.Diretorio = PathConstants.DirectoryBase;
            launcherSettingsViewModel.SettingsService = settingsService;
            settingsService.SetSettings(Games.@default, launcherSettingsViewModel);
        }
    }
}
