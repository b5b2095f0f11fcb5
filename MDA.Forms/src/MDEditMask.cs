/*
 * Masked input box for an MDBaseTextBox that suppresses text-change notifications unless the owner
 * allows editing.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace Welroren.MDA.Forms
{
    public class MDEditMask : TextBoxMaskBox
    {
        MDBaseTextBox textBox;
        public MDEditMask(MDBaseTextBox owner)
            : base(owner)
        {
            this.textBox = owner;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Programmatic value assignment always passes through, while user edits are forwarded
            // only when the owner approves.
            if (IsAssignValueLock || textBox.IsAllowEdit())
                base.OnTextChanged(e);
        }
    }
}
