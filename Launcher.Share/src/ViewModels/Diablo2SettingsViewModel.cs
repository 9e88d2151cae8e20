/*
 * Diablo II settings on top of the shared ones; CompatibilidadeXP and Maphack default to true and
 * the other flags to false.
 */
namespace Launcher.Share.ViewModels
{
    public class Diablo2SettingsViewModel : SettingsViewModel
    {
        public bool MelhoresGraficos { get; set; }
        public ModoExibicao ModoExibicao { get; set; }
        public bool BloquearCursor { get; set; }
        public bool CompatibilidadeXP { get; set; } = true;
        public bool AjusteAudio { get; set; }
        public bool Maphack { get; set; } = true;
        public ModoMaphack ModoMaphack { get; set; }

    }
}
