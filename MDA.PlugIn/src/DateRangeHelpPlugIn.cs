/*
 * On a seek for this field, asks for a start date and then an end date. It writes them as
 * "start:end", each in yyyy-MM-dd form.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 日期范围输入帮助: 查找字段值时依次询问起止日期, 写成范围串 "起:止" (RangeControl 的范围写法)
    /// </summary>
    public class DateRangeHelpPlugIn : BasePlugin_Field
    {
        const string DateFormat = "yyyy-MM-dd";

        public DateRangeHelpPlugIn(MDField owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            Owner.Seeking -= Owner_Seeking;
            Owner.Seeking += Owner_Seeking;
        }

        protected override void Deactivate()
        {
            Owner.Seeking -= Owner_Seeking;
            base.Deactivate();
        }

        private void Owner_Seeking(object sender, TFieldSeekArgs e)
        {
            if (e.IsDone || e.Row == null) return;
            // The seek is marked handled before the dialogs open, so other seek handlers are
            // skipped even if the user cancels.
            e.IsDone = true;
            DateTime from = DateTime.Today, to = DateTime.Today;
            // The end date is asked for only after the start date is confirmed. Cancelling either
            // dialog leaves the field unchanged.
            if (CommonBox.GetDate("开始日期", ref from) && CommonBox.GetDate("结束日期", ref to))
                Owner.AssignNoLookup(e.Row, string.Format("{0}:{1}", from.ToString(DateFormat), to.ToString(DateFormat)));
        }
    }
}
