/*
 * Drives ExRichTextForm's find-and-replace box on a shown form, through its keyboard shortcuts and
 * buttons, checking rtbDoc's selection and text after each step. A WinForms timer closes the modal
 * not-found box that a search past the last match opens, and counts how often that happened.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Welroren.MDA.Forms;
using Xunit;

namespace MDA.Tests.Forms
{
    public class ExRichTextFormTests
    {
        [Fact]
        public void CtrlFAndCtrlHOpenTheFindAndReplaceBoxThatFindsAndReplacesInTheText()
        {
            // Counts the boxes the timer closes; the replace sequence below is expected to reach
            // the end of the matches exactly once.
            int notFound = 0;
            using (ExRichTextForm form = new ExRichTextForm())
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => // the not-found box, closed with OK
                {
                    // The last visible modal form in OpenForms is taken as the message box.
                    Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (box != null) { notFound++; box.DialogResult = DialogResult.OK; }
                };
                timer.Start();
                form.Show();
                form.rtbDoc.Text = "all cats, all hats";
                Func<Keys, KeyEventArgs> press = keys => // as the form previews the key
                {
                    KeyEventArgs key = new KeyEventArgs(keys);
                    // OnKeyDown is protected, so it is invoked by reflection on the form itself,
                    // where the shortcut is handled; the args are returned so that
                    // SuppressKeyPress can be checked.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { key });
                    return key;
                };
                // Controls are found by name on the most recently owned frmReplace, so the same
                // helper keeps working after Ctrl+H.
                Func<string, Control> box = name => form.OwnedForms.OfType<frmReplace>().Last().Controls.Find(name, true)[0];
                press(Keys.Control | Keys.F);
                box("txtSearchTerm").Text = "l";
                ((Button)box("btnFind")).PerformClick();
                // In "all cats, all hats" the first "l" is at index 1 and Find Next moves to the
                // one at index 2.
                Assert.Equal(1, form.rtbDoc.SelectionStart);
                ((Button)box("btnFindNext")).PerformClick();
                Assert.Equal(2, form.rtbDoc.SelectionStart);
                // The caret goes back to the start so that replacing begins at the first "all".
                form.rtbDoc.Select(0, 0);
                Assert.True(press(Keys.Control | Keys.H).SuppressKeyPress); // its character, a backspace, does not reach the text
                box("txtSearchTerm").Text = "all";
                box("txtReplacementText").Text = "every";
                ((Button)box("btnReplace")).PerformClick(); // selects the first, then replaces it and selects the next
                // The first click only selects the first "all" (start 0, length 3).
                Assert.Equal(new[] { 0, 3 }, new[] { form.rtbDoc.SelectionStart, form.rtbDoc.SelectionLength });
                ((Button)box("btnReplace")).PerformClick();
                ((Button)box("btnReplace")).PerformClick();
                // The second click replaces it and selects the "all" at index 12. The third
                // replaces that one and finds no further match, which opens the single not-found
                // box counted below.
                Assert.Equal("every cats, every hats", form.rtbDoc.Text);
                Assert.Equal(1, notFound);
                form.rtbDoc.Text = "Par, par";
                box("txtSearchTerm").Text = "par";
                box("txtReplacementText").Text = "bar";
                ((Button)box("btnReplaceAll")).PerformClick(); // in the text alone, in either case as match case is off
                Assert.Equal("bar, bar", form.rtbDoc.Text);
            }
        }
    }
}
