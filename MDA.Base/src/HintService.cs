/*
 * Routes hint messages to the one implementation the UI layer registers, and falls back to the log
 * while none is registered.
 */
using System;

namespace Welroren.MDA.Core
{
    /// <summary>
    /// 提示服务的实现(界面层注册, 例如 HintForm)
    /// </summary>
    public interface IHintServiceImplement
    {
        void HintInfo(string msg);
        void CloseHint();
        void ShowTitle(string msg);
    }

    /// <summary>
    /// 提示服务: 交给注册的实现, 未注册时写入日志
    /// </summary>
    public static class HintService
    {
        private static IHintServiceImplement FImplement;

        /// <summary>
        /// 注册提示服务的实现, 返回先前注册的实现
        /// </summary>
        public static IHintServiceImplement Register(IHintServiceImplement implement)
        {
            // Returning the old implementation lets a caller put it back later; registering null
            // sends hints back to the log.
            IHintServiceImplement result = FImplement;
            FImplement = implement;
            return result;
        }

        public static void HintInfo(string msg)
        {
            if (FImplement != null)
                FImplement.HintInfo(msg);
            else
                LoggingService.Info(msg);
        }

        public static void CloseHint()
        {
            // Without an implementation there is no hint to close, so unlike the other two calls
            // nothing is logged here.
            if (FImplement != null)
                FImplement.CloseHint();
        }

        public static void ShowTitle(string msg)
        {
            if (FImplement != null)
                FImplement.ShowTitle(msg);
            else
                LoggingService.Info(msg);
        }
    }
}
