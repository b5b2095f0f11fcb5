/*
 * Repository items, which hold the settings of the MD editors. Each item registers its editor by
 * giving the same name in EditorTypeName and EditorClassInfo, and that class info pairs the item
 * with its editor control, view info and painter. Items with extra settings copy them in Assign
 * when the item is cloned, and the IUnit items hold the IEditWrapper of the control they were
 * built for. The text box painter draws an icon from IconList at the view info's ImageIndex
 * according to PaintIconStyle. The date-time item formats dates through DateTimeHelper at the
 * precision Specify, and the image combo's mask box passes typed text on only when its owner
 * allows editing.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>文字输入框的设定; as a grid column's editor it is the unit built for the column's control</summary>
    public class MDRepositoryItemTextBox : RepositoryItemButtonEdit, IUnit
    {
        /// <summary>
        /// With the default Text style the painter draws only the text until PaintIconStyle
        /// changes.
        /// </summary>
        private EPaintIconStyle paintIconStyle = EPaintIconStyle.Text;

        public MDRepositoryItemTextBox()
        {
            // The base button edit starts with its default button, and clearing the collection
            // leaves a plain text box with no buttons.
            Buttons.Clear();
        }

        public MDRepositoryItemTextBox(IEditWrapper editWrapper)
            : this()
        {
            EditWrapper = editWrapper;
            Name = editWrapper.EditName;
        }

        public override string EditorTypeName { get { return "MDBaseTextBox"; } }

        protected override EditorClassInfo EditorClassInfo
        {
            // The class info ties the name MDBaseTextBox to the editor, this item type,
            // MDTextBoxViewInfo and MDTextBoxPainter, so the painter receives that view info; the
            // name must match EditorTypeName.
            get { return new EditorClassInfo("MDBaseTextBox", typeof(MDBaseTextBox), typeof(MDRepositoryItemTextBox), typeof(MDTextBoxViewInfo), new MDTextBoxPainter(), true, EditImageIndexes.ButtonEdit, typeof(DevExpress.Accessibility.ButtonEditAccessible)); }
        }

        /// <summary>带图标列的绘制样式</summary>
        [DefaultValue(EPaintIconStyle.Text)]
        public EPaintIconStyle PaintIconStyle
        {
            get { return paintIconStyle; }
            set
            {
                // An equal value returns early, so the editors are not told of a change when
                // nothing changed; otherwise OnPropertiesChanged makes them update for the new
                // style.
                if (paintIconStyle == value) return;
                paintIconStyle = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>图标列表 (the icons drawn when PaintIconStyle is not Text)</summary>
        [DefaultValue(null)]
        public System.Windows.Forms.ImageList IconList { get; set; }

        /// <summary>
        /// The wrapper is hidden from the property grid and from designer serialization and is set
        /// at run time, for example by the wrapper constructor.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEditWrapper EditWrapper { get; set; }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            MDRepositoryItemTextBox source = item as MDRepositoryItemTextBox;
            // The style and the IconList reference are copied after the base settings, so the
            // clone shares the same ImageList object; the fields are set directly, so no
            // OnPropertiesChanged is raised here.
            if (source != null) { paintIconStyle = source.paintIconStyle; IconList = source.IconList; }
        }
    }

    /// <summary>按钮输入框的设定 (its one button is the default ellipsis)</summary>
    public class MDRepositoryItemButtonEdit : RepositoryItemButtonEdit, IUnit
    {
        public MDRepositoryItemButtonEdit()
        {
        }

        public MDRepositoryItemButtonEdit(IEditWrapper editWrapper)
        {
            EditWrapper = editWrapper;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEditWrapper EditWrapper { get; set; }
    }

    /// <summary>复选框的设定</summary>
    public class MDRepositoryItemCheckEdit : RepositoryItemCheckEdit, IUnit
    {
        public MDRepositoryItemCheckEdit()
        {
        }

        public MDRepositoryItemCheckEdit(IEditWrapper editWrapper)
        {
            EditWrapper = editWrapper;
        }

        public override string EditorTypeName { get { return "MDBaseCheckBox"; } }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return new EditorClassInfo("MDBaseCheckBox", typeof(MDBaseCheckBox), typeof(MDRepositoryItemCheckEdit), typeof(CheckEditViewInfo), new CheckEditPainter(), true, EditImageIndexes.CheckEdit); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEditWrapper EditWrapper { get; set; }
    }

    /// <summary>下拉框的设定</summary>
    public class MDRepositoryItemComboBox : RepositoryItemComboBox
    {
        public override string EditorTypeName { get { return "MDBaseComboBox"; } }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return new EditorClassInfo("MDBaseComboBox", typeof(MDBaseComboBox), typeof(MDRepositoryItemComboBox), typeof(MDComboBoxViewInfo), new ButtonEditPainter(), true, EditImageIndexes.ComboBoxEdit, typeof(DevExpress.Accessibility.ComboBoxEditAccessible)); }
        }

        /// <summary>以栏位的枚举项(标题)作为可选项</summary>
        public void SetValues(MDField field)
        {
            // BeginUpdate and EndUpdate make the rebuild one change, and the finally block ends
            // the update even if reading the field's definition throws.
            BeginUpdate();
            try
            {
                Items.Clear();
                // A null field, a field without TDefine, or a definition without Enum leaves the
                // list empty, because the items were already cleared.
                EnumDefine define = field == null || field.TDefine == null ? null : field.TDefine.Enum;
                if (define != null)
                    foreach (EnumItemDefine item in define.Items)
                        if (item.IsActive) Items.Add(item.Title);
            }
            finally { EndUpdate(); }
        }
    }

    /// <summary>图示下拉框的设定</summary>
    public class MDRepositoryItemImageComboBoxEdit : RepositoryItemImageComboBox
    {
        /// <summary>
        /// Starts true, and Assign copies it from another item of this type.
        /// </summary>
        private bool allowDropDownItem = true;

        public override string EditorTypeName { get { return "MDBaseImageComboBoxEdit"; } }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return new EditorClassInfo("MDBaseImageComboBoxEdit", typeof(MDBaseImageComboBoxEdit), typeof(MDRepositoryItemImageComboBoxEdit), typeof(MDImageComboBoxEditViewInfo), new MDImageComboBoxEditPainter(), true, EditImageIndexes.ComboBoxEdit, typeof(DevExpress.Accessibility.PopupEditAccessible)); }
        }

        /// <summary>是否允许下拉选择</summary>
        [DefaultValue(true)]
        public bool AllowDropDownItem
        {
            // Unlike PaintIconStyle and Specify, changing this value raises no
            // OnPropertiesChanged.
            get { return allowDropDownItem; }
            set { allowDropDownItem = value; }
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            MDRepositoryItemImageComboBoxEdit source = item as MDRepositoryItemImageComboBoxEdit;
            if (source != null) allowDropDownItem = source.allowDropDownItem;
        }
    }

    /// <summary>超链接的设定</summary>
    public class MDRepositoryItemHyperLinkEdit : RepositoryItemHyperLinkEdit
    {
        public override string EditorTypeName { get { return "MDBaseLinkEdit"; } }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return new EditorClassInfo("MDBaseLinkEdit", typeof(MDBaseLinkEdit), typeof(MDRepositoryItemHyperLinkEdit), typeof(MDHyperLinkEditViewInfo), new MDHyperLinkEditPainter(), true, EditImageIndexes.TextEdit, typeof(DevExpress.Accessibility.ButtonEditAccessible)); }
        }
    }

    /// <summary>日期时间输入框的设定: the value is shown and entered to the precision of Specify</summary>
    public class MDRepositoryItemDataTimeEdit : RepositoryItemPopupBase
    {
        /// <summary>
        /// The default precision is Datetime, which GetDisplayText passes to DateTimeHelper.
        /// </summary>
        private DateTimeSpecificity specify = DateTimeSpecificity.Datetime;
        /// <summary>
        /// Starts true, so the popup can close until something sets it false.
        /// </summary>
        private bool canClosePopupForm = true;

        public override string EditorTypeName { get { return "MDBaseDateTimeEdit"; } }

        protected override EditorClassInfo EditorClassInfo
        {
            get { return new EditorClassInfo("MDBaseDateTimeEdit", typeof(MDBaseDateTimeEdit), typeof(MDRepositoryItemDataTimeEdit), typeof(PopupBaseEditViewInfo), new ButtonEditPainter(), true, EditImageIndexes.ButtonEdit, typeof(DevExpress.Accessibility.PopupEditAccessible)); }
        }

        /// <summary>精确度</summary>
        [DefaultValue(DateTimeSpecificity.Datetime)]
        public DateTimeSpecificity Specify
        {
            get { return specify; }
            set
            {
                // An equal value returns early; a new precision raises OnPropertiesChanged so the
                // editors update their display.
                if (specify == value) return;
                specify = value;
                OnPropertiesChanged();
            }
        }

        /// <summary>下拉窗体此时是否可以关闭</summary>
        [Browsable(false)]
        public bool CanClosePopupForm
        {
            get { return canClosePopupForm; }
            set { canClosePopupForm = value; }
        }

        public override string GetDisplayText(DevExpress.Utils.FormatInfo format, object editValue)
        {
            // Only DateTime values go through DateTimeHelper at the item's precision; null and
            // values of any other type fall back to the base formatting with the given format.
            if (editValue is DateTime)
                return DateTimeHelper.GetDisplayText((DateTime)editValue, specify);
            return base.GetDisplayText(format, editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            MDRepositoryItemDataTimeEdit source = item as MDRepositoryItemDataTimeEdit;
            // Only Specify is copied here, after the base settings.
            if (source != null) specify = source.specify;
        }
    }

    #region view infos, painters and mask boxes of the editors
    /// <summary>ImageIndex: the icon (in the item's IconList) shown with the value, -1 for none.</summary>
    public class MDTextBoxViewInfo : ButtonEditViewInfo
    {
        /// <summary>
        /// ImageIndex starts at -1, which means no icon until something assigns an index into
        /// IconList.
        /// </summary>
        public MDTextBoxViewInfo(RepositoryItem item) : base(item) { ImageIndex = -1; }

        public int ImageIndex { get; set; }
    }

    /// <summary>Draws the icon of the view info (Icon: icon only, IconAndText: icon and text).</summary>
    public class MDTextBoxPainter : ButtonEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            MDTextBoxViewInfo vi = info.ViewInfo as MDTextBoxViewInfo;
            MDRepositoryItemTextBox item = vi == null ? null : vi.Item as MDRepositoryItemTextBox;
            // The base button-edit drawing is used when the view info or item is of another type,
            // when the style is Text, or when no image comes back for ImageIndex.
            System.Drawing.Image image = item == null || item.PaintIconStyle == EPaintIconStyle.Text ? null
                : DevExpress.Utils.ImageCollection.GetImageListImage(item.IconList, vi.ImageIndex);
            if (image == null) { base.DrawContent(info); return; }
            System.Drawing.Rectangle r = info.Bounds;
            // The icon is drawn at its own size, one pixel from the left and centred vertically:
            // bounds at Y=10 with height 20 and a 16-pixel icon put it at Y=10+(20-16)/2=12.
            info.Graphics.DrawImage(image, r.X + 1, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
            // With IconAndText the text fills the rest of the bounds, starting 3 pixels after the
            // icon: X=0, width 100 and a 16-pixel-wide icon give a text rectangle at X=19 with
            // width 81. With Icon alone no text is drawn.
            if (item.PaintIconStyle == EPaintIconStyle.IconAndText)
                DrawString(info, new System.Drawing.Rectangle(r.X + image.Width + 3, r.Y, r.Width - image.Width - 3, r.Height), vi.DisplayText, vi.PaintAppearance);
        }
    }

    /// <summary>
    /// These view info and painter types add no behaviour; their items name them in their
    /// EditorClassInfo.
    /// </summary>
    public class MDComboBoxViewInfo : ComboBoxViewInfo
    {
        public MDComboBoxViewInfo(RepositoryItem item) : base(item) { }
    }

    public class MDImageComboBoxEditViewInfo : ImageComboBoxEditViewInfo
    {
        public MDImageComboBoxEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class MDImageComboBoxEditPainter : ImageComboBoxEditPainter
    {
    }

    public class MDHyperLinkEditViewInfo : HyperLinkEditViewInfo
    {
        public MDHyperLinkEditViewInfo(RepositoryItem item) : base(item) { }
    }

    public class MDHyperLinkEditPainter : HyperLinkEditPainter
    {
    }

    /// <summary>The text box of an image combo box: typing changes the text only when editing is allowed.</summary>
    public class MDImageComboxMaskBox : TextBoxMaskBox
    {
        /// <summary>
        /// The owner is kept so that IsAllowEdit can be asked on each text change.
        /// </summary>
        private readonly MDBaseImageComboBoxEdit owner;

        public MDImageComboxMaskBox(MDBaseImageComboBoxEdit owner)
            : base(owner)
        {
            this.owner = owner;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Changes made while a value is being assigned (IsAssignValueLock) always pass. Other
            // changes pass only when the owner's IsAllowEdit returns true; otherwise
            // base.OnTextChanged is not called and the change is not passed on.
            if (IsAssignValueLock || owner.IsAllowEdit())
                base.OnTextChanged(e);
        }
    }
    #endregion
}
