using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Launcher.Core.Services;
using Launcher.Share;
using Launcher.Share.Interfaces;
using log4net;
using Wpf.Ui.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Launcher.Tests
{
    // The launcher's folder is the test's output folder (log4net.config lies there, as beside Launcher.exe);
    // the file server's stand-in serves the sample data on a free loopback port, reached through the proxy,
    // whose certificate, made for the stand-in alone, cert-sync trusts for this user.
    public static class Env
    {
        public static readonly string Proxy;
        public static readonly ILog Log = LogManager.GetLogger(typeof(Env));

        static Env()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var server = FileServer.Program.Start(0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www"));
            Proxy = $"http://127.0.0.1:{((IPEndPoint)server.LocalEndpoint).Port}";
            Environment.SetEnvironmentVariable("https_proxy", Proxy);
            Process.Start("cert-sync", "--quiet --user files.gamehub.example.crt").WaitForExit();
        }

        public static string Game(Games game)
        {
            var directory = PathConstants.GetDirectoryGame(game);
            if (Directory.Exists(directory))
                Directory.Delete(directory, true);
            File.Delete(PathConstants.DirectoryGameSettings + string.Format(PathConstants.FileNameGameSettings, game));
            return directory;
        }

        public static GamesService Services(IMainWindow window, ISettingsService settings = null)
        {
            return new GamesService(window, new DownloadService(Log), settings ?? new SettingsService(), Log);
        }

        public static async Task<T> WithoutServer<T>(Func<Task<T>> action)
        {
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            closed.Stop();
            Environment.SetEnvironmentVariable("https_proxy", $"http://127.0.0.1:{((IPEndPoint)closed.LocalEndpoint).Port}");
            try { return await action(); }
            finally { Environment.SetEnvironmentVariable("https_proxy", Proxy); }
        }
    }

    // The launcher's window as a person answers it: the dialog's second button or not, and a code typed
    // into the beta lock (whose DataContext Bloqueio sets to the text).
    public class Window : IMainWindow
    {
        public ContentDialogResult Answer;
        public string Code;
        public int Dialogs;
        public string LastMessage;

        public void NavigateMenu(string page, object viewModel) { }
        public void ToogleBlock() { }
        public void ShowMenu() { }

        public Task<ContentDialogResult> ShowDialogAsync(string title, object page, string closeButton, string secondButton = null)
        {
            Dialogs++;
            if (page is Block block) block.DataContext = Code;
            else LastMessage = (string)page;
            return Task.FromResult(Answer);
        }
    }

    public class Block
    {
        public object DataContext { get; set; }
    }
}
