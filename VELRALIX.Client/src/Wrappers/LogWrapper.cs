/*
 * Sets up log4net in code for the whole process and exposes one shared logger that writes Info
 * lines. Init checks the directory, builds a layout, a file appender that rolls by date and, in an
 * interactive session, a console appender, and attaches them to the root. It records success in
 * IsInited; DeInit clears the flag and shuts the repository down.
 */
using System;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using VELRALIX.Client.Helpers;

namespace VELRALIX.Client.Wrappers
{
    public class LogWrapper
    {
        public static readonly ILog log = LogManager.GetLogger("");

        /// <summary>
        /// IsInited is static, so creating an instance resets the shared flag to false even after a
        /// successful Init.
        /// </summary>
        public LogWrapper()
        {
            IsInited = false;
        }

        public static bool IsInited { get; private set; }

        public static bool Init(string logDir)
        {
            if (string.IsNullOrEmpty(logDir))
            {
                IsInited = false;
                return IsInited;

            }
            // Any exception while building or activating the appenders is swallowed, and the
            // caller only sees false.
            try
            {
                ConfigureLogging(logDir);
                IsInited = true;
            }
            catch (Exception)
            {
                IsInited = false;
                return IsInited;
            }


            return IsInited;


        }

        public static void DeInit()
        {
            IsInited = false;
            LogManager.GetRepository().Shutdown();
        }

        public static void WriteLog(String sLogData)
        {
            log.Info(sLogData);
        }

        private static void ConfigureLogging(string logDir)
        {
            var lRepository = (Hierarchy)LogManager.GetRepository();


            var lPatternLayout = new PatternLayout
            {
                ConversionPattern = "[%d] [%t] %p %c - %m%n"
            };
            lPatternLayout.ActivateOptions();


            // GetFullDirectoryPath's result is joined straight to the base name with no separator
            // added. With StaticLogFileName false, the date pattern is appended to that name.
            var rollingFileAppender = new RollingFileAppender
            {
                File = string.Format("{0}Fg_Client", FileHelper.GetFullDirectoryPath(logDir)),
                AppendToFile = true,
                StaticLogFileName = false,
                RollingStyle = RollingFileAppender.RollingMode.Date,
                MaximumFileSize = "200KB",
                DatePattern = ".yyyy-MM-dd.\\tx\\t",
                LockingModel = new FileAppender.MinimalLock(),
                Layout = lPatternLayout
            };
            rollingFileAppender.ActivateOptions();
            lRepository.Root.AddAppender(rollingFileAppender);

            // Console output is added only when the process runs interactively, not as a service.
            if (Environment.UserInteractive)
            {
                var lConsoleAppender = new ConsoleAppender
                {
                    Layout = lPatternLayout,
                    Target = "Console.Out"
                };


                lConsoleAppender.ActivateOptions();
                lRepository.Root.AddAppender(lConsoleAppender);
            }

            lRepository.Root.Level = log4net.Core.Level.All;

            lRepository.Configured = true;
        }
    }
}
