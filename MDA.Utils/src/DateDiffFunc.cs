/*
 * Registers the SQLite scalar datediff(unit, start, end), which returns end minus start as a
 * double in the unit named by the first argument. Year and month units look only at the year and
 * month parts, while day through millisecond use the exact fractional TimeSpan totals. A
 * non-string unit, dates that fail to convert, or an unrecognised unit all yield 0.
 */
using System;
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 返回日期之间的时间，结果是一个浮点型
    /// DATEDIFF('y' or 'year' or 'yy' or 'yyyy' ,@startdate,@enddate)  --年
    /// DATEDIFF('m' or 'month' or 'mm',@startdate,@enddate)  --月
    /// DATEDIFF('day' or 'dd' or 'd',@startdate,@enddate)  --day
    /// DATEDIFF('hour' or 'hh',@startdate,@enddate)  --时
    /// DATEDIFF('n' or 'minute' or 'mi',@startdate,@enddate)  --分
    /// DATEDIFF('s' or 'second' or 'ss',@startdate,@enddate)  --秒
    /// DATEDIFF('ms' or 'millisecond' ,@startdate,@enddate)  --毫秒
    /// </summary>
    [SQLiteFunction(Name = "datediff", Arguments = 3, FuncType = FunctionType.Scalar)]
    class DateDiffFunc : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] != null && !(args[0] is string))
                return 0;
            string By = TConvert.ToString(args[0]);
            DateTime start = DateTime.Now;
            DateTime end = DateTime.Now;
            try
            {
                start = TConvert.ToDateTime(args[1]);
                end = TConvert.ToDateTime(args[2]);
            }
            catch
            {
                return 0;
            }
            TimeSpan ts = end - start;
            double rs = 0;
            switch (By.ToLower())
            {
                case "y":
                case "year":
                case "yy":
                case "yyyy":
                    // Only the years are compared, so December 31 to the following January 1 gives
                    // 1, and January 1 to December 31 of the same year gives 0.
                    rs = end.Year - start.Year;
                    break;

                case "month":
                case "m":
                case "mm":
                    // Days are ignored: November to February of the next year gives 12 + (2 - 11)
                    // = 3.
                    rs = (end.Year - start.Year) * 12 + (end.Month - start.Month);
                    break;

                case "day":
                case "dd":
                case "d":
                    // The result is fractional: a start at 06:00 and an end at 18:00 the next day
                    // gives 1.5, and a start after the end gives a negative value.
                    rs = ts.TotalDays;
                    break;

                case "hour":
                case "hh":
                    rs = ts.TotalHours;
                    break;

                case "minute":
                case "mi":
                case "n":
                    rs = ts.TotalMinutes;
                    break;

                case "second":
                case "ss":
                case "s":
                    rs = ts.TotalSeconds;
                    break;

                case "millisecond":
                case "ms":
                    rs = ts.TotalMilliseconds;
                    break;
            }
            return rs;
        }
    }
}
