/*
 * Describes a date window that is either a fixed start and due date (SpecialRange) or a period
 * relative to today, such as this or last week, month or year, today, yesterday, the last N days,
 * weeks or months, or Always. For relative types the StartDate and DueDate getters recompute from
 * DateTime.Today on every read and overwrite the stored fields; for SpecialRange they return the
 * stored fields. Value and AssignValue convert a range to and from four '|'-separated parts, and
 * AddQuery turns such a string into a Between condition on a TWhereInfo. The date and LaterValue
 * setters accept values only for certain types, so the type must be set first.
 */
using System;

namespace Welroren.MDA.Utils
{
    [Serializable()]
    public class DateRange
    {
        private DateRangeType dateRangeType;//日期时间段类型

        private DateTime startDate;//起始日期
        private DateTime dueDate;//结束日期

        /// <summary>
        /// The N of TheseDays, TheseWeeks or TheseMonths; the other types ignore it.
        /// </summary>
        private int laterValue;

        #region 构造
        /// <summary>
        /// 实例化一个日期段，默认不限
        /// </summary>
        public DateRange()
        { 
        }
        public DateRange(string value)
        {
            AssignValue(value);
        }
        public string Value
        {
            get
            {
                // Reads the StartDate and DueDate properties, so relative types write today's
                // resolved dates as parts two and three; AssignValue ignores those parts unless
                // the type is SpecialRange.
                return string.Format("{0}|{1}|{2}|{3}", TConvert.ToByte(DateRangeType), TConvert.ToString(StartDate),TConvert.ToString(DueDate), LaterValue);
            }
            set
            {
                AssignValue(value);
            }
        }
        public DateRange AssignValue(string value)
        {
            string[] obj = TStringHelper.Split(value, '|', true);
            DateRange d = this;
            // A null result or a count other than four resets only the type to Always; the stored
            // dates and laterValue keep whatever they held before.
            if (obj == null || obj.Length != 4)
            {
                DateRangeType = DateRangeType.Always;
                return d;
            }
            // The type is assigned first because the date setters store only under SpecialRange
            // and the LaterValue setter only under the These types; for other types the parsed
            // values are discarded.
            DateRangeType = (DateRangeType)TConvert.ToByte(obj[0]);
            if (DateRangeType == DateRangeType.SpecialRange)
            {
                StartDate = TConvert.ToDateTime(obj[1]);
                DueDate = TConvert.ToDateTime(obj[2]);
            }
            LaterValue = TConvert.ToInt(obj[3]);

            return d;
        }

        /// <summary>
        /// 日期时间段类型
        /// </summary>
        public DateRangeType DateRangeType
        {
            get
            {
                return dateRangeType;
            }
            set
            {
                dateRangeType = value;
            }
        }

        [Obsolete]
        public static DateRange Create(string value)
        {
            return new DateRange(value);
        }
        #endregion

        #region 带入条件一般方法


        [Obsolete("THis is same as AddQuery need delete later, By Jordan")]
        public static Welroren.MDA.Utils.TWhereInfo AddQry(Welroren.MDA.Utils.TWhereInfo qry, string FieldName, string RangeStr)
        {
            return AddQuery(qry, TWhereItemOperator.And, FieldName, RangeStr);
        }

        /// <summary>
        /// Joins the range condition to the existing conditions with And.
        /// </summary>
        public static Welroren.MDA.Utils.TWhereInfo AddQuery(Welroren.MDA.Utils.TWhereInfo qry, string FieldName, string RangeStr)
        {
            return AddQuery(qry, TWhereItemOperator.And, FieldName, RangeStr);
        }

        /// <summary>
        /// 添加 时间段 条件
        /// </summary>
        /// <param name="qry">查询条件</param>
        /// <param name="rel">前条件操作符 ,And OR</param>
        /// <param name="FieldName">字段名称</param>
        /// <param name="RangeStr">时间段字符串</param>
        /// <returns>包含当前时间条件的查询条件</returns>
        public static Welroren.MDA.Utils.TWhereInfo AddQuery(Welroren.MDA.Utils.TWhereInfo qry,                                           Welroren.MDA.Utils.TWhereItemOperator rel, 
                                                                string FieldName, string RangeStr)
        {
            // A null qry is replaced by a new TWhereInfo, so the returned object may differ from
            // the argument.
            if (qry == null)
                qry = new TWhereInfo();
            DateRange Range = new DateRange(RangeStr);

            // The bounds come from the getters; an Always range or an unparsable string gives
            // MinDate to MaxDate, so a condition is still added.
            qry.AddField(rel, FieldName, 
                            Welroren.MDA.Utils.TWhereOperator.Between, 
                            new object[] { Range.StartDate, Range.DueDate });
            return qry;
        }




