using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Launcher.Core.Resources;
using Launcher.Core.Services;
using Launcher.Helper;
using Launcher.Share;
using Launcher.Share.Helper;
using Launcher.Share.ViewModels;
using Microsoft.Win32;
using Wpf.Ui.Controls;
using Xunit;

namespace Launcher.Tests
{
    public class JobTests
    {
        [Fact]
        public void LauncherSettingsAreCreatedAndComeBack()
        {
            Env.Game(Games.@default);
            var service = new SettingsService();

            var settings = (LauncherSettingsViewModel)service.GetSettings(Games.@default);
            Assert.True(File.Exists(PathConstants.DirectoryGameSettings + "default-settings.json"));
            settings.Game = "Diablo II";
            settings.Games.Add("Diablo II");
            settings.Idioma = nameof(Linguagem.English);
            settings.ModoDebug = true;
            service.SetSettings(Games.@default, settings);

            var saved = (LauncherSettingsViewModel)new SettingsService().GetSettings(Games.@default);
            Assert.Equal("Diablo II", saved.Game);
            Assert.Equal(new[] { "Diablo II" }, saved.Games);
            Assert.Equal("English", saved.Idioma);
            Assert.True(saved.ModoDebug);
        }

        [Fact]
        public void LocaleSwitchesTheLanguageStrings()
        {
            LocaleHelper.SetLocaleCulture(Linguagem.English, Env.Log);
            Assert.Equal("New", Language.novo);
            Assert.Equal("Options", Language.opcoes);

            LocaleHelper.SetLocaleCulture(Linguagem.Português, Env.Log);
            Assert.Equal("Novo", Language.novo);
            Assert.Equal("Opções", Language.opcoes);
        }

        [Fact]
        public void LogWritesToTheLogFolderAndDebugOnlyInDebugMode()
        {
            Env.Game(Games.@default);
            LogHelper.Configure();
            LogHelper.GetLog(false).Debug("hidden debug line");
            LogHelper.GetLog(false).Error("error line");
            LogHelper.GetLog(true).Debug("debug line");

            var file = PathConstants.DirectoryLog + string.Format(PathConstants.FileNameLog, DateTime.Now.ToString("yyyy-MM-dd"));
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                var text = reader.ReadToEnd();
                Assert.Contains("error line", text);
                Assert.Contains("debug line", text);
                Assert.DoesNotContain("hidden debug line", text);
            }
        }

        [Fact]
        public async Task GamePageLoadsFromTheServerAndFallsBackToTheGameFolder()
        {
            var directory = Env.Game(Games.diablo2);
            var settingsService = new SettingsService();
            var settings = settingsService.GetSettings(Games.diablo2);
            settings.Patch = "Beta";
            settingsService.SetSettings(Games.diablo2, settings);
            var window = new Window();
            var page = new GameViewModel(window, Env.Services(window, settingsService), settingsService, Games.diablo2, Env.Log);

            await page.LoadData();

            Assert.Equal(Language.descricao_diablo2, page.Descricao);
            Assert.Equal(Status.install, page.Status);
            Assert.Equal(new[] { "Classic 1.0", "Beta 2.0" }, page.Patchs.Select(x => $"{x.Nome} {x.Versao}"));
            Assert.Equal("Beta", page.Patch.Nome);
            Assert.Equal("2.0", page.Settings.Versao);
            Assert.Equal(5, page.Links.Count);
            Assert.Equal(new[] { "Patch 2.0 beta", "Classic 1.0" }, page.Noticias.Select(x => x.Titulo));
            Assert.True(page.Enabled);

            Directory.CreateDirectory(directory + "patch\\Local\\3.0");
            await Env.WithoutServer(async () => { await page.LoadData(); return 0; });

            Assert.Equal(Status.play, page.Status);
            Assert.Equal("Local 3.0", page.Patchs.Select(x => $"{x.Nome} {x.Versao}").Single());
            Assert.Empty(page.Noticias);
        }

        [Fact]
        public async Task CheckFindsMissingOrChangedFilesAndDownloadFetchesThem()
        {
            var directory = Env.Game(Games.diablo2);
            var games = Env.Services(new Window());
            var update = new GamesUpdate();

            Assert.False(await games.ChecarUpdate(Games.diablo2, "Classic", update, false, new Block()));
            Assert.True(await games.ChecarUpdate(Games.diablo2, "Classic", update, true, new Block()));
            Assert.True(await games.ChecarUpdate(Games.diablo2, "Classic", update, false, new Block()));
            Assert.True(File.Exists(directory + "Game.exe"));
            Assert.True(File.Exists(directory + "patch\\Classic\\1.0\\Patch_D2.mpq"));
            Assert.False(File.Exists(directory + "Patch_D2.mpq"));
            Assert.True(File.Exists(directory + "ReadMe.txt"));
            Assert.True(File.Exists(directory + "d2dx\\ReadMe.txt"));
            Assert.False(File.Exists(directory + "d2dx.cfg"));
            Assert.False(update.IsDownload);

            File.WriteAllText(directory + "Game.exe", "changed");
            Assert.False(await games.ChecarUpdate(Games.diablo2, "Classic", update, false, new Block()));
            Assert.True(await games.ChecarUpdate(Games.diablo2, "Classic", update, true, new Block(), true));
            Assert.True(await games.ChecarUpdate(Games.diablo2, "Classic", update, false, new Block()));
            Assert.True(File.Exists(directory + "d2dx.cfg"));
        }

