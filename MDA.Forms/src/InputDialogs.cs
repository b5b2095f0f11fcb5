/*
 * Builds small modal input dialogs on one frame. MDInputDialogBase docks an OK/Cancel panel at the
 * bottom and closes with OK only when the overridable CanAccept agrees. Each subclass adds its
 * editor control and exposes the edited value as a property that callers read after ShowDialog
 * returns OK. GridColumnFormatDlg and FieldValueSaveForm each wrap the whole round trip in a
 * static method that creates, shows and disposes the dialog and applies the result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// The common frame of the small input dialogs: an OK and a Cancel button at the bottom and
    /// Accept/Cancel keys; the dialog's editor fills the rest.
    /// </summary>
    public class MDInputDialogBase : Form
    {
        protected readonly Button btnOK = new Button();
        protected readonly Button btnCancel = new Button();

        public MDInputDialogBase()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Panel buttons = new Panel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            btnOK.Text = "确定";
            btnCancel.Text = "取消";
            // Cancel closes the dialog by itself through its DialogResult. OK has none, so its
            // click handler decides whether the dialog closes.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnOK.Anchor = btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);
            // The buttons are placed by hand whenever the panel resizes: Cancel sits 8 pixels from
            // the right edge, OK sits 6 pixels left of Cancel, and both are 6 pixels down. For
            // example, a 420-wide panel with 75-wide buttons puts Cancel at x 337 and OK at x 256.
            buttons.Resize += delegate
            {
                btnCancel.Location = new Point(buttons.Width - btnCancel.Width - 8, 6);
                btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 6, 6);
            };
            // Setting DialogResult on a modal form closes it, so a false CanAccept keeps the
            // dialog open for correction.
            btnOK.Click += delegate { if (CanAccept()) DialogResult = DialogResult.OK; };
            Controls.Add(buttons);
            // Enter presses OK, and so runs CanAccept; Esc presses Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>Whether the entered value may be accepted.</summary>
        protected virtual bool CanAccept()
        {
            return true;
        }
    }

    /// <summary>多行文字输入框: StrValue is the edited text, Text the title.</summary>
    public class MDStringFormDesign : MDInputDialogBase
    {
        private readonly TextBox memo = new TextBox();

        public MDStringFormDesign()
        {
            Text = "编辑";
            ClientSize = new Size(420, 260);
            FormBorderStyle = FormBorderStyle.Sizable;
            memo.Multiline = true;
            memo.AcceptsReturn = true;
            memo.ScrollBars = ScrollBars.Both;
            memo.Dock = DockStyle.Fill;
            Controls.Add(memo);
            // WinForms docks controls from the back of the z-order forward. Bringing the memo to
            // the front makes Fill take only the space left above the bottom-docked button panel.
            memo.BringToFront();
            // Clearing AcceptButton lets Enter insert a line break in the memo. The dialog is then
            // accepted only by clicking OK.
            AcceptButton = null;
        }

        public string StrValue
        {
            get { return memo.Text; }
            set { memo.Text = value; }
        }
    }

    /// <summary>单行文字输入框: LabelTitle names the value; when RegexStr is set the value must match it.</summary>
    public class MDShortStringFormDesign : MDInputDialogBase
    {
        private readonly Label label = new Label();
        private readonly TextBox edit = new TextBox();

        public MDShortStringFormDesign()
        {
            Text = "输入";
            ClientSize = new Size(340, 90);
            label.AutoSize = true;
            label.Location = new Point(10, 16);
            edit.Location = new Point(10, 36);
            edit.Width = 320;
            edit.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            Controls.Add(label);
            Controls.Add(edit);
        }

        public string LabelTitle
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public string StrValue
        {
            get { return edit.Text; }
            set { edit.Text = value; }
        }

        /// <summary>值必须符合的正则表达式</summary>
        public string RegexStr { get; set; }

        protected override bool CanAccept()
        {
            // An empty or unset RegexStr accepts anything. Otherwise Regex.IsMatch succeeds on a
            // match anywhere in the text unless the pattern is anchored, so the pattern \d+
            // accepts "ab12" while ^\d+$ does not.
            if (string.IsNullOrEmpty(RegexStr) || Regex.IsMatch(StrValue, RegexStr)) return true;
            // After the message, focus returns to the text box, and returning false leaves the
            // dialog open.
            MessageBox.Show(this, string.Format("\"{0}\"的格式不正确", StrValue), Text);
            edit.Focus();
            return false;
        }
    }

    /// <summary>日期输入框</summary>
    public class InputDateForm : MDInputDialogBase
    {
        private readonly DateTimePicker picker = new DateTimePicker();

        public InputDateForm(string title)
        {
            Text = title;
            ClientSize = new Size(260, 80);
            picker.Format = DateTimePickerFormat.Short;
            picker.Location = new Point(10, 12);
            picker.Width = 240;
            Controls.Add(picker);
        }

        public DateTime SelectedDate
        {
            // .Date drops any time part, so callers get midnight of the chosen day.
            get { return picker.Value.Date; }
            set
            {
                // Dates outside MinDate..MaxDate are ignored and the previous date stays, because
                // assigning them to DateTimePicker.Value throws.
                if (value >= picker.MinDate && value <= picker.MaxDate)
                    picker.Value = value;
            }
        }
    }

    /// <summary>合计栏显示格式: edits the display format of a summary item.</summary>
    public class GridColumnFormatDlg : MDInputDialogBase
    {
        private readonly ComboBox format = new ComboBox();

        public GridColumnFormatDlg()
        {
            Text = "显示格式";
            ClientSize = new Size(300, 80);
            format.Location = new Point(10, 12);
            format.Width = 280;
            // The empty entry clears the format. The combo keeps its default editable style, so
            // any other format string can be typed.
            format.Items.AddRange(new object[] { "", "{0}", "{0:n0}", "{0:n2}", "{0:c2}", "{0:p2}", "合计={0:n2}", "计数={0}" });
            Controls.Add(format);
        }

        /// <summary>Edits the item's display format; true when it was accepted.</summary>
        public static bool ShowDialog(GridSummaryItem item)
        {
            using (GridColumnFormatDlg dlg = new GridColumnFormatDlg())
            {
                // The dialog starts from the item's current format, and the item changes only when
                // the user presses OK.
                dlg.format.Text = item.DisplayFormat;
                if (dlg.ShowDialog() != DialogResult.OK) return false;
                item.DisplayFormat = dlg.format.Text;
                return true;
            }
        }
    }

    /// <summary>
    /// 保存默认值: keeps a field's value of a row as the preferred value of the user, of the
    /// user's role or of everyone, or clears the one kept.
    /// </summary>
    public class FieldValueSaveForm : MDInputDialogBase
    {
        private readonly RadioButton forUser = new RadioButton();
        private readonly RadioButton forRole = new RadioButton();
        private readonly RadioButton forAll = new RadioButton();
        private readonly CheckBox clear = new CheckBox();

        public FieldValueSaveForm()
        {
            Text = "保存默认值";
            ClientSize = new Size(260, 150);
            forUser.Text = "仅自己";
            forRole.Text = "本角色";
            forAll.Text = "所有人";
            clear.Text = "清除默认值";
            // The three radio buttons share the form as container, so checking one unchecks the
            // others. The clear box is independent of them.
            forUser.Checked = true;
            int y = 10;
            foreach (Control c in new Control[] { forUser, forRole, forAll, clear })
            {
                c.Location = new Point(14, y);
                c.Width = 220;
                y += 24;
                Controls.Add(c);
            }
        }

        public static void SaveDefaultValue(DataRow row, MDField field)
        {
            using (FieldValueSaveForm form = new FieldValueSaveForm())
            {
                form.Text = string.Format("保存默认值: {0}", field.Caption);
                if (form.ShowDialog() != DialogResult.OK) return;
                // The scope picks the key pair. Just me uses the current user ID with the default
                // role ID, the role uses the current role ID with the default user ID, and
                // everyone uses both defaults.
                int roleID = form.forRole.Checked ? AppEnv.Current.RoleID : FieldValueHelper.DefaultRoleID;
                int userID = form.forUser.Checked ? AppEnv.Current.UserID : FieldValueHelper.DefaultUserID;
                // With the clear box checked, the value kept for that key pair is removed and the
                // row's value is ignored.
                if (form.clear.Checked)
                    FieldValueHelper.ClearPreferValue(field, roleID, userID);
                else
                    FieldValueHelper.SavePreferValue(row, field, roleID, userID);
            }
        }
    }
}
