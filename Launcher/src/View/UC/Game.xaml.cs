/*
 * User control that loads its GameViewModel whenever its DataContext changes, logging any load
 * failure through that view model's log.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Controls;
using Launcher.Share.ViewModels;

namespace Launcher.View.UC
{
    public partial class Game : UserControl
    {
        private GameViewModel gameViewModel;

        public Game()
        {
            InitializeComponent();
        }

        private async void GameContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            gameViewModel = (GameViewModel)DataContext;
            try
            {
                // ConfigureAwait(false) lets the continuation, including the catch, run off the UI
                // thread.
                await gameViewModel.LoadData().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                gameViewModel.log.Error(ex);
            }
        }
    }
}
