/*
 * Static hub that sends error lists to a single registered publisher, or writes them to the log
 * when no publisher is set. The boolean result means continue (true) or stop (false).
 */
using System;
using System.Reflection;

namespace Welroren.MDA.Core
{
    /// <summary>
    /// 错误发布服务: 交给注册的错误发布者(界面层的 ErrorPublisher), 未注册时写入日志.
    /// 返回 true 继续(用户忽略了错误), 否则停止.
    /// </summary>
    public static class ErrorService
    {
        private static IErrorPublisher FPublisher;

        /// <summary>
        /// 注册错误发布者, 返回先前注册的发布者
        /// </summary>
        public static IErrorPublisher Register(IErrorPublisher publisher)
        {
            // The previous publisher is returned so a caller can restore it later.
            IErrorPublisher result = FPublisher;
            FPublisher = publisher;
            return result;
        }

        public static bool Publish(TDataError errors)
        {
            // An empty list counts as nothing to report, so processing continues.
            if (errors.Count == 0)
                return true;
            if (FPublisher != null)
                return FPublisher.Publish(errors);
            // With no publisher, each error is logged as "Level Content" and the caller is told to
            // stop.
            foreach (ErrorInfo info in errors)
                LoggingService.Error(string.Format("{0} {1}", info.Level, info.Content));
            return false;
        }

        /// <summary>
        /// 发布错误, 用户可由 processHandler 转到出错处(发布者有此重载时)
        /// </summary>
        public static bool Publish(TDataError errors, ErrorProcessEventHandler processHandler)
        {
            if (FPublisher != null && errors.Count > 0)
            {
                // Uses reflection to look for a public Publish(TDataError,
                // ErrorProcessEventHandler) on the publisher's runtime type; if there is none, it
                // falls back to the plain overload.
                MethodInfo method = FPublisher.GetType().GetMethod("Publish", new Type[] { typeof(TDataError), typeof(ErrorProcessEventHandler) });
                if (method != null)
                    return (bool)method.Invoke(FPublisher, new object[] { errors, processHandler });
            }
            return Publish(errors);
        }

        public static bool Publish(Exception ex)
        {
            // The exception is logged in every case. It is then wrapped as a single
            // Exception-level error for the publisher.
            LoggingService.Error(ex.Message, ex);
            if (FPublisher == null)
                return false;
            TDataError errors = new TDataError();
            errors.Add(ex.Message, ErrorLevel.Exception);
            return FPublisher.Publish(errors);
        }
    }
}
