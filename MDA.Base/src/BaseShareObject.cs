namespace Welroren.MDA.Base
{
    /// <summary>
    /// 共享定义: the order in which the sockets add the command plugins of a bar item
    /// </summary>
    public static class BaseShareObject
    {
        /// <summary>
        /// 事件传播阶段: atBubble, after the bar item's own handling (the DOM numbering of the phases)
        /// </summary>
        public enum EventPropagationPhase
        {
            atBubble = 3
        }
    }
}
