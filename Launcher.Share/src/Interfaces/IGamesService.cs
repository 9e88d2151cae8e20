/*
 * Contract for per-game operations, each taking the Games value it acts on; the news, update and
 * patch queries are asynchronous and also receive a GamesUpdate.
 */
using Launcher.Share.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Launcher.Share.Interfaces
{
    public interface IGamesService
    {
        Task<IEnumerable<GamesNoticias>> GetNoticias(Games game, GamesUpdate update);
        IEnumerable<GamesLinks> GetLinks(Games game);
        /// <summary>
        /// download and install are independent flags, and install is false unless the caller
        /// passes it.
        /// </summary>
        Task<bool> ChecarUpdate(Games game, string patchName, GamesUpdate update, bool download, object ucBlock, bool install = false);
        Status GetStatus(Games game);
        string GetDescricao(Games game);
        bool VerificarJogoAberto(Games game);
        void RegistrarGateway(Games game);
        Task<bool> DeletarJogo(Games game);
        Task<(string patchName, string version)[]> GetPatchs(Games game, GamesUpdate update);
    }
}
