/*
 * Reports the outcome as a bool; arquivos is params, so zero or more names may be passed.
 */
using Launcher.Share.ViewModels;
using System.Threading.Tasks;

namespace Launcher.Share.Interfaces
{
    public interface IZipService
    {
        Task<bool> Unzip(string pasta, GamesUpdate update, params string[] arquivos);
    }
}
