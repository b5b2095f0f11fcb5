// Part of the stand-in for the DevExpress WinForms controls (not the real suite): editor buttons, items, enums and event args.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Undo, Redo, Delete, Ellipsis, Combo, DropDown, SpinUp, SpinDown, SpinLeft, SpinRight, Search, Clear }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum ProgressViewStyle { Solid, Broken }
    public enum StyleIndeterminate { Grayed, Unchecked, Inactive }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption) : this(kind) { Caption = caption; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image)
            : this(kind, caption) { Width = width; Enabled = enabled; Visible = visible; IsLeft = isLeft; ImageLocation = imageLocation; Image = image; }
        ButtonPredefines kind; string caption; bool enabled = true, visible = true; Image image;
        public ButtonPredefines Kind { get => kind; set { kind = value; OnChanged(); } }
        public string Caption { get => caption; set { caption = value; OnChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public Image Image { get => image; set { image = value; OnChanged(); } }
        public int Width { get; set; } = -1;
        public bool IsLeft { get; set; }
        public bool IsDefaultButton { get; set; }
        public ImageLocation ImageLocation { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public EditorButtonCollection Collection { get; internal set; }
        public int Index => Collection == null ? -1 : Collection.IndexOf(this);
        void OnChanged() => Collection?.RaiseChanged();
        /// <summary>The text shown on the button for its kind.</summary>
        public string DisplayText
        {
            get
            {
                if (!string.IsNullOrEmpty(Caption) || Kind == ButtonPredefines.Glyph) return Caption ?? "";
                switch (Kind)
                {
                    case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "×";
                    case ButtonPredefines.Up: case ButtonPredefines.SpinUp: return "▲";
                    case ButtonPredefines.Down: case ButtonPredefines.SpinDown: case ButtonPredefines.Combo: case ButtonPredefines.DropDown: return "▼";
                    case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "◄";
                    case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return "►";
                    case ButtonPredefines.OK: return "√";
                    case ButtonPredefines.Plus: return "+";
                    case ButtonPredefines.Minus: return "-";
                    case ButtonPredefines.Search: return "?";
                    default: return "…";
                }
            }
        }
    }


    public class EditorButtonCollection : CollectionBase
    {
        public event EventHandler CollectionChanged;
        internal void RaiseChanged() => CollectionChanged?.Invoke(this, EventArgs.Empty);
        public EditorButton this[int index] => (EditorButton)List[index];
        public int Add(EditorButton b) => List.Add(b);
        public void Insert(int index, EditorButton b) => List.Insert(index, b);
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
        public void Remove(EditorButton b) => List.Remove(b);
        public int IndexOf(EditorButton b) => List.IndexOf(b);
        public bool Contains(EditorButton b) => List.Contains(b);
        public void Assign(EditorButtonCollection src)
        {
            Clear();
            foreach (EditorButton b in src)
                Add(new EditorButton(b.Kind, b.Caption, b.Width, b.Enabled, b.Visible, b.IsLeft, b.ImageLocation, b.Image) { IsDefaultButton = b.IsDefaultButton, ToolTip = b.ToolTip, Tag = b.Tag });
        }
        protected override void OnInsertComplete(int index, object value) { ((EditorButton)value).Collection = this; RaiseChanged(); }
        protected override void OnRemoveComplete(int index, object value) { ((EditorButton)value).Collection = null; RaiseChanged(); }
        protected override void OnClearComplete() => RaiseChanged();
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public ChangingEventArgs(object oldValue, object newValue, bool cancel) : this(oldValue, newValue) { Cancel = cancel; }
        public object OldValue { get; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue) { EditValue = editValue; }
        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }



    public class ComboBoxItem
    {
        public ComboBoxItem() { }
        public ComboBoxItem(object value) { Value = value; }
        public virtual object Value { get; set; }
        public override string ToString() => Value?.ToString() ?? "";
    }

    /// <summary>Items of a combo box: plain objects or ComboBoxItem.</summary>
    public class ComboBoxItemCollection : CollectionBase
    {
        public ComboBoxItemCollection() { }
        public ComboBoxItemCollection(Repository.RepositoryItem owner) { Owner = owner; }
        public Repository.RepositoryItem Owner { get; }
        int lockCount;
        public event CollectionChangeEventHandler CollectionChanged;
        public virtual object this[int index] { get => List[index]; set => List[index] = value; }
        public int Add(object item) => List.Add(item);
        public void AddRange(object[] items) { BeginUpdate(); foreach (var i in items) Add(i); EndUpdate(); }
        public void AddRange(ICollection items) { BeginUpdate(); foreach (var i in items) Add(i); EndUpdate(); }
        public void Insert(int index, object item) => List.Insert(index, item);
        public void Remove(object item) => List.Remove(item);
        public int IndexOf(object item) => List.IndexOf(item);
        public bool Contains(object item) => List.Contains(item);
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (--lockCount == 0) Changed(); }
        void Changed() { if (lockCount == 0) CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null)); }
        protected override void OnInsertComplete(int index, object value) => Changed();
        protected override void OnRemoveComplete(int index, object value) => Changed();
        protected override void OnClearComplete() => Changed();
        protected override void OnSetComplete(int index, object oldValue, object newValue) => Changed();
        public virtual void Assign(ComboBoxItemCollection src) { BeginUpdate(); Clear(); foreach (var i in src) Add(i); EndUpdate(); }
    }

    public class ImageComboBoxItem : ComboBoxItem
    {
        public ImageComboBoxItem() { }
        public ImageComboBoxItem(object value) : base(value) { }
        public ImageComboBoxItem(string description, object value) : base(value) { Description = description; }
        public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, imageIndex, imageIndex) { }
        public string Description { get; set; }
        public int ImageIndex { get; set; } = -1;
        public override string ToString() => Description ?? base.ToString();
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public ImageComboBoxItemCollection(Repository.RepositoryItem owner) : base(owner) { }
        public new ImageComboBoxItem this[int index] { get => (ImageComboBoxItem)List[index]; set => List[index] = value; }
        public void Add(ImageComboBoxItem item) => base.Add(item);
        public void AddRange(ImageComboBoxItem[] items) => base.AddRange(items);
        public ImageComboBoxItem GetItem(object value)
        {
            foreach (ImageComboBoxItem i in List) if (Equals(i.Value, value) || (i.Value != null && value != null && i.Value.ToString() == value.ToString() && !(value is string && i.Value is string))) return i;
            return null;
        }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class RadioGroupItemCollection : CollectionBase
    {
        public event EventHandler CollectionChanged;
        public RadioGroupItem this[int index] => (RadioGroupItem)List[index];
        public int Add(RadioGroupItem item) => List.Add(item);
        public void AddRange(RadioGroupItem[] items) { foreach (var i in items) Add(i); }
        public int GetItemIndexByValue(object value) { for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i; return -1; }
        public void Assign(RadioGroupItemCollection src) { Clear(); foreach (RadioGroupItem i in src) Add(new RadioGroupItem(i.Value, i.Description) { Enabled = i.Enabled }); }
        protected override void OnInsertComplete(int index, object value) => CollectionChanged?.Invoke(this, EventArgs.Empty);
        protected override void OnRemoveComplete(int index, object value) => CollectionChanged?.Invoke(this, EventArgs.Empty);
        protected override void OnClearComplete() => CollectionChanged?.Invoke(this, EventArgs.Empty);
    }
}
