/*
 * A design-time drop-down editor for choosing a field of the table behind an MDFieldBind.
 * EditValue looks for the bind in the context instance, then in an ISupportFieldBind it
 * implements, then in the property's value. It lists "[空]" followed by each field caption and
 * preselects the field whose column name matches the current value. After the drop-down closes, it
 * writes the chosen column name, or null for the first entry, directly to BindString. The stored
 * editor service lets the list's Click handler close the drop-down.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    public class MDFieldNameEditor : UITypeEditor
    {

        /// <summary>
        /// Set on each EditValue call and read by Selected, so a click closes the drop-down that is
        /// currently shown.
        /// </summary>
        private IWindowsFormsEditorService edSvc;

        /// <summary>
        ///  为列表框 添加点击
        ///  单击列表项就会关闭下拉控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Selected(object sender, EventArgs e)
        {
            if (edSvc != null)
                edSvc.CloseDropDown();
        }

        /// <summary>
        /// 指定编辑器给定的样式
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;  //以下拉的形式显示编辑器
        }

        /// <summary>
        /// 编辑器的功能实现
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && provider != null)
            {
                edSvc = (IWindowsFormsEditorService)
                    provider.GetService(typeof(IWindowsFormsEditorService));
                MDFieldBind filedBind = context.Instance as MDFieldBind;
                if (filedBind == null)
                {
                    if (context.Instance is ISupportFieldBind)
                        filedBind = (context.Instance as ISupportFieldBind).FieldBind;
                    else
                        filedBind = (context.PropertyDescriptor.GetValue(context.Instance)) as MDFieldBind;
                }
                if (edSvc != null && filedBind != null && filedBind.BindSource != null)
                {
                    ListBox listBox = new ListBox();
                    listBox.Click += new EventHandler(Selected);

                    listBox.Items.Add("[空]");
                    foreach (MDField field in filedBind.BindSource.Table.Fields)
                        listBox.Items.Add(field.Caption);
                    listBox.SelectedIndex = 0;
                    if (value != null)
                    {
                        // Counting starts at 1 because index 0 is the "[空]" entry. For example, a
                        // value matching the third field's column name, ignoring case, selects
                        // index 3. A value that matches no column leaves index 0 selected.
                        int result = 1;
                        foreach (MDField field in filedBind.BindSource.Table.Fields)
                        {
                            if (string.Equals(field.ColumnName, value as string, StringComparison.OrdinalIgnoreCase))
                            {
                                listBox.SelectedIndex = result;
                                break;
                            }
                            result++;
                        }

                    }
                    // DropDownControl blocks until the drop-down closes, whether by a list click
                    // through Selected or otherwise. The selection is read only after that.
                    edSvc.DropDownControl(listBox);          //显示该ListBox为下拉控件
                    // The index is captured before the list box is disposed, because the list box
                    // cannot be used afterwards.
                    int selectedIndex = listBox.SelectedIndex;
                    listBox.Click -= new EventHandler(Selected);
                    listBox.Dispose();
                    if (selectedIndex >= 0)
                    {
                        // Subtracting one maps the list index back to Fields, so index 3 gives
                        // Fields[2]. The bind is updated through BindString, and the method
                        // returns null rather than the column name.
                        filedBind.BindString = selectedIndex == 0 ? null : filedBind.BindSource.Table.Fields[selectedIndex - 1].ColumnName;
                        return null;
                    }
                }
            }
            // The value comes back unchanged when there is no context, provider, editor service,
            // bind or bind source.
            return value;
        }
    }
}
