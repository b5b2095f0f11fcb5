/*
 * Combines a single-selection month calendar with an up-down time picker docked below it, and
 * raises Commit when a value is chosen. The reported DateTime takes the day from the calendar and,
 * unless Specify is Date, the time of day from the picker. Callers therefore set Specify and call
 * ResetState before showing the control, and read DateTime when Commit fires.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 日期时间日历: a month calendar with a time box below it (shown unless only the date is
    /// wanted). Picking a day (date only) or Enter commits the value; Tab moves between the two.
    /// </summary>
    public class TDateTimeCalendar : Control
    {
        private readonly MonthCalendar calendar = new MonthCalendar();
        private readonly DateTimePicker time = new DateTimePicker();
        private DateTimeSpecificity specify = DateTimeSpecificity.Datetime;

        /// <summary>选定值时发生</summary>
        public event EventHandler Commit;

        public TDateTimeCalendar(DateTime value)
        {
            calendar.MaxSelectionCount = 1;
            calendar.Dock = DockStyle.Fill;
            // Clicking a day commits at once only in date-only mode; otherwise the time still has
            // to be set, and Enter commits.
            calendar.DateSelected += delegate { if (specify == DateTimeSpecificity.Date) OnCommit(); };
            time.Format = DateTimePickerFormat.Time;
            time.ShowUpDown = true;
            time.Dock = DockStyle.Bottom;
            Controls.Add(calendar);
            Controls.Add(time);
            ResetState(value, value);
        }

        /// <summary>精确度: with Date the time box is hidden</summary>
        public DateTimeSpecificity Specify
        {
            get { return specify; }
            set
            {
                specify = value;
                time.Visible = value != DateTimeSpecificity.Date;
            }
        }

        /// <summary>选定的日期时间</summary>
        public DateTime DateTime
        {
            get
            {
                DateTime date = calendar.SelectionStart.Date;
                // Example: a selected day D with a picker time of 14:30 gives D at 14:30; in Date
                // mode the time is dropped and D at midnight is returned.
                return specify == DateTimeSpecificity.Date ? date : date + time.Value.TimeOfDay;
            }
        }

        public Size CalcBestSize(Graphics g)
        {
            Size size = calendar.SingleMonthSize;
            return new Size(size.Width, size.Height + (time.Visible ? time.PreferredSize.Height : 0));
        }

        /// <summary>重设显示的值</summary>
        public void ResetState(DateTime editValue, DateTime focusedValue)
        {
            calendar.SetDate(focusedValue.Date);
            // Only TimeOfDay is ever read back from the picker, so a fixed date is used and only
            // the time taken from editValue matters.
            time.Value = new DateTime(2000, 1, 1) + editValue.TimeOfDay;
        }

        public void ProcessTabPopupKey()
        {
            // Tab alternates focus: into the visible time box when it lacks focus, otherwise back
            // to the calendar.
            if (time.Visible && !time.Focused) time.Focus();
            else calendar.Focus();
        }

        public void ProcessKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                OnCommit();
                e.Handled = true;
            }
        }

        protected virtual void OnCommit()
        {
            if (Commit != null)
                Commit(this, EventArgs.Empty);
        }
    }
}
