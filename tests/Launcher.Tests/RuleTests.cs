/*
 * Tests the launcher's update check, settings loading, enum description lookup and async command
 * error handling. Each update test prepares a game folder through Env and runs DownloadService or
 * the service wrapper against one FilesViewModel. The remaining tests call SettingsService, the
 * enum extensions and AsyncCommand directly.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Launcher.Core.Services;
using Launcher.Share;
using Launcher.Share.Commands;
using Launcher.Share.Extensions;
using Launcher.Share.ViewModels;
using Xunit;

namespace Launcher.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Wraps one file in an array and checks it as a Diablo II file with a fresh GamesUpdate;
        /// download decides whether out-of-date files are fetched, and the result tells whether the
        /// file counted as up to date.
        /// </summary>
        private static Task<bool> Check(FilesViewModel file, bool download = false)
        {
            return new DownloadService(Env.Log).ChecarUpdate(new[] { file }, Games.diablo2, new GamesUpdate(), download);
        }

        // The local file holds "local": 5 bytes, MD5 f5ddaf0ca7929578b408c909429f68f2.
        [Theory]
        [InlineData("local.dll", 99, "other", true, true)]
        [InlineData("local.mpq", 5, "other", false, true)]
        [InlineData("local.mpq", 6, "f5ddaf0ca7929578b408c909429f68f2", false, false)]
        [InlineData("local.avi", 5, "other", false, true)]
        [InlineData("local.dll", 5, null, false, true)]
        [InlineData("local.dll", 5, "other", false, false)]
        [InlineData("local.dll", 99, "f5ddaf0ca7929578b408c909429f68f2", false, true)]
        public async Task FilesAreComparedBySizeOrMd5(string file, long size, string checksum, bool ignore, bool upToDate)
        {
            var directory = Env.Game(Games.diablo2);
            Directory.CreateDirectory(directory);
            File.WriteAllText(directory + file, "local");

            Assert.Equal(upToDate, await Check(new FilesViewModel { Arquivo = file, Size = size, Checksum = checksum, IgnoreUpdateFile = ignore }));
        }

        [Fact]
        public async Task FileOutsideTheGameFolderIsSkipped()
        {
            Env.Game(Games.diablo2);
            // The relative ".." path points one level above the game folder.
            var outside = new FilesViewModel { Arquivo = "..\\outside.exe", URL = "http://files.gamehub.example/diablo2/Game.exe" };

            // The check is expected to report true both with and without download, and no file may
            // appear outside the folder.
            Assert.True(await Check(outside));
            Assert.True(await Check(outside, true));
            Assert.False(File.Exists(PathConstants.DirectoryBase + "\\outside.exe"));
        }

        [Fact]
        public async Task NoUpdateFileOnTheServerLetsTheGameStart()
        {
            Env.Game(Games.diablo2);

            // With no server reachable, the check is expected to return true so the game can still
            // start.
            Assert.True(await Env.WithoutServer(() => Env.Services(new Window()).ChecarUpdate(Games.diablo2, "Classic", new GamesUpdate(), false, new Block())));
        }

        [Fact]
        public void EmptySettingsFileIsCreatedAgain()
        {
            Env.Game(Games.lineage2);
            Directory.CreateDirectory(PathConstants.DirectoryGameSettings);
            // An empty JSON file stands for a corrupt settings file.
            File.WriteAllText(PathConstants.DirectoryGameSettings + "lineage2-settings.json", "");

            var settings = new SettingsService().GetSettings(Games.lineage2);

            // Instead of failing, the service is expected to return fresh Lineage II settings
            // pointing at the game folder.
            Assert.IsType<Lineage2SettingsViewModel>(settings);
            Assert.Equal(PathConstants.GetDirectoryGame(Games.lineage2), settings.Diretorio);
        }

        [Fact]
        public void EnumsAreFoundByTheirDescription()
        {
            Assert.Equal(Games.lineage2, Games.@default.FindEnumByDescription("Lineage II"));
            // An unknown description falls back to the enum value the call is made on.
            Assert.Equal(Games.@default, Games.@default.FindEnumByDescription("Unknown"));
            Assert.Equal(new[] { "Diablo II", "Lineage II" }, Games.@default.GetListEnumDescription());
        }

        [Fact]
        public async Task AsyncCommandHandsItsErrorToTheHandler()
        {
            var handler = new Handler();
            ICommand command = new AsyncCommand(() => Task.Run(() => throw new InvalidOperationException("failed")), null, handler);

            // Execute returns void, so the exception can only be observed through the handler.
            command.Execute(null);

            Assert.Equal("failed", (await handler.Error.Task).Message);
        }

        private class Handler : IErrorHandler
        {
            public readonly TaskCompletionSource<Exception> Error = new TaskCompletionSource<Exception>();

            /// <summary>
            /// TrySetResult keeps only the first error and does not throw if another one arrives.
            /// </summary>
            public void HandleError(Exception ex) => Error.TrySetResult(ex);
        }
    }
}