        #endregion 


        /// <summary>
        /// 起始日期
        /// </summary>
        /// <remarks>
        /// 范围类型为“指定范围”时，此处设值有效
        /// </remarks>
        public DateTime StartDate
        {
            get
            {
                // Each read recomputes and overwrites startDate; SpecialRange has no case here and
                // returns the stored value.
                switch (dateRangeType)
                {
                    case DateRangeType.ThisMon:
                        startDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                        break;
                    case DateRangeType.ThisYear:
                        startDate = new DateTime(DateTime.Today.Year, 1, 1);
                        break;
                    case DateRangeType.ThisWeek:
                        // Sunday is DayOfWeek 0, so weeks start on Sunday; on a Wednesday (3) this
                        // goes back three days.
                        startDate = DateTime.Today.AddDays((int)DateTime.Today.DayOfWeek * -1);
                        break;
                    case DateRangeType.Today:
                        startDate = DateTime.Today;
                        break;
                    case DateRangeType.LastMon:
                        // AddMonths(-1) handles January, giving December 1 of the previous year.
                        startDate = new DateTime(DateTime.Today.AddMonths(-1).Year, DateTime.Today.AddMonths(-1).Month, 1);
                        break;
                    case DateRangeType.LastYear:
                        startDate = new DateTime(DateTime.Today.Year - 1, 1, 1);
                        break;
                    case DateRangeType.Yesterday:
                        startDate = DateTime.Today.AddDays(-1);
                        break;
                    case DateRangeType.LastWeek:
                        // On a Wednesday this is -7 - 3 = -10 days, the Sunday of the previous
                        // week.
                        startDate = DateTime.Today.AddDays(-7 - (int)DateTime.Today.DayOfWeek);
                        break;
                    case DateRangeType.TheseDays:
                        try
                        {
                            // Example: LaterValue 7 gives Today - 7 + 1, so the window holds seven
                            // days including today. If the arithmetic falls below DateTime's range
                            // it throws, and the catch falls back to MinDate.
                            startDate = DateTime.Today.AddDays(-1 * LaterValue).AddDays(1);
                            if (startDate <= DateTimeHelper.MinDate)
                                startDate = DateTimeHelper.MinDate;
                        }
                        catch (System.Exception ex)
                        {
                            startDate = DateTimeHelper.MinDate;
                        }
                        break;
                    case DateRangeType.TheseMonths:
                        try
                        {
                            // Example: LaterValue 1 on March 15 gives February 15 plus one day,
                            // February 16.
                            startDate = DateTime.Today.AddMonths(-1 * LaterValue).AddDays(1);
                            if (startDate <= DateTimeHelper.MinDate)
                                startDate = DateTimeHelper.MinDate;
                        }
                        catch (System.Exception ex)
                        {
                            startDate = DateTimeHelper.MinDate;
                        }
                        break;
                    case DateRangeType.TheseWeeks:
                        try
                        {
                            // Example: LaterValue 2 gives Today - 13, fourteen days including
                            // today.
                            startDate = DateTime.Today.AddDays(-7 * LaterValue).AddDays(1);
                            if (startDate <= DateTimeHelper.MinDate)
                                startDate = DateTimeHelper.MinDate;
                        }
                        catch (System.Exception ex)
                        {
                            startDate = DateTimeHelper.MinDate;
                        }
                        break;
                    case DateRangeType.Always:
                        startDate = DateTimeHelper.MinDate;
                        break;
                }
                return startDate;
            }
            set
            {
                // Ignored unless the type is SpecialRange, where the getter returns this stored
                // value.
                if (dateRangeType == DateRangeType.SpecialRange)
                    startDate = value;
            }
        }
        /// <summary>
        /// 截至日期
        /// </summary>
        /// <remarks>
        /// 范围类型为“指定范围”时，此处设值有效
        /// </remarks>
        public DateTime DueDate
        {
            get
            {
                // As with StartDate, each read recomputes dueDate for relative types, and
                // SpecialRange returns the stored value.
                switch (dateRangeType)
                {
                    case DateRangeType.ThisMon:
                        // The first day of next month minus one day is the last day of this month,
                        // for example February 29 in a leap year.
                        DateTime dateMon = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                        dateMon = dateMon.AddMonths(1);
                        dueDate = dateMon.AddDays(-1);
                        break;
                    case DateRangeType.ThisYear:
                        dueDate = new DateTime(DateTime.Today.Year, 12, 31);
                        break;
                    case DateRangeType.ThisWeek:
                        // On a Wednesday this is 7 - 3 - 1 = 3 days ahead, the Saturday that ends
                        // the Sunday-based week.
                        dueDate = DateTime.Today.AddDays(7 - (int)DateTime.Today.DayOfWeek - 1);
                        break;
                    case DateRangeType.Today:
                    // All rolling "last N" windows end today.
                    case DateRangeType.TheseDays:
                    case DateRangeType.TheseWeeks:
                    case DateRangeType.TheseMonths:
                        dueDate = DateTime.Today;
                        break;
                    case DateRangeType.LastMon:
                        // Uses the StartDate property, so it recomputes the first day of the
                        // previous month and ends on its last day.
                        dueDate = StartDate.AddMonths(1).AddDays(-1);
                        break;
                    case DateRangeType.LastYear:
                        dueDate = StartDate.AddYears(1).AddDays(-1);
                        break;
                    case DateRangeType.Yesterday:
                        dueDate = DateTime.Today.AddDays(-1);
                        break;
                    case DateRangeType.LastWeek:
                        // Six days after the previous week's Sunday, its Saturday.
                        dueDate = StartDate.AddDays(6);
                        break;
                    case DateRangeType.Always:
                        dueDate = DateTimeHelper.MaxDate;
                        break;
                }

                return dueDate;
            }
            set
            {
                if (dateRangeType == DateRangeType.SpecialRange)
                    dueDate = value;
            }
        }

