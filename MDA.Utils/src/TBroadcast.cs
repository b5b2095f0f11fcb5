/*
 * Routes broadcast messages to one static handler: Register swaps in a new handler and returns the
 * previous one so a caller can restore it. Both Send overloads end at the same forwarding call,
 * which drops messages while no handler is set.
 */
using System;

namespace Welroren.MDA.Utils
{
    public static class TBroadcast
    {
        private static IBroadcastHandler FHandler;

        /// <summary>
        /// 注册广播消息处理类
        /// 返回先前注册的广播消息处理类
        /// </summary>
        /// <param name="Handler">广播消息处理类</param>
        /// <returns>先前已经注册的处理器</returns>
        public static IBroadcastHandler Register(IBroadcastHandler Handler)
        {
            IBroadcastHandler Result = FHandler;
            FHandler = Handler;
            return Result;
        }

        /// <summary>
        /// 发送广播消息
        /// </summary>
        /// <param name="msg">消息</param>
        public static void Send(string msg)
        {
            if (FHandler != null)
                FHandler.Send(msg);
        }
        
        /// <summary>
        /// 发送格式化广播消息
        /// </summary>
        /// <param name="msg">消息</param>
        /// <param name="args">替换参数</param>
        public static void Send(string msg, params object[] args)
        {
            // The string is formatted before the handler check, so a bad format string throws even
            // when no handler is registered.
            Send(String.Format(msg, args));
        }
    }
}
