/*
 * Sends messages to a single static log4net logger, choosing its level from LogSeverity. The
 * static constructor creates the logger and loads the log4net settings once, before the first
 * WriteLog call, and the private constructor prevents instances.
 */
namespace RSWinUtil
{
    public enum LogSeverity
    {
        Critical,
        Error,
        Warning,
        Info,
        Verbose,
        Fatal,
        warn
    }

    public class RSLogger
    {
        private static readonly log4net.ILog logger;

        private RSLogger()
        {

        }

        static RSLogger()
        {
            logger = log4net.LogManager.GetLogger(typeof(RSLogger));

            log4net.Config.DOMConfigurator.Configure();
        }

        public static void WriteLog(LogSeverity sev, string msg)
        {
            switch (sev)
            {
                // Critical and Fatal are logged at log4net's Error level, not Fatal.
                case LogSeverity.Critical:
                case LogSeverity.Fatal:
                    logger.Error(msg);
                    break;
                case LogSeverity.Error:
                    logger.Error(msg);
                    break;
                case LogSeverity.Warning:
                // Warning and warn are both written at log4net's Warn level.
                case LogSeverity.warn:
                    logger.Warn(msg);
                    break;
                case LogSeverity.Verbose:
                    logger.Debug(msg);
                    break;
                // Info, and any value not listed above, goes to the Info level.
                default:
                    logger.Info(msg);
                    break;

            }

        }

    }
}
