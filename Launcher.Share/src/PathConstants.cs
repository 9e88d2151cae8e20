/*
 * Paths under the working directory, captured once at type load, so later changes to the current
 * directory do not move them. Directories end with a backslash so names can be appended directly,
 * and the FileName values are {0} templates. GetDirectoryGame(Games.diablo2) gives the base plus
 * \diablo2\.
 */
using System.IO;

namespace Launcher.Share
{
    public static class PathConstants
    {
        public static readonly string DirectoryBase = Directory.GetCurrentDirectory();
        public static readonly string DirectoryLog = DirectoryBase + "\\log\\";
        public static readonly string FileNameLog = "log-{0}.txt";

        public static readonly string DirectoryGameSettings = DirectoryBase + "\\config\\";
        public static readonly string FileNameGameSettings = "{0}-settings.json";
        public static readonly string DirectoryUpdate = DirectoryBase + "\\update\\";
        public static readonly string DirectoryNews = DirectoryBase + "\\news\\";
        public static readonly string FileNameNews = "{0}-news.json";

        public static string GetDirectoryGame(Games game) => $"{DirectoryBase}\\{game.ToString()}\\";
    }
}
