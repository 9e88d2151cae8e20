/*
 * Data holder pairing a version string with a code.
 */
namespace Launcher.Share.ViewModels
{
    public class BetaViewModel
    {
        public string Versao { get; set; }
        public string Code { get; set; }
    }
}
