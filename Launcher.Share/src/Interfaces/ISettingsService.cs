/*
 * Reads and writes per-game settings; every other member takes a Diablo2SettingsViewModel and
 * returns void.
 */
using Launcher.Share.ViewModels;

namespace Launcher.Share.Interfaces
{
    public interface ISettingsService
    {
        SettingsViewModel GetSettings(Games game);
        /// <summary>
        /// T has no constraint, so any model type, including value types, can be passed.
        /// </summary>
        void SetSettings<T>(Games game, T model);
        void Configure(Diablo2SettingsViewModel settings);
        void Maphack(Diablo2SettingsViewModel settings);
        void MelhoresGraficos(Diablo2SettingsViewModel settings);
        void AjusteAudio(Diablo2SettingsViewModel settings);
        void Linguagem(Diablo2SettingsViewModel settings);
        void CompatibilidadeXP(Diablo2SettingsViewModel settings);
        void BloquearCursor(Diablo2SettingsViewModel settings);
    }
}
