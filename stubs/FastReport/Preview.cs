// Stand-in for the FastReport report engine (not served): the preview window that Report.Show opens. It draws the
// prepared pages one at a time, pages through them and prints them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Preview
{
    /// <summary>
    /// FastReport's preview shows prepared pages with zoom and export; this stub only draws each
    /// page as plain text lines and offers paging, printing and closing.
    /// </summary>
    public class PreviewForm : Form
    {
        private readonly Report report;
        private readonly ToolStripLabel pageLabel = new ToolStripLabel();
        private readonly Panel page = new DoubleBufferedPanel();
        private int index;

        internal PreviewForm(Report report, IList<string[]> pages)
        {
            this.report = report;
            Pages = pages;
            Text = "Preview - " + (report.FileName.Length == 0 ? "Report" : report.FileName);
            Size = new Size(900, 760);
            StartPosition = FormStartPosition.CenterScreen;
            page.BackColor = Color.White;
            page.Size = new Size(827, 1169);
            page.Location = new Point(10, 10);
            page.Paint += (s, e) => Report.DrawPage(e.Graphics, new Rectangle(50, 50, 727, 1069), Pages[index]);
            Panel scroller = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };
            scroller.Controls.Add(page);
            ToolStrip tools = new ToolStrip();
            tools.Items.Add("Print", null, (s, e) => PrintPages());
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add("First", null, (s, e) => ShowPage(0));
            tools.Items.Add("Previous", null, (s, e) => ShowPage(index - 1));
            tools.Items.Add(pageLabel);
            tools.Items.Add("Next", null, (s, e) => ShowPage(index + 1));
            tools.Items.Add("Last", null, (s, e) => ShowPage(Pages.Count - 1));
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add("Close", null, (s, e) => Close());
            Controls.Add(scroller);
            Controls.Add(tools);
            ShowPage(0);
        }

        /// <summary>The prepared pages, each its lines from the heading to the page number.</summary>
        public IList<string[]> Pages { get; private set; }

        private void ShowPage(int number)
        {
            index = Math.Max(0, Math.Min(Pages.Count - 1, number));
            pageLabel.Text = string.Format("{0} / {1}", index + 1, Pages.Count);
            page.Invalidate();
        }

        private void PrintPages()
        {
            try
            {
                // Printing goes straight to the default printer through Report.PrintPages, with no
                // print dialog, whereas FastReport asks for printer settings first.
                report.PrintPages(Pages);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Print", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel()
            {
                DoubleBuffered = true;
            }
        }
    }
}
