/*
 * Edits Diablo II settings in a separate window. The constructor fills the language combo with
 * three languages, binds the given view model and copies it into the controls. Saving copies the
 * display mode and language back, stores the view model under Games.diablo2, passes it to
 * Configure and closes. The better-graphics checkbox controls whether fullscreen and the cursor
 * option are available.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Wpf.Ui.Controls;
using Launcher.Share;
using Launcher.Share.Interfaces;
using Launcher.Share.ViewModels;

namespace Launcher.View.Pages
{
    public partial class Diablo2Settings : FluentWindow
    {
        private ISettingsService settingsService;
        public Diablo2Settings(ISettingsService settingsService, Diablo2SettingsViewModel vm)
        {
            InitializeComponent();
            ComboBoxIdioma.ItemsSource = new[] { Linguagem.Português, Linguagem.English, Linguagem.Spanish }.Select(x => new ComboBoxItem() { Content = x }).ToList();
            this.settingsService = settingsService;
            DataContext = vm;
            LoadData();
        }

        public void LoadData()
        {
            var vm = (Diablo2SettingsViewModel)DataContext;

            if (vm.ModoExibicao == ModoExibicao.janela)
            {
                RadioButtonJanela.IsChecked = true;
            }
            else
            {
                RadioButtonTelaCheia.IsChecked = true;
            }

            switch (vm.ModoExibicao)
            {
                case ModoExibicao.janela:
                    RadioButtonJanela.IsChecked = true;
                    break;
                case ModoExibicao.telacheia:
                    RadioButtonTelaCheia.IsChecked = true;
                    break;
            }

            // Runs after the display mode is set, so when MelhoresGraficos is false it overrides a
            // saved fullscreen mode with window mode.
            LoadMelhoresGraficos(vm.MelhoresGraficos);

            // A null language falls back to Português.
            ComboBoxIdioma.Text = vm.Idioma ?? Linguagem.Português.ToString();
        }

        private void ButtonSavarClick(object sender, RoutedEventArgs e)
        {
            var vm = (Diablo2SettingsViewModel)DataContext;

            vm.ModoExibicao = RadioButtonJanela.IsChecked.Value ? ModoExibicao.janela : ModoExibicao.telacheia;
            vm.Idioma = ComboBoxIdioma.Text;

            settingsService.SetSettings(Games.diablo2, vm);

            settingsService.Configure(vm);

            Close();
        }

        private void ButtonVoltarClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MelhoresGraficosChecked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox chk) LoadMelhoresGraficos(chk.IsChecked.Value);
        }

        /// <summary>
        /// True only re-enables fullscreen and cursor, leaving their checks as they are. False
        /// forces window mode, clears the fullscreen and cursor checks, and disables both.
        /// </summary>
        private void LoadMelhoresGraficos(bool check)
        {
            if (check)
            {
                RadioButtonTelaCheia.IsEnabled = true;
                CheckBoxCursor.IsEnabled = true;
            }
            else
            {
                RadioButtonJanela.IsChecked = true;
                RadioButtonTelaCheia.IsChecked = false;
                CheckBoxCursor.IsChecked = false;
                RadioButtonTelaCheia.IsEnabled = false;
                CheckBoxCursor.IsEnabled = false;
            }
        }
    }
}
