// Part of the stand-in for the DevExpress WinForms controls (not the real suite): repository items (editor settings shared by an editor and by grid columns).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor kind; creates editors, view infos and painters of its kind and formats values for display.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        int lockEvents, lockUpdate;
        bool readOnly;
        public virtual string EditorTypeName { get { var n = GetType().Name; return n.StartsWith("RepositoryItem") ? n.Substring(14) + (n == "RepositoryItemComboBox" || n == "RepositoryItemImageComboBox" ? "Edit" : "") : n; } }
        protected virtual EditorClassInfo EditorClassInfo => EditorRegistrationInfo.Default.Editors[EditorTypeName] ?? EditorRegistrationInfo.Default.Editors.FindByType(GetType(), false);
        internal EditorClassInfo ClassInfo => EditorClassInfo;
        public BaseEdit OwnerEdit { get; private set; }
        internal void SetOwnerEdit(BaseEdit e) => OwnerEdit = e;
        public string Name { get; set; }
        public object Tag { get; set; }
        public virtual bool ReadOnly { get => readOnly; set { if (readOnly == value) return; readOnly = value; OnPropertiesChanged(); } }
        /// <summary>
        /// In this stub, Enabled, AutoHeight, NullText and BorderStyle are plain auto-properties,
        /// so setting them does not call OnPropertiesChanged and the owning editor is not
        /// refreshed; ReadOnly is the only RepositoryItem setter that notifies. In DevExpress,
        /// changing these properties notifies the editor.
        /// </summary>
        public bool Enabled { get; set; } = true;
        public bool AutoHeight { get; set; } = true;
        public string NullText { get; set; } = "";
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public bool IsLockEvents => lockEvents > 0;
        public void LockEvents() => lockEvents++;
        public void UnLockEvents() { if (lockEvents > 0) lockEvents--; }
        public void BeginUpdate() => lockUpdate++;
        public void EndUpdate() { if (lockUpdate > 0 && --lockUpdate == 0) OnPropertiesChanged(); }
        public virtual void BeginInit() => BeginUpdate();
        public virtual void EndInit() => EndUpdate();
        protected internal virtual void OnPropertiesChanged()
        {
            if (lockUpdate > 0) return;
            OwnerEdit?.OnPropertiesChanged();
        }

        public virtual BaseEdit CreateEditor()
        {
            var info = EditorClassInfo;
            var edit = (BaseEdit)Activator.CreateInstance(info?.EditorType ?? typeof(TextEdit));
            edit.Properties.Assign(this);
            return edit;
        }
        public virtual BaseEditViewInfo CreateViewInfo() { var info = EditorClassInfo; return info != null ? info.CreateViewInfo(this) : new BaseEditViewInfo(this); }
        public virtual BaseEditPainter CreatePainter() => EditorClassInfo?.Painter ?? new BaseEditPainter();

        /// <summary>Copies the settings and the event handlers of item.</summary>
        public virtual void Assign(RepositoryItem item)
        {
            if (item == null || item == this) return;
            BeginUpdate();
            readOnly = item.readOnly; Enabled = item.Enabled; AutoHeight = item.AutoHeight; NullText = item.NullText; BorderStyle = item.BorderStyle; Name = item.Name; Tag = item.Tag;
            Appearance.Assign(item.Appearance); DisplayFormat.Assign(item.DisplayFormat);
            Events.AddHandlers(item.Events);
            EndUpdate();
        }

        /// <summary>The text shown for an edit value.</summary>
        public virtual string GetDisplayText(object editValue) => GetDisplayText(DisplayFormat, editValue);
        public virtual string GetDisplayText(FormatInfo format, object editValue)
        {
            return (editValue == null || editValue is DBNull ? NullText : (format ?? DisplayFormat).GetDisplayText(editValue)) ?? "";
        }

        internal void Raise(object key, object sender, EventArgs e)
        {
            if (IsLockEvents) return;
            Delegate d = Events[key];
            d?.DynamicInvoke(sender, e);
        }
        internal static readonly object editValueChanged = new object(), editValueChanging = new object(), keyDown = new object(), buttonClick = new object();
        public event EventHandler EditValueChanged { add => Events.AddHandler(editValueChanged, value); remove => Events.RemoveHandler(editValueChanged, value); }
        public event ChangingEventHandler EditValueChanging { add => Events.AddHandler(editValueChanging, value); remove => Events.RemoveHandler(editValueChanging, value); }
        public event KeyEventHandler KeyDown { add => Events.AddHandler(keyDown, value); remove => Events.RemoveHandler(keyDown, value); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        char passwordChar;
        int maxLength;
        public MaskProperties Mask { get; } = new MaskProperties();
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        public int MaxLength { get => maxLength; set { maxLength = value; OnPropertiesChanged(); } }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            string s = base.GetDisplayText(format, editValue);
            return passwordChar != '\0' && !string.IsNullOrEmpty(s) ? new string(passwordChar, s.Length) : s;
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemTextEdit t) { passwordChar = t.passwordChar; maxLength = t.maxLength; Mask.Assign(t.Mask); }
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public bool WordWrap { get; set; } = true;
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemMemoEdit m) { WordWrap = m.WordWrap; ScrollBars = m.ScrollBars; }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles style;
        public RepositoryItemButtonEdit()
        {
            Buttons.Add(new EditorButton(DefaultButtonKind) { IsDefaultButton = true });
            Buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
        }
        protected virtual ButtonPredefines DefaultButtonKind => ButtonPredefines.Ellipsis;
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => style; set { style = value; OnPropertiesChanged(); } }
        public event ButtonPressedEventHandler ButtonClick { add => Events.AddHandler(buttonClick, value); remove => Events.RemoveHandler(buttonClick, value); }
        /// <summary>Whether the buttons are disabled while the editor is read-only.</summary>
        protected virtual bool ForceDisableButtonOnReadOnly => true;
        internal bool DisableButtonsOnReadOnly => ForceDisableButtonOnReadOnly;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemButtonEdit b) { Buttons.Assign(b.Buttons); style = b.style; }
        }
    }


    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemHyperLinkEdit() { Buttons.Clear(); }
        public string Caption { get; set; }
        public Color LinkColor { get; set; } = Color.Blue;
        public bool SingleClick { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue) => string.IsNullOrEmpty(Caption) ? base.GetDisplayText(format, editValue) : Caption;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemHyperLinkEdit h) { Caption = h.Caption; LinkColor = h.LinkColor; SingleClick = h.SingleClick; }
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        protected override ButtonPredefines DefaultButtonKind => ButtonPredefines.Combo;
        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemPopupBase p) { ShowDropDown = p.ShowDropDown; }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox() { Items = CreateItemCollection(); Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        protected virtual ComboBoxItemCollection CreateItemCollection() => new ComboBoxItemCollection(this);
        public ComboBoxItemCollection Items { get; }
        public int DropDownRows { get; set; } = 7;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemComboBox c) { Items.Assign(c.Items); DropDownRows = c.DropDownRows; }
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public RepositoryItemImageComboBox() { TextEditStyle = TextEditStyles.DisableTextEditor; }
        protected override ComboBoxItemCollection CreateItemCollection() => new ImageComboBoxItemCollection(this);
        public new ImageComboBoxItemCollection Items => (ImageComboBoxItemCollection)base.Items;
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var i = Items.GetItem(editValue is ComboBoxItem c ? c.Value : editValue);
            return i != null ? i.Description ?? "" : base.GetDisplayText(format, editValue);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemImageComboBox c) { SmallImages = c.SmallImages; LargeImages = c.LargeImages; }
        }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemDateEdit() { DisplayFormat.FormatType = FormatType.DateTime; DisplayFormat.FormatString = "d"; }
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MaxValue;
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemDateEdit d) { MinValue = d.MinValue; MaxValue = d.MaxValue; }
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; } = "";
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public CheckState GetCheckState(object value)
        {
            if (Same(value, ValueChecked)) return CheckState.Checked;
            if (Same(value, ValueUnchecked)) return CheckState.Unchecked;
            if (value is bool b) return b ? CheckState.Checked : CheckState.Unchecked;
            if (value == null || value is DBNull || Same(value, ValueGrayed)) return NullStyle == StyleIndeterminate.Unchecked ? CheckState.Unchecked : CheckState.Indeterminate;
            try { return Convert.ToDecimal(value) != 0 ? CheckState.Checked : CheckState.Unchecked; } catch { return CheckState.Indeterminate; }
        }
        static bool Same(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null || a is DBNull || b is DBNull) return false;
            try { return Convert.ToDecimal(a) == Convert.ToDecimal(b); } catch { return string.Equals(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase); }
        }
        public object GetValueByState(CheckState s) => s == CheckState.Checked ? ValueChecked : s == CheckState.Unchecked ? ValueUnchecked : ValueGrayed;
        public override string GetDisplayText(FormatInfo format, object editValue) => GetCheckState(editValue).ToString();
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemCheckEdit c) { Caption = c.Caption; ValueChecked = c.ValueChecked; ValueUnchecked = c.ValueUnchecked; ValueGrayed = c.ValueGrayed; NullStyle = c.NullStyle; }
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public override string GetDisplayText(FormatInfo format, object editValue) => "";
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup() { Items.CollectionChanged += (s, e) => OnPropertiesChanged(); }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get; set; }
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            int i = Items.GetItemIndexByValue(editValue);
            return i >= 0 ? Items[i].Description : base.GetDisplayText(format, editValue);
        }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemRadioGroup r) { Items.Assign(r.Items); Columns = r.Columns; }
        }
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public bool ShowTitle { get; set; }
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemBaseProgressBar p) { StartColor = p.StartColor; EndColor = p.EndColor; ProgressViewStyle = p.ProgressViewStyle; ShowTitle = p.ShowTitle; }
        }
    }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public override string GetDisplayText(FormatInfo format, object editValue) => ShowTitle ? base.GetDisplayText(format, editValue) : "";
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemProgressBar p) { Minimum = p.Minimum; Maximum = p.Maximum; Step = p.Step; }
        }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        bool stopped;
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public bool Stopped { get => stopped; set { stopped = value; OnPropertiesChanged(); } }
        public override string GetDisplayText(FormatInfo format, object editValue) => "";
        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemMarqueeProgressBar p) { MarqueeAnimationSpeed = p.MarqueeAnimationSpeed; stopped = p.stopped; }
        }
    }

    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItemCollection() { }
        public RepositoryItemCollection(IComponent owner) { Owner = owner; }
        public IComponent Owner { get; }
        public RepositoryItem this[int index] => (RepositoryItem)List[index];
        public RepositoryItem this[string name] { get { foreach (RepositoryItem r in List) if (r.Name == name) return r; return null; } }
        public int Add(RepositoryItem item) => List.Contains(item) ? List.IndexOf(item) : List.Add(item);
        public void AddRange(RepositoryItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(RepositoryItem item) => List.Remove(item);
        public bool Contains(RepositoryItem item) => List.Contains(item);
        public int IndexOf(RepositoryItem item) => List.IndexOf(item);
    }

}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

    /// <summary>Mask settings: numeric masks limit the keys; text that does not match the mask is not taken as the value.</summary>
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public char PlaceHolder { get; set; } = '_';
        public bool SaveLiteral { get; set; } = true;
        public void Assign(MaskProperties m) { MaskType = m.MaskType; EditMask = m.EditMask; PlaceHolder = m.PlaceHolder; SaveLiteral = m.SaveLiteral; }
        /// <summary>Whether text is acceptable input for this mask.</summary>
        public bool IsMatch(string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(EditMask)) return true;
            switch (MaskType)
            {
                case MaskType.Numeric: return decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out _);
                case MaskType.DateTime: case MaskType.DateTimeAdvancingCaret: return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out _);
                case MaskType.RegEx: case MaskType.Regular:
                    try { return System.Text.RegularExpressions.Regex.IsMatch(text, "^(?:" + EditMask + ")$"); } catch { return true; }
                default: return true;
            }
        }
    }
}
