/*
 * The platform's exception type; its format constructor builds the message with string.Format. Serializable, so that a
 * service's fault (FaultContract) carries it to the client.
 */
using System;
using System.Runtime.Serialization;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class MDAException : Exception
    {
        public MDAException() : base("MDA error") { }
        public MDAException(string message) : base(message) { }
        public MDAException(string Format, params object[] args) : base(string.Format(Format, args)) { }
        protected MDAException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

}
