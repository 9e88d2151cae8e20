/*
 * When its LauncherSettingsViewModel context arrives, the options page fills the language and game
 * lists. Each change writes the whole view model back under Games.@default through its settings
 * service. A language change also restarts the application, and a link opens the log folder.
 */
using Launcher.Share;
using Launcher.Share.ViewModels;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Launcher.View.Pages
{
    /// <summary>
    /// Interação lógica para Opcoes.xam
    /// </summary>
    public partial class Opcoes : Page
    {
        private LauncherSettingsViewModel vm => (LauncherSettingsViewModel)DataContext;
        public Opcoes()
        {
            InitializeComponent();
        }
        private void OpcoesDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ComboBoxIdioma.ItemsSource = new Linguagem[] { Linguagem.Português, Linguagem.English }.Select(x => new ComboBoxItem() { Content = x }).ToList();
            // With no saved language the list shows English; setting Text selects the matching
            // item, which raises a selection change with nothing removed.
            ComboBoxIdioma.Text = vm.Idioma ?? Linguagem.English.ToString();
            // A null Games list leaves the game combo without items.
            ComboBoxGame.ItemsSource = vm.Games?.Select(x => new ComboBoxItem() { Content = x }).ToList();
            ComboBoxGame.Text = vm.Game;
        }

        private void ComboBoxGameSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                var item = comboBox.SelectedItem as ComboBoxItem;
                if (item != null)
                {
                    // No RemovedItems check here, so the selection made while populating also
                    // saves the settings.
                    vm.Game = item.Content.ToString();
                    vm.SettingsService.SetSettings<LauncherSettingsViewModel>(Games.@default, vm);
                }
            }
        }

        private void ComboBoxIdiomaSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty RemovedItems marks the initial selection made while populating, so only a
            // later change saves and restarts.
            if (e.RemovedItems.Count > 0)
            {
                var comboBox = sender as ComboBox;
                if (comboBox != null)
                {
                    var item = comboBox.SelectedItem as ComboBoxItem;
                    if (item != null)
                    {
                        vm.Idioma = item.Content.ToString();
                        vm.SettingsService.SetSettings<LauncherSettingsViewModel>(Games.@default, vm);

                        // A new instance is started from the executing assembly's file before this
                        // one shuts down.
                        Process.Start(Application.ResourceAssembly.Location);
                        Application.Current.Shutdown();
                    }
                }
            }
        }

        private void CheckBoxModoDebug_Checked(object sender, RoutedEventArgs e)
        {
            vm.SettingsService.SetSettings<LauncherSettingsViewModel>(Games.@default, vm);
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var diretorioLog = PathConstants.DirectoryLog;
            if (Directory.Exists(diretorioLog))
            {
                // A missing log folder is silently ignored.
                Process.Start(diretorioLog);
            }
        }
    }
}
