/*
 * Contract for checking a game's file list against an update and for downloading single files,
 * each call given a GamesUpdate.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Launcher.Share.ViewModels;

namespace Launcher.Share.Interfaces
{
    public interface IDownloadService
    {
        Task<bool> ChecarUpdate(IEnumerable<FilesViewModel> arquivos, Games game, GamesUpdate update, bool baixar, bool install = false);
        Task Download(string arquivo, string url, GamesUpdate update);
    }
}