        /// <summary>
        /// 向后未来的月数
        /// </summary>
        public int LaterValue
        {
            get
            {
                return laterValue;
            }
            set
            {
                // Only the These types accept a value, and any value of zero or less becomes 1;
                // for other types the assignment is dropped.
                if (dateRangeType == DateRangeType.TheseMonths || dateRangeType == DateRangeType.TheseWeeks || dateRangeType == DateRangeType.TheseDays)
                {
                    if (value > 0)
                        laterValue = value;
                    else
                        laterValue = 1;
                }
            }
        }

        public string RangeDisplay
        {
            get
            {
                return ToString();
            }
        }

        #region 构造与重写方法
        /// <summary>
        /// A fixed range; the dates are stored unchecked, so start may come after due.
        /// </summary>
        public DateRange(DateTime startDate, DateTime dueDate)
        {
            dateRangeType = DateRangeType.SpecialRange;
            this.startDate = startDate;
            this.dueDate = dueDate;
            laterValue = 1;
        }
        /// <summary>
        /// Writes laterValue directly, bypassing the setter's type check and clamp to at least 1.
        /// </summary>
        public DateRange(DateRangeType dateRangeType,int laterValue)
        {
            this.dateRangeType = dateRangeType;
            this.startDate = DateTime.Today;
            this.dueDate = DateTime.Today;
            this.laterValue = laterValue;
        }
        /// <summary>
        /// Copies through the getters, so relative types copy the dates resolved today; the copy
        /// still recomputes them on later reads.
        /// </summary>
        public DateRange(DateRange _range)
        {
            dateRangeType = _range.DateRangeType;
            startDate = _range.StartDate;
            dueDate = _range.DueDate;
            laterValue = _range.LaterValue;
        }
        /// <summary>
        /// Display text; SpecialRange formats the stored fields, and a type with no case here gives
        /// an empty string.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            switch (dateRangeType)
            {
                case DateRangeType.ThisWeek:
                    result = "本周";
                    break;
                case DateRangeType.ThisMon:
                    result = "本月";
                    break;
                case DateRangeType.ThisYear:
                    result = "本年";
                    break;
                case DateRangeType.LastWeek:
                    result = "上周";
                    break;
                case DateRangeType.LastMon:
                    result = "上月";
                    break;
                case DateRangeType.LastYear:
                    result = "去年";
                    break;
                case DateRangeType.Yesterday:
                    result = "昨天";
                    break;
                case DateRangeType.Today:
                    result = "本日";
                    break;
                case DateRangeType.TheseDays:
                    result = string.Format("最近{0}日", LaterValue);
                    break;
                case DateRangeType.TheseWeeks:
                    result = string.Format("最近{0}周", LaterValue);
                    break;
                case DateRangeType.TheseMonths:
                    result = string.Format("最近{0}月", LaterValue);
                    break;
                case DateRangeType.Always:
                    result = "全部";
                    break;
                case DateRangeType.SpecialRange:
                    result = string.Format("{0}至{1}", DateTimeHelper.DateToStr(startDate), DateTimeHelper.DateToStr(dueDate));
                    break;
            }
            return result;
        }
        #endregion
    }
}
