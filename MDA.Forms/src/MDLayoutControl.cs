using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 自动布局容器: the container of a form's controls. Editors built for a control define whose
    /// parent it is are added to it through CreateEdit, each in a layout item captioned with the
    /// control's title.
    /// </summary>
    [ToolboxItem(true)]
    public class MDLayoutControl : LayoutControl, IEditBuild
    {
        private IEditWrapper editWrapper;

        /// <summary>设计时所在窗体的位置</summary>
        [Browsable(false)]
        public Point OwnerFormLocation { get; set; }

        /// <summary>设计时所在窗体的大小</summary>
        [Browsable(false)]
        public Size OwnerFormSize { get; set; }

        /// <summary>最近加入的分页容器</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TabbedControlGroup TabbedControlGroup { get; set; }

        /// <summary>自定义窗体中是否显示属性表</summary>
        [DefaultValue(false)]
        public bool ShowPropertyGrid
        {
            get { return OptionsCustomizationForm.ShowPropertyGrid; }
            set { OptionsCustomizationForm.ShowPropertyGrid = value; }
        }

        /// <summary>是否已有保存的布局格式</summary>
        [Browsable(false)]
        public bool IsFormatExist { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEditWrapper EditWrapper
        {
            get { return editWrapper; }
            set { editWrapper = value; }
        }

        /// <summary>
        /// 把子编辑控件加入布局: a layout item (a tabbed group) is added as it is, a control gets a
        /// layout item of its own; the returned item is the editor's wrapper.
        /// </summary>
        public object CreateEdit(IUnit unit)
        {
            BaseLayoutItem item = unit as BaseLayoutItem;
            if (item == null)
            {
                Control control = unit as Control;
                MDLayoutControlItem controlItem = new MDLayoutControlItem();
                controlItem.Control = control;
                if (control != null)
                    controlItem.Name = control.Name + "_Item";
                controlItem.Text = unit.EditWrapper != null ? unit.EditWrapper.EditTitle : controlItem.Name;
                controlItem.TextVisible = !string.IsNullOrEmpty(controlItem.Text);
                item = controlItem;
            }
            if (item is TabbedControlGroup)
                TabbedControlGroup = item as TabbedControlGroup;
            AddItem(item);
            return item;
        }
    }

    /// <summary>
    /// 布局容器构造器: the form's native layout (IsNative, found by name on the form) or a new one placed in its parent,
    /// with the editors of its sub-controls built into it.
    /// </summary>
    public class MDLayoutControlBuilder : BaseEditBuilder
    {
        public override object Build(IEditWrapper editWrapper)
        {
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;
            MDLayoutControl layout = editWrapper.Define.IsNative ? editWrapper.Owner.GetNativeUnit(editWrapper.EditName) as MDLayoutControl : new MDLayoutControl();
            if (layout == null)
                throw new MDAException("Layout {0} is not on its form.", editWrapper.Define);
            layout.EditWrapper = editWrapper;
            layout.BeginUpdate();
            try
            {
                foreach (ControlDefine define in editWrapper.Define.SubControls)
                    EditWrapperService.Build(define, editWrapper.Owner, layout);
            }
            finally { layout.EndUpdate(); }
            editWrapper.EditItem = layout;
            if (editWrapper.ParentEdit == null || editWrapper.Define.IsNative)
                return layout;
            layout.Name = editWrapper.EditName;
            editWrapper.Wrapper = editWrapper.ParentEdit.CreateEdit(layout);
            return editWrapper.Wrapper;
        }
    }

    /// <summary>布局组, with a background image named in the image table</summary>
    [ToolboxItem(false)]
    public class MDLayoutControlGroup : LayoutControlGroup, IUnit
    {
        private string backImageName = "";

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEditWrapper EditWrapper { get; set; }

        /// <summary>背景图名称(mdImage.Image_Name)</summary>
        [DefaultValue("")]
        public string BackImageName
        {
            get { return backImageName; }
            set { backImageName = value ?? ""; }
        }
    }

    /// <summary>布局项</summary>
    [ToolboxItem(false)]
    public class MDLayoutControlItem : LayoutControlItem
    {
        /// <summary>设计时保存的标题</summary>
        public string SavedText { get; set; }
    }
}
