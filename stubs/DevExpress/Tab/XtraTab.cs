// Part of the stand-in for the DevExpress WinForms controls (not the real suite): tab control and tab pages (wrapping TabControl/TabPage).
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraTab
{
    /// <summary>A page of an XtraTabControl.</summary>
    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { UseVisualStyleBackColor = true; }
        public XtraTabPage(string text) : this() { Text = text; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class XtraTabPageCollection
    {
        readonly XtraTabControl owner;
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        TabControl.TabPageCollection Pages => ((TabControl)owner).TabPages;
        public int Count => Pages.Count;
        public XtraTabPage this[int index] => (XtraTabPage)Pages[index];
        public XtraTabPage Add(string text) { var p = new XtraTabPage(text); Pages.Add(p); return p; }
        public void Add(XtraTabPage page) => Pages.Add(page);
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Pages.Add(p); }
        public void Insert(int index, XtraTabPage page) => Pages.Insert(index, page);
        public void Remove(XtraTabPage page) => Pages.Remove(page);
        public void Clear() => Pages.Clear();
        public int IndexOf(XtraTabPage page) => Pages.IndexOf(page);
        public bool Contains(XtraTabPage page) => Pages.Contains(page);
    }


    /// <summary>A tab control holding XtraTabPages.</summary>
    public class XtraTabControl : TabControl, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() => SuspendLayout();
        public void EndInit() => ResumeLayout();
        DefaultBoolean showTabHeader = DefaultBoolean.Default;
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }
        public new XtraTabPageCollection TabPages { get; }
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }
        public int SelectedTabPageIndex { get => SelectedIndex; set => SelectedIndex = value; }
        public BorderStyles BorderStyle { get; set; }
        public DefaultBoolean ShowTabHeader
        {
            get => showTabHeader;
            // Only False changes the control here: it draws the headers as flat buttons in a fixed
            // one-pixel-high strip. Setting True or Default later leaves that look in place,
            // whereas in DevExpress the headers show again.
            set { showTabHeader = value; if (value == DefaultBoolean.False) { Appearance = TabAppearance.FlatButtons; ItemSize = new System.Drawing.Size(0, 1); SizeMode = TabSizeMode.Fixed; } }
        }
    }
}
