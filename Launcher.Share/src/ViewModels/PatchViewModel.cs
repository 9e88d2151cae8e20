/*
 * A named, versioned patch with the files it contains.
 */
using System.Collections.Generic;

namespace Launcher.Share.ViewModels
{
    public class PatchViewModel
    {
        public string Nome { get; set; }
        public string Versao { get; set; }
        public IEnumerable<FilesViewModel> Arquivos { get; set; }
    }
}
