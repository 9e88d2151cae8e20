/*
 * Groups a file list with a list of patches, each patch having its own files.
 */
using System.Collections.Generic;

namespace Launcher.Share.ViewModels
{
    public class FilesUpdateViewModel
    {
        public IEnumerable<FilesViewModel> Arquivos { get; set; }
        public IEnumerable<PatchViewModel> Patchs { get; set; }
    }
}
