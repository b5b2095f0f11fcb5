/*
 * Holds the IRecContext passed to the constructor, exposed through the settable IRC property.
 */
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base.Generator
{
    public class Base__TableRecord
    {
        public IRecContext IRC
        {
            get { return irc; }
            set { irc = value; }
        }
        private IRecContext irc;

        public Base__TableRecord(IRecContext IRC)
        {
            this.IRC = IRC;
        }
    }
}
