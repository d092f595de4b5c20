namespace RSWinUtil
{
    public enum LogSeverity
    {
        Critical,
        Error,
        Warning,
        Info,
        Verbose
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
                case LogSeverity.Critical:
                    logger.Error(msg);
                    break;
                case LogSeverity.Error:
                    logger.Error(msg);
                    break;
                case LogSeverity.Warning:
                    logger.Warn(msg);
                    break;
                case LogSeverity.Verbose:
                    logger.Debug(msg);
                    break;
                default:
                    logger.Info(msg);
                    break;

            }

        }

    }
}
