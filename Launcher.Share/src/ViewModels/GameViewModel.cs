/*
 * Holds one game page's state for binding. LoadData fills it from the games and settings services
 * between two ToogleBlock calls, so the window and Enabled are switched off during the load and
 * back on afterwards. Settings is loaded before the patches because the Patch setter writes the
 * chosen patch's version into Settings.Versao. Each load creates a fresh GamesUpdate and passes it
 * to GetPatchs and GetNoticias. Status, Enabled, Patch, Patchs and Settings raise PropertyChanged
 * and the other properties do not; Links and Noticias report additions through their collections.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Share.Interfaces;
using log4net;
using Wpf.Ui.Controls;

namespace Launcher.Share.ViewModels
{
    public class GameViewModel : INotifyPropertyChanged
    {
        public readonly IMainWindow mainWindow;
        public readonly IGamesService gamesService;
        public readonly ISettingsService settingsService;
        public readonly ILog log;
        /// <summary>
        /// Fixed at construction; it selects the settings, assets, description, links and news
        /// loaded for this page.
        /// </summary>
        private readonly Games game;

        public event PropertyChangedEventHandler PropertyChanged;

        public GameViewModel(IMainWindow mainWindow, IGamesService gamesService, ISettingsService settingsService, Games game, ILog log)
        {
            this.mainWindow = mainWindow;
            this.gamesService = gamesService;
            this.settingsService = settingsService;
            this.game = game;
            this.log = log;
        }

        public async Task LoadData()
        {
            ToogleBlock();

            // Must come before Patch is set below, since the Patch setter writes into Settings.
            Settings = settingsService.GetSettings(game);
            // Asset paths follow the game name, e.g. /Assets/diablo2-banner.png.
            Banner = $"/Assets/{game}-banner.png";
            Logo = $"/Assets/{game}-logo.png";
            Update = new GamesUpdate();
            Noticias = new ObservableCollection<GamesNoticias>();
            Links = new ObservableCollection<GamesLinks>();
            Descricao = gamesService.GetDescricao(game);
            Status = gamesService.GetStatus(game);

            (string nome, string versao)[] patchs = await gamesService.GetPatchs(game, Update);

            Patchs = patchs.Select(x => new PatchItem(x.nome, x.versao)).ToArray();
            // Picks the patch whose name matches the saved Settings.Patch, else the first, else
            // null. With saved "X" and patches A(1) and X(2), Patch is X and Settings.Versao
            // becomes "2"; with no match it is A and "1".
            Patch = Patchs.FirstOrDefault(x => x.Nome == Settings.Patch) ?? Patchs.FirstOrDefault();

            // Items are added to the collections created above, so bindings see each addition.
            gamesService.GetLinks(game).ToList().ForEach(x => Links.Add(x));
            (await gamesService.GetNoticias(game, Update)).ToList().ForEach(x => Noticias.Add(x));

            ToogleBlock();
        }
        /// <summary>
        /// Each call toggles both the window block and Enabled. Enabled starts true, so calls must
        /// come in pairs for it to end up true.
        /// </summary>
        public void ToogleBlock()
        {
            mainWindow.ToogleBlock();
            Enabled = !Enabled;
        }

        public string Descricao { get; set; }
        public string Logo { get; set; }
        public string Banner { get; set; }
        public GamesUpdate Update { get; set; }
        public ObservableCollection<GamesLinks> Links { get; set; }
        public ObservableCollection<GamesNoticias> Noticias { get; set; }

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

        /// <summary>
        /// Starts true so the first ToogleBlock turns it off.
        /// </summary>
        private bool enabled = true;
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Enabled)));
            }
        }
        private PatchItem patch;
        public PatchItem Patch
        {
            get { return patch; }
            set
            {
                patch = value;
                // A null patch clears Settings.Versao.
                Settings.Versao = patch?.Versao;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Patch)));
            }
        }

        private PatchItem[] patchs;
        public PatchItem[] Patchs
        {
            get { return patchs; }
            set
            {
                patchs = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Patchs)));
            }
        }
        private SettingsViewModel settings;
        public SettingsViewModel Settings
        {
            get { return settings; }
            set
            {
                settings = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Settings)));
            }
        }
    }
    /// <summary>
    /// A patch choice by name and version, built from the tuples GetPatchs returns.
    /// </summary>
    public class PatchItem
    {
        public PatchItem(string nome, string versao)
        {
            Nome = nome;
            Versao = versao;
        }

        public string Nome { get; set; }
        public string Versao { get; set; }
    }
    /// <summary>
    /// A titled link with a WPF-UI symbol as its icon.
    /// </summary>
    public class GamesLinks
    {
        public GamesLinks(string titulo, string link, SymbolRegular icone)
        {
            Titulo = titulo;
            Link = link;
            Icone = icone;
        }

        public string Titulo { get; set; }
        public string Link { get; set; }
        public SymbolRegular Icone { get; set; }
    }
    /// <summary>
    /// One news entry; its properties raise no change notifications.
    /// </summary>
    public class GamesNoticias
    {
        public string Dia { get; set; }
        public string Titulo { get; set; }
        public string Texto { get; set; }
        public string Link { get; set; }
    }

    /// <summary>
    /// Created on each load; every property change here is notified, so bindings follow changes
    /// made by whoever holds the object.
    /// </summary>
    public class GamesUpdate : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string file;
        public string File
        {
            get { return file; }
            set
            {
                file = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(File)));
            }
        }

        private bool isDownload;
        public bool IsDownload
        {
            get { return isDownload; }
            set
            {
                isDownload = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsDownload)));
            }
        }
        private string download;
        public string Download
        {
            get { return download; }
            set
            {
                download = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Download)));
            }
        }

        private int completo;
        public int Completo
        {
            get { return completo; }
            set
            {
                completo = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Completo)));
            }
        }
    }
}
