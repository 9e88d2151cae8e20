/*
 * Sets up log4net from log4net.config in the base directory and hands out one shared logger.
 */
using System.IO;
using log4net;

namespace Launcher.Share.Helper
{
    public static class LogHelper
    {
        public static void Configure()
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(PathConstants.DirectoryBase, "log4net.config")));
        }

        /// <summary>
        /// Each call sets the global root level to Debug or Error, so the last caller wins; the
        /// logger is named after the empty Logger class.
        /// </summary>
        public static ILog GetLog(bool isDebug)
        {
            ((log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository()).Root.Level = isDebug ? log4net.Core.Level.Debug : log4net.Core.Level.Error;
            ((log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository()).RaiseConfigurationChanged(System.EventArgs.Empty);

            return LogManager.GetLogger(typeof(Logger));
        }
    }
    public class Logger
    {
    }
}
