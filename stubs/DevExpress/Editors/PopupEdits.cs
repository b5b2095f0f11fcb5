// Part of the stand-in for the DevExpress WinForms controls (not the real suite): popup editors (combo box, image combo box, date edit) and their popup forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A button editor whose default button (or F4 / Alt+Down) opens a popup form created by CreatePopupForm.</summary>
    public class PopupBaseEdit : ButtonEdit
    {
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        [Browsable(false)]
        public PopupBaseForm PopupForm { get; private set; }
        [Browsable(false)]
        public bool IsPopupOpen { get; private set; }
        DateTime lastClose;
        protected virtual PopupBaseForm CreatePopupForm() => null;
        protected virtual bool CanShowPopup => Enabled && !(Properties.ReadOnly && Properties.DisableButtonsOnReadOnly);
        public virtual void ShowPopup()
        {
            if (IsPopupOpen || !CanShowPopup) return;
            if (PopupForm == null || PopupForm.IsDisposed) PopupForm = CreatePopupForm();
            if (PopupForm == null) return;
            IsPopupOpen = true;
            PopupForm.ShowPopupForm();
        }
        public void ClosePopup() => DoClosePopup(PopupCloseMode.Normal);
        public void CancelPopup() => DoClosePopup(PopupCloseMode.Cancel);
        /// <summary>Closes the popup; Normal, ButtonClick and CloseUpKey accept the popup's ResultValue.</summary>
        protected virtual void DoClosePopup(PopupCloseMode closeMode)
        {
            if (!IsPopupOpen) return;
            IsPopupOpen = false;
            lastClose = DateTime.Now;
            object value = PopupForm.ResultValue;
            PopupForm.HidePopupForm();
            if (closeMode != PopupCloseMode.Cancel && closeMode != PopupCloseMode.Immediate) AcceptPopupValue(value);
            if (MaskBox.Visible && MaskBox.CanFocus) MaskBox.Focus(); else if (CanFocus) Focus();
        }
        protected virtual void AcceptPopupValue(object val) => SetEditValue(val, true);
        protected override void OnClickButton(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown || button.IsDefaultButton)
            {
                if (IsPopupOpen) ClosePopup(); else if ((DateTime.Now - lastClose).TotalMilliseconds > 300) ShowPopup();
            }
            base.OnClickButton(button);
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Properties.ShowDropDown == ShowDropDown.SingleClick && Properties.TextEditStyle != TextEditStyles.Standard && !IsPopupOpen) ShowPopup();
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (Properties.ShowDropDown == ShowDropDown.DoubleClick && !IsPopupOpen) ShowPopup();
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (IsPopupOpen) { PopupForm.ProcessKeyDown(e); if (e.Handled) return; }
            else if (e.KeyCode == Keys.F4 && e.Modifiers == Keys.None || e.KeyCode == Keys.Down && e.Modifiers == Keys.Alt) { ShowPopup(); e.Handled = true; return; }
            base.OnKeyDown(e);
        }
        protected override void OnLeave(EventArgs e) { base.OnLeave(e); if (IsPopupOpen && !PopupForm.ContainsFocus) DoClosePopup(PopupCloseMode.Immediate); }
        protected override void Dispose(bool disposing) { if (disposing && PopupForm != null) { PopupForm.Dispose(); PopupForm = null; } base.Dispose(disposing); }
    }

    /// <summary>A popup editor choosing one of Properties.Items (typing is allowed unless TextEditStyle says otherwise).</summary>
    public class ComboBoxEdit : PopupBaseEdit
    {
        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
        public event EventHandler SelectedIndexChanged;
        protected override PopupBaseForm CreatePopupForm() => new PopupListBoxForm(this);
        [Browsable(false)]
        public int SelectedIndex
        {
            get => IndexOfValue(EditValue);
            set => SetEditValue(value >= 0 && value < Properties.Items.Count ? ItemValue(Properties.Items[value]) : null, false);
        }
        [Browsable(false)]
        public object SelectedItem { get { int i = SelectedIndex; return i >= 0 ? Properties.Items[i] : null; } set => EditValue = value is ComboBoxItem && !(this is ImageComboBoxEdit) ? value : ItemValue(value); }
        protected internal virtual object ItemValue(object item) => item;
        protected internal int IndexOfValue(object value)
        {
            if (value == null || value is DBNull) return -1;
            for (int i = 0; i < Properties.Items.Count; i++) { var v = ItemValue(Properties.Items[i]); if (Equals(v, value) || Equals(Properties.Items[i], value)) return i; }
            string s = value.ToString();
            for (int i = 0; i < Properties.Items.Count; i++) if (ItemValue(Properties.Items[i])?.ToString() == s) return i;
            return -1;
        }
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (Properties.IsLockEvents) return;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!IsPopupOpen && !Properties.ReadOnly && e.Modifiers == Keys.None && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && Properties.Items.Count > 0)
            {
                int i = Math.Max(-1, SelectedIndex) + (e.KeyCode == Keys.Down ? 1 : -1);
                if (i >= 0 && i < Properties.Items.Count) SetEditValue(ItemValue(Properties.Items[i]), true);
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }

    /// <summary>A combo box whose items are (description, value, image); EditValue is the item's value, the description is shown.</summary>
    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
        protected internal override object ItemValue(object item) => item is ComboBoxItem c ? c.Value : item;
        public new ImageComboBoxItem SelectedItem { get => Properties.Items.GetItem(EditValue); set => EditValue = value?.Value; }
        protected override string GetEditText(object value) => Properties.GetDisplayText(value);
        protected override object ParseText(string text)
        {
            foreach (ImageComboBoxItem i in Properties.Items) if (i.Description == text) return i.Value;
            return EditValue;
        }
        Image CurrentImage => ImageCollection.GetImageListImage(Properties.SmallImages, SelectedItem?.ImageIndex ?? -1);
        protected override void LayoutEditor()
        {
            base.LayoutEditor();
            var img = CurrentImage;
            if (img != null && MaskBox != null) { MaskBox.Left += img.Width + 2; MaskBox.Width = Math.Max(0, MaskBox.Width - img.Width - 2); }
        }
        public override void UpdateDisplayText() { base.UpdateDisplayText(); PerformLayout(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var img = CurrentImage;
            if (img != null) e.Graphics.DrawImage(img, ContentRect.X + 1, (Height - img.Height) / 2, img.Width, img.Height);
        }
    }

    /// <summary>A date editor: DateTime value edited as text or picked from a calendar popup.</summary>
    public class DateEdit : PopupBaseEdit
    {
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
        protected override PopupBaseForm CreatePopupForm() => new PopupDateEditForm(this);
        [Browsable(false)]
        public DateTime DateTime { get => EditValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
        protected override object ParseText(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            return DateTime.TryParse(text, out var d) ? (object)d : EditValue;
        }
        protected override void FlushPendingEditActions() { if (!(EditValue is DateTime) && EditValue != null && !(EditValue is DBNull)) UpdateDisplayText(); }
    }
}

