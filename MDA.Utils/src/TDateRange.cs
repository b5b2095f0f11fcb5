/*
 * Describes a date range whose due time is the first moment of the following period, so a day,
 * week, month, quarter or year runs from its start up to the next one's start. The static
 * properties build the current periods through DateTimeHelper. Parse turns either a plain date
 * string or an expression like "@Name", "@Name+n" or "@Name-n" into a range. For an expression, it
 * tokenizes with TSingleParser, maps the name to a kind, reads an optional signed offset, then
 * shifts the period by that many units of its own length before setting both ends.
 */
using System;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 日期范围类
    /// </summary>
    [Serializable()]
    public class TDateRange
    {
        /// <summary>
        /// Start of the range; the default constructor leaves it, like FDueTime, at
        /// DateTime.MinValue through Clear.
        /// </summary>
        DateTime FStartTime;
        DateTime FDueTime;
        
        /// <summary>
        /// 今天
        /// </summary>
        public static TDateRange Today
        {
            // Due is midnight of the next day, so the range covers exactly one calendar day.
            get { return new TDateRange ( DateTime.Today, DateTime.Today.AddDays (1) );}
        }
        /// <summary>
        /// 本月
        /// </summary>
        public static TDateRange ThisMon
        {
            // Starts on the first day of the current month and ends on the first day of the next
            // month.
            get { DateTime aCurDate = DateTimeHelper.FirstDayOfMonth (DateTime.Today); return new TDateRange(aCurDate, aCurDate.AddMonths (1));}
        }
        /// <summary>
        /// 本年
        /// </summary>
        public static TDateRange ThisYear
        {
            get { DateTime aCurDate = DateTimeHelper.FirstDayOfYear (DateTime.Today); return new TDateRange(aCurDate, aCurDate.AddYears(1));}
        }
        /// <summary>
        /// 本周
        /// </summary>
        public static TDateRange ThisWeek
        {
            // Due is seven days after the week's first day as DateTimeHelper.FirstDayOfWeek
            // defines it.
            get { DateTime aCurDate = DateTimeHelper.FirstDayOfWeek (DateTime.Today); return new TDateRange(aCurDate, aCurDate.AddDays(7));}
        }
        /// <summary>
        /// 本季度
        /// </summary>
        public static TDateRange ThisSeason
        {
            // A quarter is taken as three months from the first day that
            // DateTimeHelper.FirstDayOfSeason returns.
            get { DateTime aCurDate = DateTimeHelper.FirstDayOfSeason (DateTime.Today); return new TDateRange(aCurDate, aCurDate.AddMonths(3));}
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public TDateRange() { Clear (); }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="startTime">起始时间</param>
        /// <param name="dueTime">结束时间</param>
        public TDateRange ( DateTime startTime, DateTime dueTime )
        {
            FStartTime = startTime;
            FDueTime = dueTime;
        }
        
        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime StartTime
        {
            get { return FStartTime; }
            set { FStartTime = value; }
        }
        
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime DueTime
        {
            get { return FDueTime; }
            set { FDueTime = value; }
        }
        
        /// <summary>
        /// 重置值
        /// </summary>
        public void Clear()
        {
            // Both ends become DateTime.MinValue.
            FStartTime = DateTime.MinValue;
            FDueTime = DateTime.MinValue;
        }

        /// <summary>
        /// 是否为空
        /// </summary>
        public bool IsNull
        {
            get { return FStartTime == DateTime .MinValue && FDueTime == DateTime.MinValue; }
        }

        /// <summary>
        /// 解析日期范围表达式
        /// </summary>
        /// <param name="str">日期范围表达式</param>
        /// <returns>日期范围</returns>
        public static TDateRange Parse(string str)
        {
            TDateRange dateRange = new TDateRange();
            // str must not be null, since StartsWith is called on it directly; text not starting
            // with "@" is read as a single date and gives a one-day range.
            if (!str.StartsWith("@"))
            {
                dateRange.StartTime = DateTimeHelper.StdStrToDate(str);
                dateRange.DueTime = dateRange.StartTime.AddDays(1);
                
            }
            else
            {
                TSingleParser parser = new TSingleParser(str);
                parser.CheckNextToken(TSingleToken.tkSepa, "@");
                string rangeName = parser.GetNextTokenStr(TSingleToken.tkSymbol);
                // Stays -1 when the name matches none of the five known names, which sends the
                // switch below to its default branch.
                int rangeKind = -1;
                // Zero keeps the current period when nothing follows the name.
                int offset = 0;
                if (TStringHelper.Equal(rangeName, "Today")) rangeKind = 0;
                else if (TStringHelper.Equal(rangeName, "ThisMon")) rangeKind = 1;
                else if (TStringHelper.Equal(rangeName, "ThisYear")) rangeKind = 2;
                else if (TStringHelper.Equal(rangeName, "ThisWeek")) rangeKind = 3;
                else if (TStringHelper.Equal(rangeName, "ThisSeason")) rangeKind = 4;

                // Anything after the name must be a "+" or "-" separator and then a number, so
                // "@ThisMon-2" gives an offset of -2.
                TSingleToken token = parser.NextToken();
                if (token != TSingleToken.tkEof)
                {
                    string sign = parser.GetTokenStr(TSingleToken.tkSepa);
                    if (sign != "+" && sign != "-")
                        TUtility.TrigFalse("无法识别符号 {0}", new object[] { sign });
                    string number = parser.GetNextTokenStr(TSingleToken.tkNumber);
                    offset = int.Parse(number);
                    if (sign == "-") offset = -offset;
                }

                DateTime today = DateTime.Today;
                switch (rangeKind)
                {
                    case 0:
                        dateRange.StartTime = today.AddDays(offset);
                        dateRange.DueTime = dateRange.StartTime.AddDays(1);
                        break;
                    case 1:
                        // Shifting by whole months before forcing day 1 lets AddMonths clamp the
                        // day, e.g. 31 March with offset -1 becomes the end of February and then 1
                        // February.
                        today = today.AddMonths(offset);
                        dateRange.StartTime = new DateTime(today.Year, today.Month, 1);
                        dateRange.DueTime = dateRange.StartTime.AddMonths(1);
                        break;
                    case 2:
                        today = today.AddYears(offset);
                        dateRange.StartTime = new DateTime(today.Year, 1, 1);
                        dateRange.DueTime = dateRange.StartTime.AddYears(1);
                        break;
                    case 3:
                        // DayOfWeek counts Sunday as 0, so subtracting it lands on this week's
                        // Sunday; each offset unit moves 7 days, e.g. a Wednesday with offset -1
                        // goes back 3 days, then 7 more, to the previous Sunday.
                        dateRange.StartTime = today.AddDays(-(int)today.DayOfWeek + 7 * offset);
                        dateRange.DueTime = dateRange.StartTime.AddDays(7);
                        break;
                    case 4:
                        // Each offset unit moves the quarter's first day by three months.
                        dateRange.StartTime = DateTimeHelper.FirstDayOfSeason(today).AddMonths(offset * 3);
                        dateRange.DueTime = dateRange.StartTime.AddMonths(3);
                        break;
                    default:
                        // Unknown range names are reported here, with the name in the message.
                        TUtility.TrigFalse("无法识别符号 {0}", new object[] { rangeName });
                        break;
                }
            }
            return dateRange;
        }
    }
}