        [Fact]
        public async Task BetaVersionIsLockedBehindItsCode()
        {
            var directory = Env.Game(Games.diablo2);
            var window = new Window { Code = "wrong" };
            var games = Env.Services(window);

            Assert.False(await games.ChecarUpdate(Games.diablo2, "Beta", new GamesUpdate(), true, new Block()));
            Assert.Equal(Language.codigo_avaliacao_texto, window.LastMessage);
            Assert.False(File.Exists(directory + "patch\\Beta\\2.0\\Patch_D2.mpq"));

            window.Code = "BETA-2026";
            Assert.True(await games.ChecarUpdate(Games.diablo2, "Beta", new GamesUpdate(), true, new Block()));
            Assert.Equal("BETA-2026", new SettingsService().GetSettings(Games.diablo2).CodigoBeta);
            Assert.True(File.Exists(directory + "patch\\Beta\\2.0\\Patch_D2.mpq"));

            var dialogs = window.Dialogs;
            Assert.True(await games.ChecarUpdate(Games.diablo2, "Beta", new GamesUpdate(), false, new Block()));
            Assert.Equal(dialogs, window.Dialogs);
        }

        [Fact]
        public void ConfigureAppliesTheDiablo2SettingsToTheGameFolderAndRegistry()
        {
            var directory = Env.Game(Games.diablo2);
            Directory.CreateDirectory(directory + "patch\\Classic\\1.0");
            void Write(string file, string text) => File.WriteAllText(directory + file, text);
            string Read(string file) => File.ReadAllText(directory + file);
            Write("glide3x_a.dll", "better graphics");
            Write("glide3x_s.dll", "plain");
            Write("_dsound.dll", "audio fix");
            Write("BaseMod_pt.mpq", "pt");
            Write("BaseMod_en.mpq", "english");
            Write("SGD2FreeRes_en.mpq", "english res");
            Write("_d2dx.cfg", "[window]\nnoclipcursor=true\n");
            Write("patch\\Classic\\1.0\\Patch_D2.mpq", "classic patch");
            Write("_maphack.dll", "maphack");
            Write("maphack_avancado.cfg", "advanced configuration");
            using (var realm = Registry.CurrentUser.CreateSubKey("Software\\Blizzard Entertainment\\Diablo II"))
                realm.SetValue("Preferred Realm", "Old");
            object Value(string key, string name) => Registry.CurrentUser.OpenSubKey(key).GetValue(name);
            var service = new SettingsService();
            var settings = (Diablo2SettingsViewModel)service.GetSettings(Games.diablo2);
            settings.MelhoresGraficos = settings.AjusteAudio = settings.BloquearCursor = true;
            settings.Idioma = nameof(Linguagem.English);
            settings.Patch = "Classic";
            settings.Versao = "1.0";
            settings.ModoMaphack = ModoMaphack.avancado;

            service.Configure(settings);

            Assert.Equal("better graphics", Read("glide3x.dll"));
            Assert.Equal("audio fix", Read("dsound.dll"));
            Assert.Equal("english", Read("BaseMod.mpq"));
            Assert.Equal("english res", Read("SGD2FreeRes.mpq"));
            Assert.Contains("noclipcursor=false", Read("d2dx.cfg"));
            Assert.Equal("classic patch", Read("Patch_D2.mpq"));
            Assert.Equal("maphack", Read("maphack.dll"));
            Assert.Equal("advanced configuration", Read("maphack.cfg"));
            Assert.Equal("Classic", Value("Software\\Blizzard Entertainment\\Diablo II", "Preferred Realm"));
            var layers = "Software\\Microsoft\\Windows NT\\CurrentVersion\\AppCompatFlags\\Layers";
            Assert.Equal("RUNASADMIN WINXPSP3", Value(layers, directory + "Game.exe"));

            Write("maphack.cfg", "my own");
            settings.ModoMaphack = ModoMaphack.personalizado;
            service.Configure(settings);
            Assert.Equal("my own", Read("maphack.cfg"));

            settings.Maphack = settings.AjusteAudio = settings.MelhoresGraficos = settings.CompatibilidadeXP = false;
            service.Configure(settings);
            Assert.False(File.Exists(directory + "maphack.dll"));
            Assert.False(File.Exists(directory + "dsound.dll"));
            Assert.Equal("plain", Read("glide3x.dll"));
            Assert.Equal("RUNASADMIN", Value(layers, directory + "Game.exe"));
        }

        [Fact]
        public async Task RemovingAGameDeletesItsFilesOnlyWhenConfirmed()
        {
            var directory = Env.Game(Games.diablo2);
            Directory.CreateDirectory(directory + "Save");
            File.WriteAllText(directory + "Save\\hero.d2s", "hero");
            var window = new Window { Answer = ContentDialogResult.None };
            var games = Env.Services(window);

            Assert.False(await games.DeletarJogo(Games.diablo2));
            Assert.True(File.Exists(directory + "Save\\hero.d2s"));
            Assert.Equal(string.Format(Language.deletar_jogo_mensagem, "Diablo II"), window.LastMessage);

            window.Answer = ContentDialogResult.Secondary;
            Assert.True(await games.DeletarJogo(Games.diablo2));
            Assert.Empty(Directory.GetFileSystemEntries(directory));
        }
    }
}
