using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 富文本编辑窗: edits a text in rtbDoc; Ctrl+F or Ctrl+H opens the find/replace dialog on it.
    /// </summary>
    public class ExRichTextForm : Form
    {
        public RichTextBox rtbDoc;

        public ExRichTextForm()
        {
            rtbDoc = new RichTextBox();
            rtbDoc.Dock = DockStyle.Fill;
            rtbDoc.HideSelection = false;
            Controls.Add(rtbDoc);
            ClientSize = new Size(640, 480);
            KeyPreview = true;
            Text = "文本";
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Control && (e.KeyCode == Keys.F || e.KeyCode == Keys.H))
            {
                new frmReplace(this).Show(this);
                e.SuppressKeyPress = true;
            }
        }
    }
}
