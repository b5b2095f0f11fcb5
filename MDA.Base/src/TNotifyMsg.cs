/*
 * A control whose WndProc, after default handling, raises Notify for each message numbered WM_USER
 * or above.
 */
using System;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{

    public class TNotifyMsg : Control
    {
        public event EventHandler<TNofityMsgArgs> Notify;
        
        protected override void WndProc(ref  Message m)
        {
            base.WndProc(ref m);

            if (m.Msg >= (int)Utils.WinConst.WM_USER && Notify != null)
            {
                Notify(this, new TNofityMsgArgs(m));
            }
        }
    }
}
