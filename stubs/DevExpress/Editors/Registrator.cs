// Part of the stand-in for the DevExpress WinForms controls (not the real suite): editor registry, view infos and painters.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.Accessibility
{
    public class BaseAccessible { }
    public class BaseEditAccessible : BaseAccessible { }
    public class ButtonEditAccessible : BaseEditAccessible { }
    public class PopupEditAccessible : ButtonEditAccessible { }
    public class ComboBoxEditAccessible : PopupEditAccessible { }
}

namespace DevExpress.XtraEditors.Registrator
{
    public enum EditImageIndexes { TextEdit, ButtonEdit, PopupEdit, ComboBoxEdit, DateEdit, CheckEdit, MemoEdit, SpinEdit, RadioGroup, PictureEdit, HyperLinkEdit, ImageComboBoxEdit, ProgressBarControl, MarqueeProgressBarControl, LookUpEdit }

    /// <summary>Describes one editor kind: its editor, repository item, view info and painter types.</summary>
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, EditImageIndexes image)
            : this(name, editorType, propertiesType, viewInfoType, painter, designTimeVisible, image, typeof(Accessibility.BaseEditAccessible)) { }
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, EditImageIndexes image, Type accessibleType)
        { Name = name; EditorType = editorType; PropertiesType = propertiesType; ViewInfoType = viewInfoType; Painter = painter; DesignTimeVisible = designTimeVisible; ImageIndex = image; AccessibleType = accessibleType; }
        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public EditImageIndexes ImageIndex { get; }
        public Type AccessibleType { get; }
        public RepositoryItem CreateRepositoryItem() => (RepositoryItem)Activator.CreateInstance(PropertiesType);
        public BaseEditViewInfo CreateViewInfo(RepositoryItem item) => (BaseEditViewInfo)Activator.CreateInstance(ViewInfoType ?? typeof(BaseEditViewInfo), item);
    }

    public class EditorClassInfoCollection
    {
        readonly List<EditorClassInfo> list = new List<EditorClassInfo>();
        public int Count => list.Count;
        public EditorClassInfo this[int index] => list[index];
        public EditorClassInfo this[string name] => name == null ? null : list.Find(e => e.Name == name);
        public void Add(EditorClassInfo info) { list.RemoveAll(e => e.Name == info.Name); list.Add(info); }
        public bool Contains(string name) => this[name] != null;
        public void Remove(EditorClassInfo info) => list.Remove(info);
        internal EditorClassInfo FindByType(Type t, bool editorType)
        {
            for (; t != null; t = t.BaseType) { var i = list.Find(e => (editorType ? e.EditorType : e.PropertiesType) == t); if (i != null) return i; }
            return null;
        }
    }

    /// <summary>The registry of editor kinds, filled with the built-in editors.</summary>
    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();
        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();
        EditorRegistrationInfo()
        {
            void R(string n, Type e, Type p, Type v, BaseEditPainter pa, EditImageIndexes i) => Editors.Add(new EditorClassInfo(n, e, p, v, pa, true, i));
            R("TextEdit", typeof(TextEdit), typeof(RepositoryItemTextEdit), typeof(TextEditViewInfo), new TextEditPainter(), EditImageIndexes.TextEdit);
            R("ButtonEdit", typeof(ButtonEdit), typeof(RepositoryItemButtonEdit), typeof(ButtonEditViewInfo), new ButtonEditPainter(), EditImageIndexes.ButtonEdit);
            R("PopupBaseEdit", typeof(PopupBaseEdit), typeof(RepositoryItemPopupBase), typeof(PopupBaseEditViewInfo), new ButtonEditPainter(), EditImageIndexes.PopupEdit);
            R("ComboBoxEdit", typeof(ComboBoxEdit), typeof(RepositoryItemComboBox), typeof(ComboBoxViewInfo), new ButtonEditPainter(), EditImageIndexes.ComboBoxEdit);
            R("ImageComboBoxEdit", typeof(ImageComboBoxEdit), typeof(RepositoryItemImageComboBox), typeof(ImageComboBoxEditViewInfo), new ImageComboBoxEditPainter(), EditImageIndexes.ImageComboBoxEdit);
            R("DateEdit", typeof(DateEdit), typeof(RepositoryItemDateEdit), typeof(PopupBaseEditViewInfo), new ButtonEditPainter(), EditImageIndexes.DateEdit);
            R("MemoEdit", typeof(MemoEdit), typeof(RepositoryItemMemoEdit), typeof(TextEditViewInfo), new TextEditPainter(), EditImageIndexes.MemoEdit);
            R("CheckEdit", typeof(CheckEdit), typeof(RepositoryItemCheckEdit), typeof(CheckEditViewInfo), new CheckEditPainter(), EditImageIndexes.CheckEdit);
            R("HyperLinkEdit", typeof(HyperLinkEdit), typeof(RepositoryItemHyperLinkEdit), typeof(HyperLinkEditViewInfo), new HyperLinkEditPainter(), EditImageIndexes.HyperLinkEdit);
            R("PictureEdit", typeof(PictureEdit), typeof(RepositoryItemPictureEdit), typeof(PictureEditViewInfo), new PictureEditPainter(), EditImageIndexes.PictureEdit);
            R("RadioGroup", typeof(RadioGroup), typeof(RepositoryItemRadioGroup), typeof(RadioGroupViewInfo), new RadioGroupPainter(), EditImageIndexes.RadioGroup);
            R("ProgressBarControl", typeof(ProgressBarControl), typeof(RepositoryItemProgressBar), typeof(ProgressBarViewInfo), new ProgressBarPainter(), EditImageIndexes.ProgressBarControl);
            R("MarqueeProgressBarControl", typeof(MarqueeProgressBarControl), typeof(RepositoryItemMarqueeProgressBar), typeof(ProgressBarViewInfo), new ProgressBarPainter(), EditImageIndexes.MarqueeProgressBarControl);
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>What a painter needs to draw a control or an editor: bounds, appearance and display text.</summary>
    public class BaseControlViewInfo
    {
        public BaseControlViewInfo(Control owner) { OwnerControl = owner; }
        public Control OwnerControl { get; protected set; }
        public Rectangle Bounds { get; set; }
        public Rectangle ClientRect { get; set; }
        public ObjectState State { get; set; }
        public AppearanceObject PaintAppearance { get; } = new AppearanceObject();
        public virtual TextOptions DefaultTextOptions { get; } = new TextOptions { HAlignment = HorzAlignment.Near, VAlignment = VertAlignment.Center };
        public virtual string DisplayText => OwnerControl?.Text ?? "";
        protected virtual AppearanceObject OwnerAppearance => null;
        public virtual void CalcViewInfo(Graphics g)
        {
            if (OwnerControl != null) Bounds = ClientRect = OwnerControl.ClientRectangle;
            UpdatePaintAppearance();
        }
        public virtual void UpdatePaintAppearance()
        {
            PaintAppearance.Reset();
            if (OwnerAppearance != null) PaintAppearance.Assign(OwnerAppearance);
            if (OwnerControl != null)
            {
                if (!PaintAppearance.Options.UseFont) PaintAppearance.Font = OwnerControl.Font;
                if (!PaintAppearance.Options.UseForeColor) PaintAppearance.ForeColor = OwnerControl.Enabled ? OwnerControl.ForeColor : SystemColors.GrayText;
                if (!PaintAppearance.Options.UseBackColor) PaintAppearance.BackColor = OwnerControl.BackColor;
            }
        }
        public Size CalcTextSize(Graphics g, string text, int maxWidth) { using (var c = new GraphicsCache(g)) return CalcTextSizeCore(c, text, maxWidth); }
        protected virtual Size CalcTextSizeCore(GraphicsCache cache, string text, int maxWidth)
            => Size.Ceiling(cache.Graphics.MeasureString(string.IsNullOrEmpty(text) ? " " : text, PaintAppearance.Font, maxWidth > 0 ? maxWidth : int.MaxValue, PaintAppearance.GetTextOptions().GetStringFormat(DefaultTextOptions)));
    }

    public class BaseStyleControlViewInfo : BaseControlViewInfo
    {
        public BaseStyleControlViewInfo(BaseStyleControl owner) : base(owner) { }
        protected override AppearanceObject OwnerAppearance => (OwnerControl as BaseStyleControl)?.Appearance;
    }

    public class LabelControlViewInfo : BaseStyleControlViewInfo
    {
        public LabelControlViewInfo(LabelControl owner) : base(owner) { }
        public override TextOptions DefaultTextOptions { get; } = new TextOptions { HAlignment = HorzAlignment.Near, VAlignment = VertAlignment.Top, WordWrap = WordWrap.Wrap };
        public Size GetPreferredSize(Graphics g, int maxWidth) { UpdatePaintAppearance(); return CalcTextSize(g, DisplayText, maxWidth); }
    }

    public class SimpleButtonViewInfo : BaseStyleControlViewInfo
    {
        public SimpleButtonViewInfo(SimpleButton owner) : base(owner) { }
        public EditorButtonObjectInfoArgs ButtonInfo { get; private set; }
        public override TextOptions DefaultTextOptions { get; } = new TextOptions { HAlignment = HorzAlignment.Center, VAlignment = VertAlignment.Center };
        public override void CalcViewInfo(Graphics g)
        {
            base.CalcViewInfo(g);
            var b = (SimpleButton)OwnerControl;
            ButtonInfo = new EditorButtonObjectInfoArgs(null, new Controls.EditorButton(Controls.ButtonPredefines.Glyph, b.Text) { Image = b.Image, ImageLocation = b.ImageLocation }, PaintAppearance) { Bounds = Bounds };
            ButtonInfo.State = !b.Enabled ? ObjectState.Disabled : b.IsPressed ? ObjectState.Pressed : b.IsHot ? ObjectState.Hot : ObjectState.Normal;
            UpdateButton(ButtonInfo);
        }
        protected virtual void UpdateButton(EditorButtonObjectInfoArgs buttonInfo) { }
    }

    /// <summary>View info of an editor: the repository item, the value and its display text.</summary>
    public class BaseEditViewInfo : BaseControlViewInfo
    {
        public BaseEditViewInfo(RepositoryItem item) : base(item?.OwnerEdit) { Item = item; }
        public RepositoryItem Item { get; }
        public BaseEdit OwnerEdit => Item?.OwnerEdit;
        public object EditValue { get; set; }
        public override string DisplayText => displayText ?? Item?.GetDisplayText(EditValue) ?? "";
        string displayText;
        public void SetDisplayText(string text) => displayText = text;
        protected override AppearanceObject OwnerAppearance => Item?.Appearance;
        public override void CalcViewInfo(Graphics g)
        {
            if (OwnerEdit != null) { Bounds = OwnerEdit.ClientRectangle; EditValue = OwnerEdit.EditValue; }
            UpdatePaintAppearance();
        }
    }
    public class TextEditViewInfo : BaseEditViewInfo { public TextEditViewInfo(RepositoryItem item) : base(item) { } }
    public class ButtonEditViewInfo : TextEditViewInfo { public ButtonEditViewInfo(RepositoryItem item) : base(item) { } }
    public class PopupBaseEditViewInfo : ButtonEditViewInfo { public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { } }
    public class ComboBoxViewInfo : PopupBaseEditViewInfo { public ComboBoxViewInfo(RepositoryItem item) : base(item) { } }
    public class ImageComboBoxEditViewInfo : ComboBoxViewInfo
    {
        public ImageComboBoxEditViewInfo(RepositoryItem item) : base(item) { }
        public int ImageIndex => ((Item as RepositoryItemImageComboBox)?.Items.GetItem(EditValue))?.ImageIndex ?? -1;
    }
    public class HyperLinkEditViewInfo : TextEditViewInfo { public HyperLinkEditViewInfo(RepositoryItem item) : base(item) { } }
    public class CheckEditViewInfo : BaseEditViewInfo { public CheckEditViewInfo(RepositoryItem item) : base(item) { } }
    public class PictureEditViewInfo : BaseEditViewInfo { public PictureEditViewInfo(RepositoryItem item) : base(item) { } }
    public class RadioGroupViewInfo : BaseEditViewInfo { public RadioGroupViewInfo(RepositoryItem item) : base(item) { } }
    public class ProgressBarViewInfo : BaseEditViewInfo { public ProgressBarViewInfo(RepositoryItem item) : base(item) { } }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class ControlGraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(BaseControlViewInfo viewInfo, GraphicsCache cache, Rectangle bounds) { ViewInfo = viewInfo; Cache = cache; Bounds = bounds; }
        public BaseControlViewInfo ViewInfo { get; }
        public GraphicsCache Cache { get; }
        public Graphics Graphics => Cache.Graphics;
        public Rectangle Bounds { get; }
    }

    public class EditorButtonObjectInfoArgs : StyleObjectInfoArgs
    {
        public EditorButtonObjectInfoArgs(GraphicsCache cache, Controls.EditorButton button, AppearanceObject appearance) : base(cache) { Button = button; Appearance = appearance; }
        public Controls.EditorButton Button { get; }
    }

    /// <summary>Draws a control from its view info: background, then content.</summary>
    public class BaseControlPainter
    {
        public virtual void Draw(ControlGraphicsInfoArgs info)
        {
            DrawBackground(info);
            DrawContent(info);
        }
        protected virtual void DrawBackground(ControlGraphicsInfoArgs info) => info.ViewInfo.PaintAppearance.FillRectangle(info.Cache, info.Bounds);
        protected virtual void DrawContent(ControlGraphicsInfoArgs info)
            => DrawString(info, info.ViewInfo.Bounds, info.ViewInfo.DisplayText, info.ViewInfo.PaintAppearance);
        protected virtual void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance)
            => appearance.DrawString(info.Cache, text, bounds, appearance.GetForeBrush(info.Cache), appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
    }

    public class LabelControlPainter : BaseControlPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            DrawString(info, info.ViewInfo.Bounds, info.ViewInfo.DisplayText, info.ViewInfo.PaintAppearance);
        }
    }

    public class SimpleButtonPainter : BaseControlPainter
    {
        protected override void DrawBackground(ControlGraphicsInfoArgs info) { }
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var b = ((SimpleButtonViewInfo)info.ViewInfo).ButtonInfo;
            b.Cache = info.Cache;
            EditorButtonPainter.DrawButton(b, info.ViewInfo.DefaultTextOptions);
        }
    }

    static class EditorButtonPainter
    {
        public static void DrawButton(EditorButtonObjectInfoArgs b, TextOptions defaults)
        {
            var g = b.Graphics; var r = b.Bounds;
            Color back = b.Appearance.GetBackColor();
            if (back.IsEmpty || back == Color.Transparent) back = SystemColors.Control;
            g.FillRectangle(b.Cache.GetSolidBrush(back), r);
            ControlPaint.DrawBorder3D(g, r, b.State == ObjectState.Pressed ? Border3DStyle.SunkenOuter : b.State == ObjectState.Hot || b.State == ObjectState.Selected ? Border3DStyle.Raised : Border3DStyle.RaisedInner);
            Rectangle text = Rectangle.Inflate(r, -3, -2);
            Image img = b.Button.Image;
            if (img != null)
            {
                bool left = string.IsNullOrEmpty(b.Button.DisplayText) ? false : b.Button.ImageLocation != ImageLocation.MiddleRight;
                int x = string.IsNullOrEmpty(b.Button.DisplayText) ? r.X + (r.Width - img.Width) / 2 : left ? text.X : text.Right - img.Width;
                g.DrawImage(img, x, r.Y + (r.Height - img.Height) / 2, img.Width, img.Height);
                if (left) { text.X += img.Width + 2; text.Width -= img.Width + 2; } else text.Width -= img.Width + 2;
            }
            var sf = b.Appearance.GetTextOptions().GetStringFormat(defaults);
            b.Appearance.DrawString(b.Cache, b.Button.DisplayText, text, b.Cache.GetSolidBrush(b.State == ObjectState.Disabled ? SystemColors.GrayText : b.Appearance.GetForeColor()), sf);
        }
    }

    /// <summary>Draws an editor's value inside bounds (used when an editor's value is drawn without a live control, e.g. in grid cells).</summary>
    public class BaseEditPainter : BaseControlPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo as BaseEditViewInfo;
            Rectangle r = Rectangle.Inflate(info.Bounds, -2, 0);
            DrawString(info, r, vi?.DisplayText ?? info.ViewInfo.DisplayText, info.ViewInfo.PaintAppearance);
        }
    }
    public class TextEditPainter : BaseEditPainter { }
    public class ButtonEditPainter : TextEditPainter { }
    public class ImageComboBoxEditPainter : ButtonEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var vi = info.ViewInfo as ImageComboBoxEditViewInfo;
            var img = vi == null ? null : ImageCollection.GetImageListImage((vi.Item as RepositoryItemImageComboBox)?.SmallImages, vi.ImageIndex);
            if (img == null) { base.DrawContent(info); return; }
            var r = info.Bounds;
            info.Graphics.DrawImage(img, r.X + 1, r.Y + (r.Height - img.Height) / 2, img.Width, img.Height);
            DrawString(info, new Rectangle(r.X + img.Width + 3, r.Y, r.Width - img.Width - 3, r.Height), vi.DisplayText, vi.PaintAppearance);
        }
    }
    public class HyperLinkEditPainter : TextEditPainter { }
    public class CheckEditPainter : BaseEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var vi = (BaseEditViewInfo)info.ViewInfo;
            var item = vi.Item as RepositoryItemCheckEdit;
            var state = item == null ? CheckState.Unchecked : item.GetCheckState(vi.EditValue);
            var r = info.Bounds; int s = Math.Min(13, r.Height);
            ControlPaint.DrawCheckBox(info.Graphics, new Rectangle(r.X + (r.Width - s) / 2, r.Y + (r.Height - s) / 2, s, s),
                state == CheckState.Checked ? ButtonState.Checked : state == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal);
        }
    }
    public class PictureEditPainter : BaseEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var img = PictureEdit.ToImage(((BaseEditViewInfo)info.ViewInfo).EditValue);
            if (img == null) return;
            var r = info.Bounds; float k = Math.Min(1f, Math.Min((float)r.Width / img.Width, (float)r.Height / img.Height));
            int w = (int)(img.Width * k), h = (int)(img.Height * k);
            info.Graphics.DrawImage(img, r.X + (r.Width - w) / 2, r.Y + (r.Height - h) / 2, w, h);
        }
    }
    public class RadioGroupPainter : BaseEditPainter { }
    public class ProgressBarPainter : BaseEditPainter
    {
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            var vi = (BaseEditViewInfo)info.ViewInfo;
            if (vi.Item is RepositoryItemProgressBar p && p.Maximum > p.Minimum)
            {
                double v = 0; try { v = Convert.ToDouble(vi.EditValue ?? 0); } catch { }
                var r = info.Bounds; int w = (int)(r.Width * Math.Max(0, Math.Min(1, (v - p.Minimum) / (p.Maximum - p.Minimum))));
                info.Graphics.FillRectangle(info.Cache.GetSolidBrush(p.StartColor.IsEmpty ? SystemColors.Highlight : p.StartColor), r.X, r.Y, w, r.Height);
            }
        }
    }
}
