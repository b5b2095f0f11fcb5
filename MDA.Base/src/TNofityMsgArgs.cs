/*
 * Event arguments that carry one Windows Forms Message, set by the constructor and exposed
 * read-only.
 */
using System;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    public class TNofityMsgArgs : EventArgs
    {
        private Message FMsg;
        public TNofityMsgArgs(Message m)
        {
            FMsg = m;
        }

        public Message Msg { get { return FMsg; } }
    }
}
