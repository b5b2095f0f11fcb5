// Part of the stand-in for the DevExpress WinForms controls (not the real suite): bar items (buttons, sub
// menus, static texts, editors) and popup menus; each link of an item is shown as a ToolStripItem.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemCaptionAlignment { Left, Top, Right, Bottom }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum BarButtonStyle { Default, DropDown, Check, CheckDropDown }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : Component
    {
        BarManager manager; string caption, hint, name; bool enabled = true; int imageIndex = -1;
        Image glyph; BarItemVisibility visibility; BarItemPaintStyle paintStyle; BarItemLinkAlignment alignment;
        internal readonly List<BarItemLink> LinksInternal = new List<BarItemLink>();

        public BarItem() { }
        public event ItemClickEventHandler ItemClick;
        public BarManager Manager { get => manager; set { manager = value; manager?.Items.Add(this); } }
        public int Id { get; set; } = -1;
        public int MergeOrder { get; set; }
        public object Tag { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public string Name { get => name ?? Site?.Name; set => name = value; }
        // the workbench's timer sets the captions and states every half second: the strip items are updated (and laid out and
        // drawn again, their images being copies) only when they change
        public string Caption { get => caption; set { if (caption == value) return; caption = value; RefreshLinks(); } }
        public string Hint { get => hint; set { hint = value; RefreshLinks(); } }
        public bool Enabled { get => enabled; set { if (enabled == value) return; enabled = value; RefreshLinks(); } }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; RefreshLinks(); } }
        public Image Glyph { get => glyph; set { glyph = value; RefreshLinks(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; RefreshLinks(); } }
        public BarItemPaintStyle PaintStyle { get => paintStyle; set { paintStyle = value; RefreshLinks(); } }
        public BarItemLinkAlignment Alignment { get => alignment; set { alignment = value; RefreshLinks(); } }
        /// <summary>The links of this item on bars and menus.</summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<BarItemLink> Links => LinksInternal.ToList().AsReadOnly();

        public void PerformClick() => OnClick(LinksInternal.FirstOrDefault());
        protected virtual void OnClick(BarItemLink link)
        {
            // a click on a bar takes no focus: the cell editors of the form's grids close first, as when they lose it, so the
            // command (a Save) takes the value typed into one
            if (Manager?.GetForm() is Form form) XtraGrid.GridHost.CloseEditors(form);
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        }

        internal void RefreshLinks() { foreach (BarItemLink l in LinksInternal.ToArray()) l.Update(); }

        internal virtual ToolStripItem CreateStripItem(BarItemLink link, bool inMenu, bool inStatus)
        {
            ToolStripItem t = inMenu ? new ToolStripMenuItem() : inStatus ? new ToolStripStatusLabel { IsLink = false } : (ToolStripItem)new ToolStripButton();
            t.Click += (s, e) => { if (Enabled) OnClick(link); };
            return t;
        }

        /// <summary>Copies caption, image, hint, state and visibility to a strip item.</summary>
        internal virtual void UpdateStripItem(ToolStripItem t)
        {
            t.Text = Caption; t.ToolTipText = Hint; t.Enabled = Enabled; t.Name = Name;
            t.Visible = Visibility != BarItemVisibility.Never && Visibility != BarItemVisibility.OnlyInCustomizing;
            t.Image = Glyph ?? Manager?.GetImage(ImageIndex, false);
            bool inMenu = t.Owner is ToolStripDropDown || t.Owner is MenuStrip;
            t.DisplayStyle = PaintStyle == BarItemPaintStyle.Caption || t.Image == null ? ToolStripItemDisplayStyle.Text
                : PaintStyle == BarItemPaintStyle.CaptionGlyph || inMenu || t is ToolStripMenuItem || string.IsNullOrEmpty(Caption) ? ToolStripItemDisplayStyle.ImageAndText
                : ToolStripItemDisplayStyle.Image;
            t.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            if (t is ToolStripMenuItem mi && ItemShortcut != null && ItemShortcut.Key != Keys.None)
                mi.ShortcutKeyDisplayString = ItemShortcut.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (BarItemLink l in LinksInternal.ToArray())
                    if (l.Owner is Bar b) b.ItemLinks.Remove(l); else if (l.Owner is BarLinksHolder h) h.ItemLinks.Remove(l);
                if (manager != null && manager.Items.IndexOf(this) >= 0) manager.Items.Remove(this);
            }
            base.Dispose(disposing);
        }
    }

    public class BarButtonItem : BarItem
    {
        BarButtonStyle buttonStyle; bool down;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; }
        public BarButtonStyle ButtonStyle { get => buttonStyle; set { buttonStyle = value; RefreshLinks(); } }
        public bool Down { get => down; set { down = value; RefreshLinks(); } }
        /// <summary>The PopupMenu shown by the drop-down arrow of the button.</summary>
        public object DropDownControl { get; set; }

        protected override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown) Down = !Down;
            base.OnClick(link);
        }
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu, bool inStatus)
        {
            // This stub ignores any DropDownControl other than a PopupMenu that has links, and it
            // shows the drop-down arrow whatever ButtonStyle is set. DevExpress also accepts a
            // PopupControlContainer and shows the arrow only for a drop-down ButtonStyle.
            if (!(DropDownControl is PopupMenu popup) || popup.ItemLinks.Count == 0 || inStatus) return base.CreateStripItem(link, inMenu, inStatus);
            ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripSplitButton();
            if (t is ToolStripSplitButton sb) sb.ButtonClick += (s, e) => { if (Enabled) OnClick(link); };
            else t.Click += (s, e) => { if (Enabled && t.DropDownItems.Count == 0) OnClick(link); };
            t.DropDownItems.Add(new ToolStripMenuItem());
            t.DropDownOpening += (s, e) => popup.FillMenu(t.DropDownItems);
            return t;
        }
        internal override void UpdateStripItem(ToolStripItem t)
        {
            base.UpdateStripItem(t);
            if (t is ToolStripButton b) b.Checked = Down;
            else if (t is ToolStripMenuItem m) m.Checked = Down;
        }
    }

    public class BarLargeButtonItem : BarButtonItem
    {
        bool showCaptionOnBar = true; BarItemCaptionAlignment captionAlignment = BarItemCaptionAlignment.Bottom;
        public BarLargeButtonItem() { }
        public BarLargeButtonItem(BarManager manager, string caption) : base(manager, caption) { }
        public bool ShowCaptionOnBar { get => showCaptionOnBar; set { showCaptionOnBar = value; RefreshLinks(); } }
        public BarItemCaptionAlignment CaptionAlignment { get => captionAlignment; set { captionAlignment = value; RefreshLinks(); } }
        internal override void UpdateStripItem(ToolStripItem t)
        {
            base.UpdateStripItem(t);
            if (t.Owner is ToolStripDropDown || t.Owner is MenuStrip || t is ToolStripMenuItem) return;
            if (Manager?.GetImage(ImageIndex, true) is Image large && Glyph == null) t.Image = large;
            if (!ShowCaptionOnBar && t.Image != null) t.DisplayStyle = ToolStripItemDisplayStyle.Image;
            else if (t.Image != null) t.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            t.TextImageRelation = CaptionAlignment == BarItemCaptionAlignment.Bottom ? TextImageRelation.ImageAboveText
                : CaptionAlignment == BarItemCaptionAlignment.Top ? TextImageRelation.TextAboveImage
                : CaptionAlignment == BarItemCaptionAlignment.Left ? TextImageRelation.TextBeforeImage : TextImageRelation.ImageBeforeText;
        }
    }

    /// <summary>Holder of item links shown as a drop-down (sub menus and popup menus).</summary>
    public abstract class BarLinksHolder : BarItem
    {
        protected BarLinksHolder() { ItemLinks = new BarItemLinkCollection(this); }
        public BarItemLinkCollection ItemLinks { get; }
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        internal void FillMenu(ToolStripItemCollection target)
        {
            foreach (ToolStripItem i in target.Cast<ToolStripItem>().ToList()) i.Dispose();
            target.Clear();
            foreach (BarItemLink l in ItemLinks)
            {
                if (l.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(l.CreateStripItem(true, false));
            }
        }
    }

    public class BarSubItem : BarLinksHolder
    {
        public BarSubItem() { }
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu, bool inStatus)
        {
            ToolStripDropDownItem t = inMenu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            FillMenu(t.DropDownItems);
            t.DropDownOpening += (s, e) => FillMenu(t.DropDownItems);
            t.Click += (s, e) => { if (Enabled) OnClick(link); };
            return t;
        }
    }

    /// <summary>A context menu of bar items, shown as a ContextMenuStrip.</summary>
    public class PopupMenu : BarLinksHolder
    {
        public PopupMenu() { }
        public PopupMenu(BarManager manager) { Manager = manager; }
        public void ShowPopup(Point screenPoint)
        {
            // Each call builds a new ContextMenuStrip and disposes it once it closes, whereas
            // DevExpress shows its own popup window.
            var menu = new ContextMenuStrip();
            FillMenu(menu.Items);
            menu.Closed += (s, e) => menu.BeginInvoke((Action)menu.Dispose);
            menu.Show(screenPoint);
        }
    }

    public class BarStaticItem : BarItem
    {
        BarStaticItemSize autoSize; int width; StringAlignment textAlignment;
        public BarStaticItem() { }
        public BarStaticItemSize AutoSize { get => autoSize; set { autoSize = value; RefreshLinks(); } }
        public BorderStyles Border { get; set; }
        public StringAlignment TextAlignment { get => textAlignment; set { textAlignment = value; RefreshLinks(); } }
        public int Width { get => width; set { width = value; RefreshLinks(); } }
        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu, bool inStatus)
        {
            if (inMenu) return base.CreateStripItem(link, true, false);
            var t = inStatus ? new ToolStripStatusLabel() : new ToolStripLabel();
            t.Click += (s, e) => OnClick(link);
            return t;
        }
        internal override void UpdateStripItem(ToolStripItem t)
        {
            base.UpdateStripItem(t);
            if (t is ToolStripMenuItem) return;
            if (t.Image != null && PaintStyle != BarItemPaintStyle.Caption) t.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            t.TextAlign = TextAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter : TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            if (t is ToolStripStatusLabel sl)
            {
                sl.Spring = AutoSize == BarStaticItemSize.Spring && Alignment != BarItemLinkAlignment.Right;
                sl.BorderSides = Border == BorderStyles.NoBorder ? ToolStripStatusLabelBorderSides.None : ToolStripStatusLabelBorderSides.All;
            }
            t.AutoSize = AutoSize != BarStaticItemSize.None || Width <= 0;
            if (!t.AutoSize) t.Width = Width;
        }
    }

    /// <summary>An item holding an editor (its Edit repository item) for EditValue; progress bars are shown as ToolStripProgressBar.</summary>
    public class BarEditItem : BarItem
    {
        RepositoryItem edit; object editValue; int width = 100;
        public BarEditItem() { }
        public BarEditItem(BarManager manager) { Manager = manager; }
        public BarEditItem(BarManager manager, RepositoryItem edit) : this(manager) { Edit = edit; }
        public BarEditItem(BarManager manager, string caption) : this(manager) { Caption = caption; }
        public RepositoryItem Edit { get => edit; set { edit = value; foreach (BarItemLink l in LinksInternal) (l.Owner as Bar)?.Rebuild(); } }
        public int Width { get => width; set { width = value; RefreshLinks(); } }
        public object EditValue
        {
            get => editValue;
            set { if (Equals(editValue, value)) return; editValue = value; RefreshLinks(); }
        }

        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu, bool inStatus)
        {
            // Progress bar editors become a ToolStripProgressBar, and other editors become a
            // hosted editor control. DevExpress instead paints the editor inside the bar itself.
            if (edit is RepositoryItemProgressBar || edit is RepositoryItemMarqueeProgressBar)
                return new ToolStripProgressBar { Style = edit is RepositoryItemMarqueeProgressBar ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous };
            if (edit == null) return base.CreateStripItem(link, inMenu, inStatus);
            var editor = edit.CreateEditor();
            editor.Properties.Assign(edit);
            editor.EditValue = editValue;
            editor.EditValueChanged += (s, e) => editValue = editor.EditValue;
            return new ToolStripControlHost(editor);
        }
        internal override void UpdateStripItem(ToolStripItem t)
        {
            string text = t.Text;
            base.UpdateStripItem(t);
            t.AutoSize = false; t.Width = Width;
            if (t is ToolStripProgressBar pb)
            {
                t.Text = text;
                if (edit is RepositoryItemProgressBar p) { pb.Minimum = p.Minimum; pb.Maximum = Math.Max(p.Minimum, p.Maximum); }
                int v = 0;
                try { v = Convert.ToInt32(editValue ?? 0); } catch (Exception) { }
                pb.Value = Math.Max(pb.Minimum, Math.Min(pb.Maximum, v));
            }
            else if (t is ToolStripControlHost h && h.Control is DevExpress.XtraEditors.BaseEdit be && !Equals(be.EditValue, editValue)) be.EditValue = editValue;
        }
    }
}
