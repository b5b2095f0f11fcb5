using System;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 中断: an exception that aborts the current operation without an error message.
    /// </summary>
    [Serializable]
    public class TQuietException : ApplicationException
    {
        public TQuietException()
        {
        }

        public TQuietException(string msg)
            : base(msg)
        {
        }
    }
}
