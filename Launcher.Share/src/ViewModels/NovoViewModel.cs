/*
 * Builds the page that lists games to add or remove, one card per game, and saves the launcher's
 * game list when a card's button is used. A card's status is play when the launcher list holds its
 * description, and install otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Launcher.Share.Commands;
using Launcher.Share.Extensions;
using Launcher.Share.Interfaces;
using Launcher.Share.ViewModels;
using log4net;
using Wpf.Ui.Controls;

namespace Launcher.Share.ViewModels
{
    public class NovoViewModel
    {
        public NovoViewModel(IMainWindow mainWindow, IGamesService gamesService, ISettingsService settingsService, IEnumerable<Games> games, LauncherSettingsViewModel launcherSettingsViewModel)
        {
            // Replaces a null list so the status check and the card commands below have a list to
            // work on.
            launcherSettingsViewModel.Games = launcherSettingsViewModel.Games ?? new List<string>();

            // Card text is cut to the first 100 characters of the description, with ... appended.
            Games = new ObservableCollection<NovoGamesViewModel>(games.Select(x => new NovoGamesViewModel(mainWindow, gamesService, settingsService, launcherSettingsViewModel)
            {
                Titulo = x.GetEnumDescription(),
                Logo = $"/Assets/{x}-logo.png",
                Descricao = gamesService.GetDescricao(x).Substring(0, 100) + "...",
                Status = launcherSettingsViewModel.Games.Any(e => e == x.GetEnumDescription()) ? Status.play : Status.install
            }).ToList());
        }

        public ObservableCollection<NovoGamesViewModel> Games { get; set; }
    }

    public class NovoGamesViewModel
    {
        public NovoGamesViewModel(IMainWindow mainWindow, IGamesService gamesService, ISettingsService settingsService, LauncherSettingsViewModel launcherSettingsViewModel)
        {
            // The lambda is async, so Command.Execute returns at its first await, before deletion
            // finishes.
            PlayCommand = new Command<Wpf.Ui.Controls.Button>(async button =>
            {
                // The button's DataContext is the card, which supplies the title and status.
                if (button.DataContext is NovoGamesViewModel viewModel)
                {
                    button.IsEnabled = false;
                    if (viewModel.Status == Status.play)
                    {
                        // Maps the title back to the enum through FindEnumByDescription; only the
                        // receiver's type matters.
                        var jogo = Games.@default.FindEnumByDescription(viewModel.Titulo);

                        // When deletion reports false, the button is re-enabled and the list stays
                        // unchanged.
                        if (!await gamesService.DeletarJogo(jogo))
                        {
                            button.IsEnabled = true;
                            return;
                        }

                        // Removes every copy of the title.
                        launcherSettingsViewModel.Games.RemoveAll(x => x == viewModel.Titulo);
                    }
                    else
                    {
                        launcherSettingsViewModel.Games.Add(viewModel.Titulo);
                    }

                    // After either change the launcher settings are saved under Games.@default,
                    // then the menu is shown.
                    settingsService.SetSettings<LauncherSettingsViewModel>(Games.@default, launcherSettingsViewModel);
                    mainWindow.ShowMenu();
                }
            });
        }
        public ICommand PlayCommand { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Titulo { get; set; }
        public string Descricao { get; set; }
        public string Logo { get; set; }

        private Status status;

        public Status Status
        {
            get { return status; }
            set
            {
                status = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Status)));
            }
        }
    }
}
