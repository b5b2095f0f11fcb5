// Part of the stand-in for the DevExpress WinForms controls (not the real suite): popup menus (shown as ContextMenuStrip).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
        void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos);
    }

    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public DXMenuItemCollection Collection { get; internal set; }
        public event EventHandler Click;
        public virtual void OnClick() => Click?.Invoke(this, EventArgs.Empty);
        protected internal virtual ToolStripItem CreateStripItem()
        {
            var t = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            t.Click += (s, e) => OnClick();
            return t;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, null, image) { Checked = check; if (checkedChanged != null) CheckedChanged += checkedChanged; }
        bool check;
        public bool Checked { get => check; set { if (check == value) return; check = value; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler CheckedChanged;
        public override void OnClick() { Checked = !Checked; base.OnClick(); }
        protected internal override ToolStripItem CreateStripItem() { var t = (ToolStripMenuItem)base.CreateStripItem(); t.Checked = Checked; return t; }
    }

    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
        public event EventHandler BeforePopup;
        protected internal virtual void OnBeforePopup() => BeforePopup?.Invoke(this, EventArgs.Empty);
        protected internal override ToolStripItem CreateStripItem()
        {
            OnBeforePopup();
            var t = (ToolStripMenuItem)base.CreateStripItem();
            DXPopupMenu.Fill(t.DropDownItems, Items);
            return t;
        }
    }

    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        public DXPopupMenu(EventHandler beforePopup) { if (beforePopup != null) BeforePopup += beforePopup; }
        public IDXMenuManager MenuManager { get; set; }
        public event EventHandler CloseUp;
        internal static void Fill(ToolStripItemCollection target, DXMenuItemCollection items)
        {
            foreach (DXMenuItem i in items)
            {
                if (i.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(i.CreateStripItem());
            }
        }
        /// <summary>Shows the menu as a context menu strip at pos in control's client coordinates.</summary>
        public virtual void ShowPopup(Control control, Point pos)
        {
            OnBeforePopup();
            // This stub never reads MenuManager and always shows the menu as a WinForms
            // ContextMenuStrip. The DevExpress DXPopupMenu, by contrast, is shown through its
            // MenuManager when one is set.
            var strip = new ContextMenuStrip();
            Fill(strip.Items, Items);
            strip.Closed += (s, e) => { CloseUp?.Invoke(this, EventArgs.Empty); };
            if (strip.Items.Count > 0) strip.Show(control, pos);
        }
    }

    public class DXMenuItemCollection : CollectionBase
    {
        public DXMenuItem this[int index] => (DXMenuItem)List[index];
        public int Add(DXMenuItem item) { item.Collection = this; return List.Add(item); }
        public void Insert(int index, DXMenuItem item) { item.Collection = this; List.Insert(index, item); }
        public void Remove(DXMenuItem item) => List.Remove(item);
        public bool Contains(DXMenuItem item) => List.Contains(item);
        public int IndexOf(DXMenuItem item) => List.IndexOf(item);
        public void AddRange(DXMenuItem[] items) { foreach (var i in items) Add(i); }
    }

}
