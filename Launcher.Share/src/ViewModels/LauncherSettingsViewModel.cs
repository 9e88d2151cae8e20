/*
 * Launcher-wide settings. SettingsService is excluded from JSON, and Games holds the descriptions
 * of the games that have been added.
 */
using System.Collections.Generic;
using Launcher.Share.Interfaces;
using Newtonsoft.Json;

namespace Launcher.Share.ViewModels
{
    public class LauncherSettingsViewModel : SettingsViewModel
    {
        [JsonIgnore]
        public ISettingsService SettingsService;
        public string Game { get; set; }
        public List<string> Games { get; set; } = new List<string>();
    }
}
