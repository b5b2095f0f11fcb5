/*
 * Event data for head sheets: HeadChangedEventArgs reports which head changed and how, with both
 * values fixed at construction and exposed read-only, while HeadClosingEventArgs names the head
 * being closed and carries a Cancel flag that handlers may set.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Reflection.Emit;
using Welroren.MDA.Utils;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraNavBar;
using DevExpress.XtraLayout;
using DevExpress.Utils;

namespace Welroren.MDA.Forms
{
    public class HeadChangedEventArgs : EventArgs
    {
        private HeadChangeType changeType;
        private HeadSheet head;

        public HeadChangeType ChangeType
        {
            get { return changeType; }
        }

        public HeadSheet Head
        {
            get { return head; }
        }

        /// <summary>
        /// Stores both arguments as given, without checking either for null.
        /// </summary>
        public HeadChangedEventArgs(HeadSheet head, HeadChangeType changeType)
        {
            this.head = head;
            this.changeType = changeType;
        }
    }

    public class HeadClosingEventArgs : EventArgs
    {
        private HeadSheet head;
        /// <summary>
        /// Starts false as the default for bool fields, so it stays unset unless a handler writes
        /// Cancel.
        /// </summary>
        private bool cancel;

        public HeadSheet Head
        {
            get { return head; }
        }

        public bool Cancel
        {
            get { return this.cancel; }
            set { cancel = value; }
        }

        public HeadClosingEventArgs(HeadSheet head)
        {
            this.head = head;
        }
    }
}
