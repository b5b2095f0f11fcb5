// Part of the stand-in for the DevExpress WinForms controls (not the real suite): the bar manager, which
// shows its bars on the form as a MenuStrip (main menu), ToolStrips (tool bars) and a StatusStrip (status bar).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Customization;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { None = 0, Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
    public enum BarMdiMenuMergeStyle { Always, WhenChildActivated, OnlyWhenChildMaximized, Never }

    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        Control form; Bar mainMenu, statusBar; int lockCount; bool formHooked;

        public BarManager() { Bars = new Bars(this); Items = new BarItems(this); DockControls = new BarDockControls(); }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        public Bars Bars { get; }
        public BarItems Items { get; }
        public BarDockControls DockControls { get; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public int MaxItemId { get; set; }
        public BarMdiMenuMergeStyle MdiMenuMergeStyle { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public Control Form { get => form; set { form = value; UpdateLayout(); } }
        public Bar MainMenu { get => mainMenu; set { mainMenu = value; UpdateLayout(); } }
        public Bar StatusBar { get => statusBar; set { statusBar = value; UpdateLayout(); } }
        public Form GetForm() => form as Form ?? form?.FindForm();
        internal bool IsLocked => lockCount > 0;
        /// <summary>Shows an editor's context menu for the manager's form.</summary>
        public void ShowPopupMenu(DXPopupMenu menu, Control control, Point pos) => menu?.ShowPopup(control, pos);

        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0) lockCount--; UpdateLayout(); }
        public virtual void BeginInit() => BeginUpdate();
        public virtual void EndInit() => EndUpdate();

        internal Image GetImage(int index, bool large)
        {
            object images = large && LargeImages != null ? LargeImages : Images;
            return ImageCollection.GetImageListImage(images, index);
        }

        /// <summary>Puts each bar's strip into the dock control of its side (or shows it as the form's menu / status strip).</summary>
        internal void UpdateLayout()
        {
            if (IsLocked || form == null || form.IsDisposed) return;
            var docks = EnsureDockControls();
            foreach (Bar bar in Bars.Cast<Bar>().OrderBy(b => b.DockRow).ThenBy(b => b.DockCol).ToList())
            {
                ToolStrip strip = bar.GetStrip();
                BarDockControl dc = docks.FirstOrDefault(d => d.Dock == ToDock(bar.DockStyle)) ?? docks[0];
                if (!bar.Visible || bar.DockStyle == BarDockStyle.None) { strip.Parent?.Controls.Remove(strip); continue; }
                strip.Dock = dc.Dock;
                if (strip.Parent != dc) dc.Controls.Add(strip);
                // docked controls with the higher z-order are laid out nearer the edge: row 0 must be outermost
                dc.Controls.SetChildIndex(strip, 0);
                if (strip is MenuStrip ms && GetForm() is Form f && f.MainMenuStrip == null) f.MainMenuStrip = ms;
            }
            HookForm();
        }

        List<BarDockControl> EnsureDockControls()
        {
            if (DockControls.Count == 0) for (int i = 0; i < 4; i++) DockControls.Add(new BarDockControl());
            DockStyle[] sides = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
            var list = DockControls.Cast<BarDockControl>().ToList();
            for (int i = 0; i < list.Count; i++)
            {
                var dc = list[i];
                dc.Manager = this;
                if (dc.Dock == DockStyle.None || dc.Dock == DockStyle.Fill) dc.Dock = sides[i % 4];
                if (dc.Parent == null) form.Controls.Add(dc);
            }
            return list;
        }

        static DockStyle ToDock(BarDockStyle s) => s == BarDockStyle.Bottom ? DockStyle.Bottom : s == BarDockStyle.Left ? DockStyle.Left : s == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;

        /// <summary>Item shortcuts work on the whole form, also for items that are only on tool bars.</summary>
        void HookForm()
        {
            if (formHooked || !(GetForm() is Form f)) return;
            formHooked = true; f.KeyPreview = true;
            f.KeyDown += (s, e) =>
            {
                if (e.Handled || e.KeyData == Keys.None) return;
                var item = Items.Cast<BarItem>().FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == e.KeyData && i.Enabled && i.Visibility != BarItemVisibility.Never && i.Links.Count > 0);
                if (item != null) { item.PerformClick(); e.Handled = true; }
            };
        }

        internal void ShowBarsMenu(Control c, Point p)
        {
            var menu = new ContextMenuStrip();
            foreach (Bar b in Bars)
            {
                if (b.IsMainMenu) continue;
                var bar = b;
                var mi = new ToolStripMenuItem(string.IsNullOrEmpty(b.Text) ? b.BarName : b.Text) { Checked = b.Visible, Enabled = !b.OptionsBar.DisableClose };
                mi.Click += (s, e) => bar.Visible = !bar.Visible;
                menu.Items.Add(mi);
            }
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Customize...", null, (s, e) => Customize());
            menu.Show(c, p);
        }

        public event CreateCustomizationFormEventHandler CreateCustomizationForm;
        public event CreateToolbarEventHandler CreateToolbar;
        protected void RaiseCreateCustomizationForm(CreateCustomizationFormEventArgs e) => CreateCustomizationForm?.Invoke(this, e);
        protected virtual void RaiseCreateToolbar(CreateToolbarEventArgs e) => CreateToolbar?.Invoke(this, e);
        protected virtual CustomizationForm OnCreateCustomizationForm()
        {
            var e = new CreateCustomizationFormEventArgs(null);
            RaiseCreateCustomizationForm(e);
            var f = e.CustomizationForm ?? new CustomizationForm(new CustomizationControl(), null);
            f.Init(this);
            return f;
        }
        public void Customize() => OnCreateCustomizationForm()?.Show();
        internal Bar AddToolbar(string name)
        {
            var bar = new Bar(this) { BarName = name, Text = name, DockStyle = BarDockStyle.Top, DockRow = Bars.Count };
            RaiseCreateToolbar(new CreateToolbarEventArgs(bar));
            UpdateLayout();
            return bar;
        }

        /// <summary>Saves each bar's visibility and docking (one line per bar).</summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var w = new StreamWriter(stream);
            foreach (Bar b in Bars) w.WriteLine(string.Join("\t", b.BarName, b.Visible, (int)b.DockStyle, b.DockRow, b.DockCol));
            w.Flush();
        }
        public void RestoreLayoutFromStream(Stream stream)
        {
            var r = new StreamReader(stream);
            BeginUpdate();
            try
            {
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    var p = line.Split('\t');
                    var bar = p.Length == 5 ? Bars[p[0]] : null;
                    if (bar == null) continue;
                    bar.Visible = bool.Parse(p[1]); bar.DockStyle = (BarDockStyle)int.Parse(p[2]); bar.DockRow = int.Parse(p[3]); bar.DockCol = int.Parse(p[4]);
                }
            }
            catch (FormatException) { }
            finally { EndUpdate(); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Bar b in Bars.Cast<Bar>().ToList()) b.Dispose();
                foreach (BarItem i in Items.Cast<BarItem>().ToList()) i.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class Bars : CollectionBase
    {
        readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }
        public Bar this[int index] => (Bar)List[index];
        public Bar this[string barName] => List.Cast<Bar>().FirstOrDefault(b => string.Equals(b.BarName, barName, StringComparison.OrdinalIgnoreCase));
        public int Add(Bar bar) => List.Contains(bar) ? List.IndexOf(bar) : List.Add(bar);
        public void Remove(Bar bar) => List.Remove(bar);
        public int IndexOf(Bar bar) => List.IndexOf(bar);
        protected override void OnRemoveComplete(int index, object value) { ((Bar)value).RemoveStrip(); manager.UpdateLayout(); }
    }

    public class BarItems : CollectionBase
    {
        readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public BarItem this[int index] => (BarItem)List[index];
        public BarItem this[string name] => List.Cast<BarItem>().FirstOrDefault(i => i.Name == name);
        public int Add(BarItem item)
        {
            if (List.Contains(item)) return List.IndexOf(item);
            if (item.Id < 0 || List.Cast<BarItem>().Any(i => i.Id == item.Id)) item.Id = manager.MaxItemId;
            manager.MaxItemId = Math.Max(manager.MaxItemId, item.Id + 1);
            return List.Add(item);
        }
        public void Remove(BarItem item) => List.Remove(item);
        public int IndexOf(BarItem item) => List.IndexOf(item);
    }

    public class BarDockControls : CollectionBase
    {
        public BarDockControl this[int index] => (BarDockControl)List[index];
        public int Add(BarDockControl c) => List.Add(c);
    }

    /// <summary>A strip of the form's edge that holds the docked bars.</summary>
    [ToolboxItem(false)]
    public class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
        public BarManager Manager { get; set; }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right) Manager?.ShowBarsMenu(this, e.Location);
        }
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public override string ToString() => Key == Keys.None ? "" : new KeysConverter().ConvertToString(Key);
    }

    public class CreateCustomizationFormEventArgs : EventArgs
    {
        public CreateCustomizationFormEventArgs(CustomizationForm form) { CustomizationForm = form; }
        public CustomizationForm CustomizationForm { get; set; }
    }
    public delegate void CreateCustomizationFormEventHandler(object sender, CreateCustomizationFormEventArgs e);

    public class CreateToolbarEventArgs : EventArgs
    {
        public CreateToolbarEventArgs(Bar bar) { Bar = bar; }
        public Bar Bar { get; }
    }
    public delegate void CreateToolbarEventHandler(object sender, CreateToolbarEventArgs e);
}
