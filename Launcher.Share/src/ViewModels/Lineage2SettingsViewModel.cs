/*
 * Lineage II settings, adding nothing to the shared settings.
 */
namespace Launcher.Share.ViewModels 
{
    public class Lineage2SettingsViewModel : SettingsViewModel
    {
    }
}
