/*
 * A design-time drop-down editor for choosing a data source of an MDDataBind's entity. The bind is
 * found in the context instance, then through ISupportFieldBind, then in the property's value. The
 * list shows "[空]" followed by each source's Text, and the current value is preselected by exact
 * text match. After the drop-down closes, the chosen source, or null for the first entry, is
 * assigned to BindSource. A list click closes the drop-down through the stored editor service.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class MDTableNameEditor : UITypeEditor
    {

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
                MDDataBind dataBind = context.Instance as MDDataBind;
                if (dataBind == null)
                {
                    if (context.Instance is ISupportFieldBind)
                        dataBind = (context.Instance as ISupportFieldBind).FieldBind;
                    else
                        dataBind = (context.PropertyDescriptor.GetValue(context.Instance)) as MDDataBind;
                }
                if (edSvc != null && dataBind != null && dataBind.Entity != null)
                {
                    ListBox listBox = new ListBox();
                    listBox.Click += new EventHandler(Selected);

                    listBox.Items.Add("[空]");
                    foreach (DMSource source in dataBind.Entity.SourceList)
                        listBox.Items.Add(source.Text);
                    listBox.SelectedIndex = 0;
                    if (value != null)
                    {
                        // FindStringExact ignores case and searches every entry, including "[空]".
                        // A value with no match returns -1 and leaves index 0 selected.
                        int result = listBox.FindStringExact(value as string);
                        if (result != -1)
                            listBox.SelectedIndex = result;

                    }
                    edSvc.DropDownControl(listBox);          //显示该ListBox为下拉控件
                    if (listBox.SelectedIndex >= 0)
                    {
                        // Subtracting one maps the list index back into SourceList, so index 2
                        // gives the second source. The bind is changed directly, and the method
                        // returns null.
                        dataBind.BindSource = listBox.SelectedIndex == 0 ? null : dataBind.Entity.SourceList[listBox.SelectedIndex - 1].Source;
                        listBox.Dispose();
                        return null;
                    }
                    listBox.Dispose();
                }
            }
            // Returned unchanged when there is no context, provider, editor service, bind or
            // entity.
            return value;
        }

    }
}
