/*
 * Exposes one navigation command that picks a page from the clicked item's text and passes a view
 * model to the main window's NavigateMenu.
 */
using System.Linq;
using System.Windows.Input;
using Launcher.Share.Commands;
using Launcher.Share.Interfaces;
using log4net;
using Wpf.Ui.Controls;

namespace Launcher.Share.ViewModels
{
    public class MainWindowViewModel
    {
        public MainWindowViewModel(IMainWindow mainWindow, IGamesService gamesService, ISettingsService settingsService, ILog log,
            LauncherSettingsViewModel launcherSettingsViewModel)
        {
            // Command<T> runs this only when the parameter is a NavigationViewItem.
            NavigationMenuCommand = new Command<NavigationViewItem>(navigationItem =>
            {
                // Matching uses the item's displayed text, so the Portuguese and English labels
                // below both map to the same page.
                string pageName = navigationItem.Content.ToString();

                switch (pageName)
                {
                    case "Diablo II":
                        // Each click builds a new GameViewModel, whereas the Options page reuses
                        // the shared launcher settings instance.
                        GameViewModel diablo2GameViewModel = new GameViewModel(mainWindow, gamesService, settingsService, Games.diablo2, log);

                        mainWindow.NavigateMenu(pageName, diablo2GameViewModel);
                        break;

                    case "Lineage II":
                        GameViewModel lineage2GameViewModel = new GameViewModel(mainWindow, gamesService, settingsService, Games.lineage2, log);

                        mainWindow.NavigateMenu(pageName, lineage2GameViewModel);
                        break;
                    case "Novo":
                    case "New":
                        // Every game except @default is offered on the New page.
                        var jogos = ((Games[])System.Enum.GetValues(typeof(Games))).Where(x => x != Games.@default);
                        NovoViewModel novoViewModel = new NovoViewModel(mainWindow, gamesService, settingsService, jogos, launcherSettingsViewModel);

                        mainWindow.NavigateMenu(pageName, novoViewModel);
                        break;
                    case "Opções":
                    case "Options":
                        mainWindow.NavigateMenu(pageName, launcherSettingsViewModel);
                        break;
                }

                // Runs even when no case matched, so an unknown item is still marked active
                // without any navigation.
                navigationItem.IsActive = true;
            });
        }

        public ICommand NavigationMenuCommand { get; private set; }
    }
}
