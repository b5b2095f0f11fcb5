/*
 * Sends log messages through one process-wide ILoggingService held by ServiceManager. The static
 * LoggingService methods forward to whatever is registered, and with nothing registered the getter
 * creates a console logger on first use.
 */
using System;

namespace Welroren.MDA.Core
{
    /// <summary>
    /// 日志服务接口
    /// </summary>
    public interface ILoggingService
    {
        void Info(object message);
        void Error(object message, Exception exception);
    }

    /// <summary>
    /// 服务管理: 程序启动时注册日志服务(例如 log4netLoggingService), 未注册时写到控制台
    /// </summary>
    public static class ServiceManager
    {
        private static ILoggingService loggingService;

        public static ILoggingService LoggingService
        {
            // Setting null makes the next read create a fresh console logger, so this getter never
            // returns null.
            get { return loggingService ?? (loggingService = new ConsoleLoggingService()); }
            set { loggingService = value; }
        }

        private class ConsoleLoggingService : ILoggingService
        {
            public void Info(object message)
            {
                Console.WriteLine("{0:HH:mm:ss} INFO  {1}", DateTime.Now, message);
            }

            public void Error(object message, Exception exception)
            {
                // Errors go to standard error, with the exception's text on a new line after the
                // message when one is given.
                Console.Error.WriteLine("{0:HH:mm:ss} ERROR {1}{2}", DateTime.Now, message, exception == null ? "" : Environment.NewLine + exception);
            }
        }
    }

    /// <summary>
    /// 日志: 交给 ServiceManager.LoggingService
    /// </summary>
    public static class LoggingService
    {
        public static void Info(object message)
        {
            ServiceManager.LoggingService.Info(message);
        }

        public static void InfoFormatted(string format, params object[] args)
        {
            // The format is expanded here, before the logger is called, so args follow
            // string.Format rules.
            Info(string.Format(format, args));
        }

        public static void Error(object message)
        {
            ServiceManager.LoggingService.Error(message, null);
        }

        public static void Error(object message, Exception exception)
        {
            ServiceManager.LoggingService.Error(message, exception);
        }

        public static void ErrorFormatted(string format, params object[] args)
        {
            Error(string.Format(format, args));
        }
    }
}
