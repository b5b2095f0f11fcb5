// Part of the stand-in for the DevExpress WinForms controls (not the real suite): a bar (tool bar, main menu
// or status bar), its links to items and their persisted form.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class OptionsBar
    {
        bool disableClose, multiLine, useWholeRow, allowQuick = true, dragBorder = true, sizeGrip;
        internal Action Changed;
        bool Set(ref bool f, bool v) { if (f != v) { f = v; Changed?.Invoke(); } return v; }
        public bool DisableClose { get => disableClose; set => Set(ref disableClose, value); }
        public bool MultiLine { get => multiLine; set => Set(ref multiLine, value); }
        public bool UseWholeRow { get => useWholeRow; set => Set(ref useWholeRow, value); }
        public bool AllowQuickCustomization { get => allowQuick; set => Set(ref allowQuick, value); }
        public bool DrawDragBorder { get => dragBorder; set => Set(ref dragBorder, value); }
        public bool DrawSizeGrip { get => sizeGrip; set => Set(ref sizeGrip, value); }
    }

    public class Bar : Component
    {
        ToolStrip strip; bool visible = true; int lockCount;
        BarDockStyle dockStyle = BarDockStyle.Top; int dockRow, dockCol;

        public Bar(BarManager manager)
        {
            Manager = manager;
            ItemLinks = new BarItemLinkCollection(this);
            LinksPersistInfo = new LinksInfo(this);
            OptionsBar.Changed = () => { RemoveStrip(); Manager?.UpdateLayout(); };
            manager?.Bars.Add(this);
        }
        public BarManager Manager { get; }
        public string BarName { get; set; } = "";
        string text;
        public string Text { get => text; set { text = value; if (strip != null) strip.Text = value; } }
        public BarCanDockStyle CanDockStyle { get; set; } = BarCanDockStyle.All;
        public Size FloatSize { get; set; }
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public bool IsMainMenu => Manager != null && Manager.MainMenu == this;
        internal bool IsStatusBar => Manager != null && (Manager.StatusBar == this || Manager.StatusBar == null && dockStyle == BarDockStyle.Bottom && OptionsBar.DrawSizeGrip);
        public bool Visible { get => visible; set { if (visible == value) return; visible = value; Manager?.UpdateLayout(); } }
        public BarDockStyle DockStyle { get => dockStyle; set { dockStyle = value; Manager?.UpdateLayout(); } }
        public int DockRow { get => dockRow; set { dockRow = value; Manager?.UpdateLayout(); } }
        public int DockCol { get => dockCol; set { dockCol = value; Manager?.UpdateLayout(); } }
        public void ApplyDockRowCol() => Manager?.UpdateLayout();

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void RemoveLink(BarItemLink link) { if (link != null) ItemLinks.Remove(link); }
        public void ClearLinks() => ItemLinks.Clear();
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0) lockCount--; Rebuild(); }

        /// <summary>The strip showing this bar: MenuStrip for the main menu, StatusStrip for the status bar, else ToolStrip.</summary>
        internal ToolStrip GetStrip()
        {
            // Each bar is shown as a WinForms MenuStrip, StatusStrip or ToolStrip, which is
            // replaced whenever the bar's kind changes. DevExpress instead draws its bars in its
            // own dock controls.
            Type want = IsMainMenu ? typeof(MenuStrip) : IsStatusBar ? typeof(StatusStrip) : typeof(ToolStrip);
            if (strip == null || strip.GetType() != want)
            {
                RemoveStrip();
                strip = IsMainMenu ? new MenuStrip() : IsStatusBar ? new StatusStrip { SizingGrip = OptionsBar.DrawSizeGrip } : new ToolStrip();
                strip.Name = BarName; strip.Text = Text;
                if (!IsMainMenu && !IsStatusBar && !OptionsBar.DrawDragBorder) strip.GripStyle = ToolStripGripStyle.Hidden;
                if (!IsMainMenu && OptionsBar.MultiLine) strip.LayoutStyle = ToolStripLayoutStyle.Flow;
                strip.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right && strip.GetItemAt(e.Location) == null) Manager?.ShowBarsMenu(strip, e.Location); };
                if (strip is StatusStrip ss) ss.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
                Fill();
            }
            return strip;
        }

        internal void RemoveStrip()
        {
            if (strip == null) return;
            if (strip.Parent is Form f && f.MainMenuStrip == strip) f.MainMenuStrip = null;
            strip.Parent?.Controls.Remove(strip);
            strip.Dispose(); strip = null;
        }

        void Fill()
        {
            strip.SuspendLayout();
            foreach (ToolStripItem ti in strip.Items.Cast<ToolStripItem>().ToList()) ti.Dispose();
            strip.Items.Clear();
            foreach (BarItemLink link in ItemLinks)
            {
                if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(link.CreateStripItem(IsMainMenu, IsStatusBar));
            }
            strip.ResumeLayout();
        }

        /// <summary>Refills the strip after its links changed.</summary>
        internal void Rebuild()
        {
            if (lockCount > 0) return;
            if (strip != null) Fill();
            Manager?.UpdateLayout();
        }

        protected override void Dispose(bool disposing)
        {
            // a form left to the finalizer disposes its bars there: their windows belong to the UI thread
            if (disposing && strip != null && strip.InvokeRequired) strip = null;
            else if (disposing)
            {
                ItemLinks.Clear();
                RemoveStrip();
                if (Manager != null && Manager.Bars.IndexOf(this) >= 0) Manager.Bars.Remove(this);
            }
            base.Dispose(disposing);
        }
    }

    public enum BarItemLinkAlignment { Default, Left, Right }

    /// <summary>An item placed on a bar, sub menu or popup menu.</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item, object owner, bool beginGroup) { Item = item; Owner = owner; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        internal object Owner { get; }
        public Bar Bar => Owner as Bar;
        public bool BeginGroup { get; set; }
        internal ToolStripItem StripItem { get; private set; }
        internal ToolStripItem CreateStripItem(bool inMenu, bool inStatus)
        {
            StripItem = Item.CreateStripItem(this, inMenu, inStatus);
            Item.UpdateStripItem(StripItem);
            return StripItem;
        }
        internal void Update() { if (StripItem != null && !StripItem.IsDisposed) Item.UpdateStripItem(StripItem); }
    }

    public class BarItemLinkCollection : CollectionBase
    {
        readonly object owner;
        internal BarItemLinkCollection(object owner) { this.owner = owner; }
        public BarItemLink this[int index] => (BarItemLink)List[index];
        public BarItemLink Add(BarItem item) => Add(item, false);
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            var link = new BarItemLink(item, owner, beginGroup);
            List.Add(link);
            return link;
        }
        public void Remove(BarItemLink link) => List.Remove(link);
        protected override void OnInsertComplete(int index, object value) { var l = (BarItemLink)value; l.Item.LinksInternal.Add(l); l.Item.Manager = l.Item.Manager ?? Manager; Changed(); }
        protected override void OnRemoveComplete(int index, object value) { ((BarItemLink)value).Item.LinksInternal.Remove((BarItemLink)value); Changed(); }
        protected override void OnClear() { foreach (BarItemLink l in List) l.Item.LinksInternal.Remove(l); }
        protected override void OnClearComplete() => Changed();
        BarManager Manager => (owner as Bar)?.Manager ?? (owner as BarItem)?.Manager;
        void Changed()
        {
            if (owner is Bar b) b.Rebuild();
            else if (owner is BarItem i) i.RefreshLinks();
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) : this(item) { BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }

    /// <summary>The bar's list of links as set up in code; each added entry also becomes a link on the bar.</summary>
    public class LinksInfo : CollectionBase
    {
        readonly Bar bar;
        internal LinksInfo(Bar bar) { this.bar = bar; }
        public LinkPersistInfo this[int index] => (LinkPersistInfo)List[index];
        public int Add(LinkPersistInfo info) => List.Add(info);
        public void AddRange(LinkPersistInfo[] infos) { bar.BeginUpdate(); try { foreach (var i in infos) Add(i); } finally { bar.EndUpdate(); } }
        protected override void OnInsertComplete(int index, object value)
        {
            var info = (LinkPersistInfo)value;
            if (info.Item != null) bar.ItemLinks.Add(info.Item, info.BeginGroup);
        }
    }
}
