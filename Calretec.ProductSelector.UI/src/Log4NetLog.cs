/*
 * Wraps a named log4net logger behind the installer contracts' ILog. On Initialize it redirects
 * log4net output to a daily-rolling file in a folder under ComponentLocator.BasePath. Initialize
 * must run before messages reach that file, and GetBasePath returns null until then.
 */
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.Infrastructure;
using System.IO;

namespace Calretec.ProductSelector.UI
{
    public class Log4NetLog : Calretec.ProductSelector.InstallerContracts.ILog
    {
        private const string LogPath = "Product Selector";
        private readonly log4net.ILog _log;
        private string _basePath;

        public Log4NetLog()
        {
            _log = LogManager.GetLogger("Installation Logger");
        }

        public void Initialize()
        {
            _basePath = Path.Combine(ComponentLocator.BasePath, LogPath);

            if (!Directory.Exists(_basePath))
            {
                Directory.CreateDirectory(_basePath);
            }

            var hierarchy = (Hierarchy)LogManager.GetRepository();
            // Clearing the root appenders first stops a repeated Initialize from writing every
            // line twice.
            hierarchy.Root.RemoveAllAppenders();

            // MinimalLock holds the file only while writing, and ImmediateFlush writes each line
            // at once, so the log stays current if the process ends abruptly.
            var appender = new RollingFileAppender
            {
                AppendToFile = true,
                ImmediateFlush = true,
                DatePattern = "yyyyMMdd",
                RollingStyle = RollingFileAppender.RollingMode.Date,
                LockingModel = new FileAppender.MinimalLock(),
                File = Path.Combine(_basePath, "productselector.log")
            };

            var layout = new PatternLayout
            {
                ConversionPattern = "%-5p %d %5rms %-22.22c{1} %-18.18M - %m%n"
            };

            // log4net applies layout and appender settings only when ActivateOptions is called, so
            // both calls must follow the property setup.
            layout.ActivateOptions();
            appender.Layout = layout;
            appender.ActivateOptions();

            log4net.Config.BasicConfigurator.Configure(appender);
        }

        public string GetBasePath()
        {
            return _basePath;
        }

        public void Info(string message)
        {
            _log.Info(message);
        }

        public void Error(string message)
        {
            _log.Error(message);
        }
    }
}
