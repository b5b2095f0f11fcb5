/*
 * The platform's exception type; its format constructor builds the message with string.Format.
 */
using System;

namespace Welroren.MDA.Base
{
    public class MDAException : Exception
    {
        public MDAException() : base("MDA error") { }
        public MDAException(string message) : base(message) { }
        public MDAException(string Format, params object[] args) : base(string.Format(Format, args)) { }
    }

}
