/*
 * Shows a borderless list at a given screen point, from which the user picks a property name to
 * insert into TemplateEdit. SetPropertyList must be called to fill the list. The form closes after
 * any choice, on Escape, or as soon as it loses activation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 模板属性提示窗: a list of the properties of one level shown at the caret of the template
    /// editor; choosing one (Enter, Tab or double click) types its name at the caret, Escape closes.
    /// </summary>
    public class TemplatePropertyForm : Form
    {
        private readonly ListBox propertyList = new ListBox();

        public TemplatePropertyForm(Point location)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = location;
            Size = new Size(240, 160);
            propertyList.Dock = DockStyle.Fill;
            propertyList.DisplayMember = "property_name";
            propertyList.KeyDown += new KeyEventHandler(propertyList_KeyDown);
            propertyList.DoubleClick += delegate { Choose(); };
            Controls.Add(propertyList);
        }

        /// <summary>选中的属性写入的模板编辑框</summary>
        public RichTextBox TemplateEdit { get; set; }

        /// <summary>列出某一层的属性</summary>
        public void SetPropertyList(CodePropertyList properties, int level)
        {
            propertyList.Items.Clear();
            // Only properties of the requested level are listed, and the first is preselected so
            // Enter works at once; with an empty list, Enter just closes the form.
            foreach (CodeProperty property in properties)
                if (property.property_level == level)
                    propertyList.Items.Add(property);
            if (propertyList.Items.Count > 0)
                propertyList.SelectedIndex = 0;
        }

        private void propertyList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                Choose();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
                Close();
        }

        private void Choose()
        {
            CodeProperty property = propertyList.SelectedItem as CodeProperty;
            if (property != null && TemplateEdit != null)
            {
                // Replaces the current selection, or inserts at the caret when nothing is
                // selected.
                TemplateEdit.SelectedText = property.property_name;
                TemplateEdit.Focus();
            }
            Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focus moves to the list so that the arrow, Enter, Tab and Escape keys reach it.
            propertyList.Focus();
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Clicking anywhere else dismisses the form.
            Close();
        }
    }
}