namespace DevExpress.XtraEditors.Popup
{
    /// <summary>The borderless form shown under a popup editor; holds its EmbeddedControl.</summary>
    public class PopupBaseForm : Form
    {
        public PopupBaseForm(PopupBaseEdit ownerEdit)
        {
            OwnerEdit = ownerEdit;
            FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; StartPosition = FormStartPosition.Manual; KeyPreview = true;
            Padding = new Padding(1); BackColor = SystemColors.ControlDark;
        }
        public PopupBaseEdit OwnerEdit { get; }
        public virtual object ResultValue => OwnerEdit.EditValue;
        protected virtual Control EmbeddedControl => null;
        protected virtual Size CalcFormSizeCore() => CalcFormSize(EmbeddedControl?.PreferredSize ?? new Size(OwnerEdit.Width, 150));
        /// <summary>The form size for a content size: at least the editor's width, plus the border.</summary>
        protected Size CalcFormSize(Size contentSize)
        {
            return new Size(Math.Max(contentSize.Width + 2, OwnerEdit.Width), contentSize.Height + 2);
        }
        public virtual void ShowPopupForm()
        {
            Size = CalcFormSizeCore();
            var p = OwnerEdit.PointToScreen(new Point(0, OwnerEdit.Height));
            var wa = Screen.FromControl(OwnerEdit).WorkingArea;
            if (p.Y + Height > wa.Bottom) p.Y = Math.Max(wa.Top, p.Y - OwnerEdit.Height - Height);
            if (p.X + Width > wa.Right) p.X = Math.Max(wa.Left, wa.Right - Width);
            Location = p;
            var owner = OwnerEdit.FindForm();
            if (owner != null && Owner != owner) Owner = owner;
            Show();
            EmbeddedControl?.Focus();
        }
        public virtual void HidePopupForm() => Hide();
        public virtual void ProcessKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { OwnerEdit.CancelPopup(); e.Handled = true; }
            else if (e.KeyCode == Keys.Enter) { OwnerEdit.ClosePopup(); e.Handled = true; }
        }
        protected override void OnKeyDown(KeyEventArgs e) { ProcessKeyDown(e); if (!e.Handled) base.OnKeyDown(e); }
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape || keyData == Keys.Enter) { var e = new KeyEventArgs(keyData); ProcessKeyDown(e); if (e.Handled) return true; }
            return base.ProcessDialogKey(keyData);
        }
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (OwnerEdit.IsPopupOpen) BeginInvoke((Action)(() => { if (OwnerEdit.IsPopupOpen && !ContainsFocus) OwnerEdit.CancelPopup(); }));
        }
    }

    /// <summary>The list of a combo box's items.</summary>
    public class PopupListBoxForm : PopupBaseForm
    {
        readonly ListBox list = new ListBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, IntegralHeight = false };
        public PopupListBoxForm(ComboBoxEdit ownerEdit) : base(ownerEdit)
        {
            Controls.Add(list);
            var imgs = (ownerEdit as ImageComboBoxEdit)?.Properties.SmallImages;
            if (imgs != null) { list.DrawMode = DrawMode.OwnerDrawFixed; list.DrawItem += DrawImageItem; }
            list.MouseClick += (s, e) => { if (list.IndexFromPoint(e.Location) >= 0) OwnerEdit.ClosePopup(); };
        }
        public new ComboBoxEdit OwnerEdit => (ComboBoxEdit)base.OwnerEdit;
        protected override Control EmbeddedControl => list;
        public override object ResultValue => list.SelectedIndex >= 0 ? OwnerEdit.ItemValue(OwnerEdit.Properties.Items[list.SelectedIndex]) : OwnerEdit.EditValue;
        protected override Size CalcFormSizeCore() => CalcFormSize(new Size(OwnerEdit.Width, list.ItemHeight * Math.Max(1, Math.Min(OwnerEdit.Properties.DropDownRows, OwnerEdit.Properties.Items.Count)) + 4));
        public override void ShowPopupForm()
        {
            list.BeginUpdate();
            list.Items.Clear();
            foreach (var i in OwnerEdit.Properties.Items) list.Items.Add(i);
            list.EndUpdate();
            list.SelectedIndex = OwnerEdit.SelectedIndex;
            base.ShowPopupForm();
        }
        void DrawImageItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0) return;
            var item = list.Items[e.Index] as ImageComboBoxItem;
            var img = ImageCollection.GetImageListImage((OwnerEdit as ImageComboBoxEdit).Properties.SmallImages, item?.ImageIndex ?? -1);
            int x = e.Bounds.X + 1;
            if (img != null) { e.Graphics.DrawImage(img, x, e.Bounds.Y, Math.Min(img.Width, e.Bounds.Height), Math.Min(img.Height, e.Bounds.Height)); x += img.Width + 2; }
            TextRenderer.DrawText(e.Graphics, list.Items[e.Index].ToString(), e.Font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    /// <summary>A calendar for a date editor.</summary>
    public class PopupDateEditForm : PopupBaseForm
    {
        readonly MonthCalendar calendar = new MonthCalendar { MaxSelectionCount = 1 };
        public PopupDateEditForm(DateEdit ownerEdit) : base(ownerEdit)
        {
            Controls.Add(calendar);
            calendar.Location = new Point(1, 1);
            calendar.DateSelected += (s, e) => OwnerEdit.ClosePopup();
        }
        public new DateEdit OwnerEdit => (DateEdit)base.OwnerEdit;
        protected override Control EmbeddedControl => calendar;
        public override object ResultValue => calendar.SelectionStart.Date + (OwnerEdit.EditValue is DateTime d ? d.TimeOfDay : TimeSpan.Zero);
        protected override Size CalcFormSizeCore() => new Size(calendar.Width + 2, calendar.Height + 2);
        public override void ShowPopupForm()
        {
            var p = OwnerEdit.Properties;
            if (p.MinValue > DateTime.MinValue) calendar.MinDate = p.MinValue;
            if (p.MaxValue < DateTime.MaxValue) calendar.MaxDate = p.MaxValue;
            var d = OwnerEdit.EditValue is DateTime v ? v : DateTime.Today;
            if (d >= calendar.MinDate && d <= calendar.MaxDate) calendar.SetDate(d);
            base.ShowPopupForm();
        }
    }
}
