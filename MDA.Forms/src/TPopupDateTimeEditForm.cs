/*
 * Hosts a TDateTimeCalendar as the drop-down of an MDBaseDateTimeEdit. Each time the popup opens,
 * it copies the owner's Specify to the calendar and loads the owner's current value into it. The
 * calendar's Commit event then writes ResultValue back to the owner's EditValue and closes the
 * popup. The form size is measured once in the constructor and reused by CalcFormSizeCore.
 */
using System;
using DevExpress.XtraEditors.Popup;
using System.Drawing;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using Welroren.MDA.Utils;
using DevExpress.XtraEditors.ViewInfo;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 日期时间编辑的弹出窗体
    /// <remarks></remarks>
    /// </summary>
    public class TPopupDateTimeEditForm : PopupBaseForm
    {
        TDateTimeCalendar _Calendar;
        Size _CalendarSize = Size.Empty;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="ownerEdit"></param>
        public TPopupDateTimeEditForm(MDBaseDateTimeEdit ownerEdit)
            : base(ownerEdit)
        {
            _Calendar = new TDateTimeCalendar(Specify == DateTimeSpecificity.Date ? DateTime.Today : DateTime.Now);
            Controls.Add(_Calendar);
            // The measured size is kept in _CalendarSize so that CalcFormSizeCore can report it
            // later.
            using (Graphics g = CreateGraphics())
            {
                _CalendarSize = _Calendar.CalcBestSize(g);
            }
            ClientSize = _CalendarSize;
            _Calendar.Dock = DockStyle.Fill;
            // Removing the handler first keeps it attached only once.
            _Calendar.Commit -= new EventHandler(_Calendar_Commit);
            _Calendar.Commit += new EventHandler(_Calendar_Commit);
        }


        /// <summary>
        /// 回填数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void _Calendar_Commit(object sender, EventArgs e)
        {
            // Uses ResultValue, so a date-only editor receives the date with no time part.
            OwnerEdit.EditValue = ResultValue;
            OwnerEdit.ClosePopup();
        }

        /// <summary>
        /// 取窗体大小
        /// <remarks>呼叫 CalcFormSize 方法计算</remarks>
        /// </summary>
        /// <returns></returns>
        protected override Size CalcFormSizeCore()
        {
            return CalcFormSize(_CalendarSize);
        }


        /// <summary>
        /// 获取选择的数据
        /// </summary>
        public override object ResultValue
        {
            get
            {
                DateTime rs = DateTime.Now;
                if (Specify == DateTimeSpecificity.Date)
                {
                    rs = _Calendar.DateTime.Date;
                }
                else
                {
                    rs = _Calendar.DateTime;
                }
                return rs;
            }
        }
        /// <summary>
        /// 指定
        /// </summary>
        private DateTimeSpecificity Specify
        {
            get { return OwnerEdit.Properties.Specify; }
        }

        /// <summary>
        /// 拥有者
        /// </summary>
        public new MDBaseDateTimeEdit OwnerEdit
        {
            get { return base.OwnerEdit as MDBaseDateTimeEdit; }
        }

        /// <summary>
        /// 处理按键消息
        /// <remarks>Tab键处理相应的逻辑</remarks>
        /// </summary>
        /// <param name="e"></param>
        public override void ProcessKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                _Calendar.ProcessTabPopupKey();
            }
            // Tab only moves focus. Every key then goes to the calendar, where Enter commits, and
            // afterwards still reaches the base form.
            _Calendar.ProcessKeyDown(e);
            base.ProcessKeyDown(e);
        }

        /// <summary>
        /// 显示弹出窗体
        /// </summary>
        public override void ShowPopupForm()
        {
            _Calendar.Specify = Specify;
            DateTime opend = DateTime.Now;
            try
            {
                // A null edit value opens the popup on DateTimeHelper.Now. If reading the owner's
                // value throws, the exception is ignored and the popup opens on the DateTime.Now
                // set above.
                if (TConvert.IsAsNull(this.OwnerEdit.EditValue)) opend = DateTimeHelper.Now;
                else
                    opend = this.OwnerEdit.DateTime;
            }
            catch { }
            // In Date mode the time part is dropped before the value is shown.
            if (Specify == DateTimeSpecificity.Date) opend = opend.Date;
            // The same value sets both the selected day and the time box.
            _Calendar.ResetState(opend,opend);
            base.ShowPopupForm();
        }

        /// <summary>
        /// 取嵌入的控件
        /// </summary>
        protected override Control EmbeddedControl
        {
            get { return _Calendar; }
        }
    }
}
