using System.Collections.Generic;
using System.Threading.Tasks;
using Launcher.Share.ViewModels;

namespace Launcher.Share.Interfaces
{
    public interface IDownloadService
    {
        Task<bool> ChecarUpdate(IEnumerable<FilesViewModel> arquivos, Games game, GamesUpdate games, bool baixar, bool install = false);
        Task Download(string Arquivo, string URL, GamesUpdate games);
    }
}
