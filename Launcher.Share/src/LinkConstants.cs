/*
 * Builds server file URLs by putting the enum name and a file name into the template, e.g. diablo2
 * and update.json; the launcher update URL is fixed.
 */
namespace Launcher.Share
{
    public static class LinkConstants
    {
        public static readonly string UrlServerFile = "https://files.gamehub.example/{0}/{1}";
        public static readonly string UrlUpdateLauncher = "https://files.gamehub.example/update.xml";

        public static string FileNameNoticias(Games game) => string.Format(UrlServerFile, game, "noticias.json");
        public static string FileNameUpdate(Games game) => string.Format(UrlServerFile, game, "update.json");
        public static string FileNameBeta(Games game) => string.Format(UrlServerFile, game, "beta.json");
    }
}
