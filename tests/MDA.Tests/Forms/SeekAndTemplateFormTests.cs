/*
 * Tests two forms built without a model definition: MDTreeSeekForm's SelectedRows with
 * multi-select on, and TemplateHelpForm's response to a dot typed in its code box. Protected key
 * handling is reached by reflection, and the form's owned windows show whether the type list
 * opened.
 */
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Welroren.MDA.Forms;
using Xunit;

namespace MDA.Tests.Forms
{
    public class SeekAndTemplateFormTests
    {
        [Fact]
        public void AMultiSelectTreeSeekFormGivesEverySelectedRow()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Parent_id", typeof(int));
            for (int i = 1; i <= 3; i++)
                table.Rows.Add(i, 0);
            using (MDTreeSeekForm form = new MDTreeSeekForm()) // built with no definition, and disposed
            {
                form.ActivatePlugins(); // with no definition, no bar manager: there are no bar items to activate
                TreeList tree = (TreeList)form.Controls.Find("QryTree", true)[0];
                tree.DataSource = table;
                form.MultiSelect = true;
                tree.Selection.Add(tree.Nodes[0]);
                tree.Selection.Add(tree.Nodes[2]);
                // SelectedRows must give the DataRows behind the selected nodes, the first and the
                // third, in that order.
                Assert.Equal(new[] { table.Rows[0], table.Rows[2] }, form.SelectedRows);
            }
        }

        [Fact]
        public void ADotTypedAtTheStartOrAfterAnAssemblysNameIsHandled()
        {
            using (TemplateHelpForm form = new TemplateHelpForm())
            {
                RichTextBox text = (RichTextBox)form.Controls.Find("CodeText", true)[0];
                MethodInfo keyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                // Nothing comes before the caret, so no list opens and the form owns no window.
                keyPress.Invoke(text, new object[] { new KeyPressEventArgs('.') }); // the caret at the start
                Assert.Empty(form.OwnedForms);
                text.Text = "System";
                // The caret is placed after "System", so the next dot follows an assembly name.
                text.SelectionStart = text.Text.Length;
                keyPress.Invoke(text, new object[] { new KeyPressEventArgs('.') }); // the types of the assembly System are listed
                Assert.Single(form.OwnedForms);
            }
        }
    }
}
