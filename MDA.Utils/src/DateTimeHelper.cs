/*
 * Converts DateTime values to and from text in several fixed forms: a standard yyyy-MM-dd form
 * with colon-separated milliseconds, quoted SQL literals, '#'-delimited filter literals, culture
 * display text, and relative descriptions against a reference time. Parsing has two paths. The Std
 * methods walk one shared position index through TStringHelper.SplitInt, so a date and then a time
 * can be read from one string in order. The App methods accept loose user input with or without
 * separators, fill a missing year and month from today, and follow a Taiwan calendar culture.
 * MinDate and MaxDate bound the range: SQL output clamps to them, display text shows SYSMINDATE or
 * SYSMAXDATE at or beyond them, and parsing maps those tokens back, with loose-parse errors
 * reported through TUtility.TrigFalse.
 */
using System;
using System.Globalization;

namespace Welroren.MDA.Utils
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// Lower and upper bounds of the accepted range. SQL output is clamped to them,
        /// GetDisplayText shows the SYSMINDATE/SYSMAXDATE tokens at or past them, and AppStrToDate
        /// reports dates outside them. StdStrToTime and StrToTime also use MinDate as the day onto
        /// which a parsed time is added.
        /// </summary>
        public static DateTime MinDate = new DateTime(1912, 1, 1);
        public static DateTime MaxDate = new DateTime(3000, 12, 31);

        /// <summary>
        /// Display tokens for the range bounds. AppStrToDate and AppStrToDateTime compare input
        /// against them with TStringHelper.Equal and return MinDate or MaxDate on a match.
        /// </summary>
        public static string SYSMINDATE = "极小值";
        public static string SYSMAXDATE = "极大值";
        public static string NULLTEXT = "";
        private static string rcDateRangStr = "输入的日期不在正常范围内，请重新输入!";
        /// <summary>
        /// Format strings whose {0} receives the rejected input when passed to TUtility.TrigFalse.
        /// </summary>
        private static string SInvalidDate = "[{0}]是一个无效的日期字符串";
        private static string SInvalidTimeStr = "[{0}]是一个无效的时间字符串";

        public static string DateToStdStr(DateTime date) => $"{date.Year:d4}-{date.Month:d2}-{date.Day:d2}";
        /// <summary>
        /// Milliseconds are joined with a colon, not a dot, so 9:05:03.042 becomes 09:05:03:042.
        /// DateTimeToFilterStr uses a dot instead.
        /// </summary>
        public static string TimeToStdStr(DateTime time) => $"{time.Hour:d2}:{time.Minute:d2}:{time.Second:d2}:{time.Millisecond:d3}";

        /// <summary>
        /// With autoStyle, a value at exactly midnight drops the time part: 2024-03-05 00:00 gives
        /// 2024-03-05, while 2024-03-05 00:00:01 gives the full form.
        /// </summary>
        public static string DateTimeToStdStr(DateTime time, bool autoStyle)
        {
            if (autoStyle && time.TimeOfDay == TimeSpan.Zero)
                return DateToStdStr(time);
            return $"{time.Year:d4}-{time.Month:d2}-{time.Day:d2} {time.Hour:d2}:{time.Minute:d2}:{time.Second:d2}:{time.Millisecond:d3}";
        }

        public static string DateTimeToStdStr(DateTime time) => DateTimeToStdStr(time, true);

        /// <summary>
        /// Extension on string that reads only the date part; any time text after it is ignored.
        /// </summary>
        public static DateTime StdStrToDate(this string dateStr)
        {
            int pos = 0;
            return StdStrToDate(dateStr, ref pos);
        }

        /// <summary>
        /// The time is added to MinDate, so the returned DateTime carries the MinDate day rather
        /// than today.
        /// </summary>
        public static DateTime StdStrToTime(string timeStr)
        {
            int pos = 0;
            return MinDate.Add(StdStrToTimeSpan(timeStr, ref pos));
        }

        /// <summary>
        /// pos is shared: StdStrToDate leaves it after the day and StdStrToTimeSpan continues from
        /// there, so the date must come first in the string.
        /// </summary>
        public static DateTime StdStrToDateTime(string timeStr)
        {
            int pos = 0;
            var date = StdStrToDate(timeStr, ref pos);
            var time = StdStrToTimeSpan(timeStr, ref pos);
            return date.Add(time);
        }

        public static TimeSpan StdStrToTimeSpan(string timeStr)
        {
            int pos = 0;
            return StdStrToTimeSpan(timeStr, ref pos);
        }

        /// <summary>
        /// Reads up to 4, 2 and 2 digits in turn for year, month and day, advancing pos each time.
        /// </summary>
        private static DateTime StdStrToDate(string dateStr, ref int pos)
        {
            int year = TStringHelper.SplitInt(dateStr, ref pos, 4);
            // If the position after reading the year is 3 or less, the year is taken as short and
            // 2000 is added. A zero month or day becomes 1; other out-of-range values make the
            // DateTime constructor throw.
            if (pos <= 3)
                year += 2000;
            int month = TStringHelper.SplitInt(dateStr, ref pos, 2);
            if (month == 0)
                month = 1;
            int day = TStringHelper.SplitInt(dateStr, ref pos, 2);
            if (day == 0)
                day = 1;
            return new DateTime(year, month, day);
        }

        /// <summary>
        /// Reads hour, minute and second (2 digits each) and milliseconds (3 digits) from pos. The
        /// TimeSpan constructor folds overflow into larger units, so 90 minutes becomes 1:30.
        /// </summary>
        private static TimeSpan StdStrToTimeSpan(string timeStr, ref int pos)
        {
            int h = TStringHelper.SplitInt(timeStr, ref pos, 2);
            int n = TStringHelper.SplitInt(timeStr, ref pos, 2);
            int s = TStringHelper.SplitInt(timeStr, ref pos, 2);
            int ms = TStringHelper.SplitInt(timeStr, ref pos, 3);
            return new TimeSpan(0, h, n, s, ms);
        }

        /// <summary>
        /// isSepa chooses between yyyy-MM-dd and compact yyyyMMdd.
        /// </summary>
        public static string DateToStdStr(DateTime date, bool isSepa)
        {
            if (isSepa)
                return $"{date.Year:d4}-{date.Month:d2}-{date.Day:d2}";
            return $"{date.Year:d4}{date.Month:d2}{date.Day:d2}";
        }

        /// <summary>
        /// Clamps to MinDate..MaxDate before formatting so the literal stays in range, and always
        /// appends a midnight time inside single quotes.
        /// </summary>
        public static string DateToSqlStr(DateTime date)
        {
            if (date < MinDate) date = MinDate;
            if (date > MaxDate) date = MaxDate;
            return $"'{date.Year:d4}-{date.Month:d2}-{date.Day:d2} 00:00:00'";
        }

        public static string DateTimeToSqlStr(DateTime time)
        {
            if (time < MinDate) time = MinDate;
            if (time > MaxDate) time = MaxDate;
            // Checked after clamping, so a value clamped to MaxDate, which is a midnight, takes
            // the date-only path.
            if (time.TimeOfDay == TimeSpan.Zero)
                return DateToSqlStr(time);
            return $"'{time.Year:d4}-{time.Month:d2}-{time.Day:d2} {time.Hour:d2}:{time.Minute:d2}:{time.Second:d2}:{time.Millisecond:d3}'";
        }

        /// <summary>
        /// '#'-delimited literals in the form read by DataTable/DataView filter expressions. Unlike
        /// the SQL form, these are not clamped.
        /// </summary>
        public static string DateToFilterStr(DateTime date) => $"#{date.Year:d4}/{date.Month:d2}/{date.Day:d2}#";

        public static string DateTimeToFilterStr(DateTime time)
        {
            if (time.TimeOfDay == TimeSpan.Zero)
                return DateToFilterStr(time);
            return $"#{time.Year:d4}/{time.Month:d2}/{time.Day:d2} {time.Hour:d2}:{time.Minute:d2}:{time.Second:d2}.{time.Millisecond:d3}#";
        }

        public static string DateTimeToStringRelative(DateTime aTime) => DateTimeToStringRelative(aTime, DateTime.Now);

        /// <summary>
        /// Compares year, month, day, hour and minute in turn and returns text for the coarsest
        /// part that differs, so the text gets more precise as aTime nears RelateTime.
        /// </summary>
        public static string DateTimeToStringRelative(DateTime aTime, DateTime RelateTime)
        {
            if (aTime.Year != RelateTime.Year)
            {
                // Years 2013–2020 and 1920–1999 print as two digits, so 2015-03-04 becomes
                // 15-03-04; other years print in full.
                if (aTime.Year >= 2013 && aTime.Year <= 2020)
                    return $"{aTime.Year - 2000:d2}-{aTime.Month:d2}-{aTime.Day:d2}";
                if (aTime.Year >= 1920 && aTime.Year <= 1999)
                    return $"{aTime.Year - 1900:d2}-{aTime.Month:d2}-{aTime.Day:d2}";
                return $"{aTime.Year}-{aTime.Month:d2}-{aTime.Day:d2}";
            }
            if (aTime.Month != RelateTime.Month)
                return $"{aTime.Month:d2}月{aTime.Day:d2}日";
            if (aTime.Day != RelateTime.Day)
                return $"本月{aTime.Day:d2}日";
            if (aTime.Hour != RelateTime.Hour)
                return $"今天{aTime.Hour:d2}:{aTime.Minute:d2}";
            // Only reached when year, month, day and hour all match. A positive span means aTime
            // is earlier and gets one suffix. Otherwise the span is negated and the other suffix
            // is used, including for equal times, where TotalSeconds is 0.
            TimeSpan span = RelateTime - aTime;
            string topString;
            if (span.TotalSeconds > 0) topString = "前"; else
            {
                topString = "后";
                span = span.Negate();
            }
            // Uses the span's minute and second components: aTime 10:05:20 with RelateTime
            // 10:07:50 gives 2 and 30 with the earlier-time suffix.
            if (aTime.Minute != RelateTime.Minute)
                return $"{span.Minutes}分{span.Seconds}秒{topString}";
            return $"{span.Seconds}秒{topString}";

        }

        public static DateTime FirstDayOfMonth(DateTime date) => new DateTime(date.Year, date.Month, 1);

        public static DateTime FirstDayOfYear(DateTime date) => new DateTime(date.Year, 1, 1);

        /// <summary>
        /// DayOfWeek counts Sunday as 0, so this moves back to the Sunday of the week; the time of
        /// day is kept.
        /// </summary>
        public static DateTime FirstDayOfWeek(DateTime date) => date.AddDays(-(int)date.DayOfWeek);

        /// <summary>
        /// Returns the first day of the quarter. Month 3 gives 3/3=1, reduced to 0 because 3%3==0,
        /// so January; month 4 gives 1, so April; month 12 gives 4-1=3, so October.
        /// </summary>
        public static DateTime FirstDayOfSeason(DateTime date)
        {
            int season = date.Month / 3;
            if (date.Month % 3 == 0)
                season -= 1;

            return new DateTime(date.Year, season * 3 + 1, 1);
        }

        public static DateTime Today => DateTime.Today;

        public static DateTime Now => DateTime.Now;

        /// <summary>
        /// These use current culture formats through GetDisplayText, not the standard forms above.
        /// </summary>
        public static string DateToStr(DateTime date) => GetDisplayText(date, DateTimeSpecificity.Date);

        public static string DateTimeToStr(DateTime time) => GetDisplayText(time, DateTimeSpecificity.Datetime);

        public static string TimeToStr(DateTime time) => GetDisplayText(time, DateTimeSpecificity.Time);

        public static string DateTimeToStr(DateTime time, bool shortStyle)
        {
            if (shortStyle && time.TimeOfDay == TimeSpan.Zero)
                return DateToStr(time);
            return DateTimeToStr(time);
        }

        public static DateTime StrToDate(string dateStr) => AppStrToDate(dateStr);

        /// <summary>
        /// Parses with the standard digit reader rather than AppStrToTimeSpan, and adds the result
        /// to MinDate.
        /// </summary>
        public static DateTime StrToTime(string timeStr)
        {
            int pos = 0;
            return MinDate.Add(StdStrToTimeSpan(timeStr, ref pos));
        }

        public static TimeSpan StrToTimeSpan(string timeStr) => AppStrToTimeSpan(timeStr);

        public static DateTime StrToDateTime(string timeStr) => AppStrToDateTime(timeStr, DateTimeSpecificity.Datetime);

        /// <summary>
        /// Week 1 starts on the 1st of the month; later weeks start on a Sunday. The end is the
        /// following Saturday at 23:59:59.999, cut back to the month's last day when that Saturday
        /// falls in the next month.
        /// </summary>
        public static DateRange CalcDateRangeOfWeek(int year, int month, int week)
        {
            try
            {
                DateTime start;
                if (week == 1)
                    start = new DateTime(year, month, 1);
                else
                {
                    var fDate = new DateTime(year, month, 1);
                    // days is the distance from the 1st to the first Saturday, and week N≥2 starts
                    // the day after that Saturday plus (N-2)*7 days. If the 1st is a Wednesday,
                    // days=3, the Saturday is the 4th, week 2 starts on the 5th and week 3 on the
                    // 12th.
                    var days = 6 - (int)fDate.DayOfWeek;
                    var diff = fDate.AddDays(days).Day;
                    var date = diff + (week - 2) * 7 + 1;

                    start = new DateTime(year, month, date, 0, 0, 0);
                }

                
                var temp = start;

                int max = 6;
                int min = (int)temp.DayOfWeek;
                // Days from start to Saturday, plus the last millisecond of that day.
                var span = new TimeSpan(max - min, 23, 59, 59, 999);

                var end = temp.Add(span);
                // Start on Sunday the 28th of a 30-day month gives 3 days to the 1st of the next
                // month, so _days=2 and end is the 30th at 23:59:59.999.
                if (end.Month != month)
                {
                    span = new DateTime(year, month, 1).AddMonths(1) - temp;
                    var _days = span.Days - 1;
                    var _span = new TimeSpan(_days, 23, 59, 59, 999);
                    end = temp.Add(_span);
                }

                return new DateRange(start, end);
            }
            catch (Exception ex)
            {
                // A week whose start day falls outside the month throws in the DateTime
                // constructor. The message is shown in a message box and null is returned, so
                // callers must check for null.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// True when the WinForms current culture uses TaiwanCalendar, whose years run 1911 behind
        /// Gregorian years. AppStrToDate reads years that way in that case.
        /// </summary>
        public static bool SysVarIsTaiWan => System.Windows.Forms.Application.CurrentCulture.DateTimeFormat.Calendar is TaiwanCalendar;

        /// <summary>
        /// Returns MinDate for empty input and splits the text at the first space. At most 8
        /// characters after the space are taken as the time, so anything beyond them is dropped.
        /// The time is added only when Specify is Datetime.
        /// </summary>
        public static DateTime AppStrToDateTime(string AppStr, DateTimeSpecificity Specify)
        {
            string dateStr = string.Empty;
            string timeStr = string.Empty;
            int i = 0;
            DateTime Result = MinDate;

            if (AppStr != "")
            {


                if (TStringHelper.Equal(AppStr, SYSMINDATE)) return MinDate;
                if (TStringHelper.Equal(AppStr, SYSMAXDATE)) return MaxDate;
                i = AppStr.IndexOf(" ");
                if (i == -1)
                {
                    dateStr = AppStr;
                    timeStr = string.Empty;
                }
                else
                {
                    dateStr = AppStr.Substring(0, i);
                    timeStr = AppStr.Substring(i + 1, Math.Min(8, AppStr.Length - i - 1));
                }

                Result = AppStrToDate(dateStr);
                if (Specify == DateTimeSpecificity.Datetime)
                    Result = Result.Add(AppStrToTimeSpan(timeStr));

            }

            return Result;
        }

        /// <summary>
        /// Returns the first character outside '0'..'9' as a one-character string, which
        /// AppStrToDate uses as the date separator, or an empty string when every character is a
        /// digit.
        /// </summary>
        private static string GetDateDot(string HdDate)
        {
            int intLen = 0;
            string Result = string.Empty;

            intLen = HdDate.Length;
            for (int i = 0; i < intLen; i++)
            {
                if ((HdDate[i] < 0x30) || (HdDate[i] > 0x39))
                {
                    Result = HdDate[i].ToString();
                    break;
                }
            }
            return Result;
        }

        public static DateTime AppStrToDate(string AppStr)
        {
            int len = 0;
            string Str = string.Empty;
            string Dot = string.Empty;
            string agestr = string.Empty;
            string monthstr = string.Empty;
            string daystr = string.Empty;
            int age = 0;
            int month = 0;
            int totte = 0;
            int larg = 0;
            DateTime Result = MinDate;

            Str = AppStr.Trim();
            if (Str == string.Empty) return Result;
            if (TStringHelper.Equal(Str, SYSMINDATE)) return MinDate;
            if (TStringHelper.Equal(Str, SYSMAXDATE)) return MaxDate;
            len = Str.Length;
            age = DateTime.Today.Year;
            month = DateTime.Today.Month;
            totte = DateTime.Today.Day;
            // larg is the current century base, 2000 for 2024, used to expand two-digit years.
            larg = (age / 100) * 100;
            Dot = GetDateDot(Str);

            try
            {
                // With a separator, the text is cut at its first two occurrences into year, month
                // and day, as in 2024/3/5. Text with only one separator throws on the second cut
                // and ends in the catch.
                if (Dot != string.Empty)
                {
                    agestr = Str.Substring(0, Str.IndexOf(Dot));
                    Str = Str.Substring(Str.IndexOf(Dot) + 1);
                    monthstr = Str.Substring(0, Str.IndexOf(Dot));
                    Str = Str.Substring(Str.IndexOf(Dot) + 1);
                    daystr = Str.Substring(0, Str.Length);
                    // An empty middle part with a first part of 12 or less, as in 3//5, treats the
                    // first part as the month and leaves the year to default.
                    if (monthstr == string.Empty)
                    {
                        if (TConvert.ToInt(agestr) <= 12)
                        {
                            monthstr = agestr;
                            agestr = "";
                        }
                        else
                        {
                            monthstr = daystr[1].ToString();
                            daystr = daystr[2].ToString();
                        }
                    }

                }
                else
                {
                    // Without a separator, the length picks the layout. Where two layouts fit, the
                    // two digits that would be the month are tested against 12.
                    switch (len)
                    {
                        #region 8
                        case 8:
                            agestr = Str.Substring(0, 4);
                            monthstr = Str.Substring(4, 2);
                            daystr = Str.Substring(6, 2);
                            break;
                        #endregion
                        #region 7
                        // Under a Taiwan calendar a 3-digit year may come first (yyyMMdd, as in
                        // 1130305). Otherwise the layout is yyyyMMd or yyyyMdd: 2024035 gives
                        // month 03 day 5, and 2024312 gives month 3 day 12.
                        case 7:
                            if (SysVarIsTaiWan && TConvert.ToInt(Str.Substring(3, 2)) <= 12)
                            {
                                agestr = Str.Substring(0, 3);
                                monthstr = Str.Substring(3, 2);
                                daystr = Str.Substring(5, 2);
                            }
                            else
                                if (TConvert.ToInt(Str.Substring(4, 2)) <= 12)
                                {
                                    agestr = Str.Substring(0, 4);
                                    monthstr = Str.Substring(4, 2);
                                    daystr = Str.Substring(6, 1);
                                }
                                else
                                {
                                    agestr = Str.Substring(0, 4);
                                    monthstr = Str.Substring(4, 1);
                                    daystr = Str.Substring(5, 2);
                                }
                            break;
                        #endregion
                        #region 6
                        case 6:
                            // yyMMdd when digits 2-3 are 12 or less (240305); else yyyMMd under a
                            // Taiwan calendar; else yyyyMd, so 202435 gives 2024, 3, 5.
                            if (TConvert.ToInt(Str.Substring(2, 2)) <= 12)
                            {
                                agestr = Str.Substring(0, 2);
                                monthstr = Str.Substring(2, 2);
                                daystr = Str.Substring(4, 2);
                            }
                            else
                                if (SysVarIsTaiWan && TConvert.ToInt(Str.Substring(3, 2)) <= 12)
                            {
                                agestr = Str.Substring(0, 3);
                                monthstr = Str.Substring(3, 2);
                                daystr = Str.Substring(5, 1);
                            }
                            else
                            {
                                agestr = Str.Substring(0, 4);
                                monthstr = Str.Substring(4, 1);
                                daystr = Str.Substring(5, 1);
                            }
                            break;
                        #endregion
                        #region 5
                        // A two-digit year followed by MMd or Mdd: 24035 gives month 03 day 5, and
                        // 24312 gives month 3 day 12.
                        case 5:
                            agestr = Str.Substring(0, 2);
                            if (TConvert.ToInt(Str.Substring(2, 2)) <= 12)
                            {
                                monthstr = Str.Substring(2, 2);
                                daystr = Str.Substring(4, 1);
                            }
                            else
                            {
                                monthstr = Str.Substring(2, 1);
                                daystr = Str.Substring(3, 2);
                            }
                            break;
                        #endregion
                        #region 4
                        // MMdd with a defaulted year when the first two digits are 12 or less
                        // (0305), else yyMd (2435).
                        case 4:
                            if (TConvert.ToInt(Str.Substring(0, 2)) <= 12)
                            {
                                monthstr = Str.Substring(0, 2);
                                daystr = Str.Substring(2, 2);
                            }
                            else
                            {
                                agestr = Str.Substring(0, 2);
                                monthstr = Str.Substring(2, 1);
                                daystr = Str.Substring(3, 1);
                            }
                            break;
                        #endregion
                        #region 3
                        // MMd or Mdd with the year defaulted: 035 gives March 5, and 312 gives
                        // March 12.
                        case 3:
                            if (TConvert.ToInt(Str.Substring(0, 2)) <= 12)
                            {
                                monthstr = Str.Substring(0, 2);
                                daystr = Str.Substring(2, 1);
                            }
                            else
                            {
                                monthstr = Str.Substring(0, 1);
                                daystr = Str.Substring(1, 2);
                            }
                            break;
                        #endregion
                        #region 2
                        // Values above 31 split into a one-digit month and day, so 35 is March 5;
                        // otherwise the whole value is the day of the current month.
                        case 2:
                            if (TConvert.ToInt(Str) > 31)
                            {
                                monthstr = Str[0].ToString();
                                daystr = Str[1].ToString();
                            }
                            else
                                daystr = Str;
                            break;
                        #endregion
                        #region 1
                        case 1:
                            daystr = Str;
                            break;
                        #endregion
                    }
                }


                if (agestr == string.Empty) //缺省年份
                {

                    // Under a Taiwan calendar the default year is turned into a calendar year
                    // here, so the +1911 below restores it.
                    if (SysVarIsTaiWan)
                        age -= 1911;
                    agestr = TConvert.ToString(age);
                }

                if (monthstr == string.Empty) //缺省月份
                    monthstr = TConvert.ToString(month);

                age = TConvert.ToInt(agestr);
                // Under a Taiwan calendar every year read is taken as a calendar year, so 113
                // becomes 2024. Otherwise years up to 99 are expanded: in 2024, 24 becomes 2024
                // and 75 becomes 1975. Larger values are used as written.
                if (SysVarIsTaiWan)
                {
                    age += 1911;
                }
                else
                {
                    if (age <= 99)
                        if (age <= 50)
                            age = age + larg;
                        else
                            age = age + ((larg / 100 - 1) * 100);
                }

                month = TConvert.ToInt(monthstr);
                totte = TConvert.ToInt(daystr);
                // A zero day or month is read as 1.
                if (totte == 0) totte = 1;
                if (month == 0) month = 1;


                Result = new DateTime(age, month, totte);
            }
            catch
            {
                // Any failure above, such as a bad substring cut or an invalid date, is reported
                // here. Result stays MinDate if TrigFalse returns.
                TUtility.TrigFalse(SInvalidDate, AppStr);
            }
            // The range check runs after parsing whether or not it failed.
            if ((Result < MinDate) || (Result > MaxDate))
                TUtility.TrigFalse(rcDateRangStr);

            return Result;

        }

        public static TimeSpan AppStrToTimeSpan(string AppStr)
        {
            if (AppStr == string.Empty) return TimeSpan.Zero;

            // Without the appended ":00", TimeSpan.TryParse reads a bare number as a count of
            // days.
            TimeSpan Result = TimeSpan.Zero;
            if (!TimeSpan.TryParse(AppStr.IndexOf(':') < 0 ? AppStr + ":00" : AppStr, out Result)) // an hour alone, as "8", is 8:00
            {
                // On failure TryParse leaves Result as TimeSpan.Zero, which is returned if
                // TrigFalse returns.
                TUtility.TrigFalse(SInvalidTimeStr, AppStr);
            }
            return Result;
        }

        /// <summary>
        /// The bounds apply only to date-bearing formats: any date on or before MinDate, or on or
        /// after MaxDate, shows as a token. Formats use the current culture: "d" is the short date,
        /// "t" the short time, and Datetime uses the general format.
        /// </summary>
        public static string GetDisplayText(DateTime Value, DateTimeSpecificity Specify)
        {
            if ((Specify != DateTimeSpecificity.Time) && (Value.Date <= MinDate))
                return SYSMINDATE;

            if ((Specify != DateTimeSpecificity.Time) && (Value.Date >= MaxDate))
                return SYSMAXDATE;

            switch (Specify)
            {
                case DateTimeSpecificity.Date:
                    return Value.ToString("d");
                case DateTimeSpecificity.Time:
                    return Value.ToString("t");
                case DateTimeSpecificity.Datetime:
                    return Value.ToString();
                default:
                    return Value.ToString();
            }
        }

    }

    /// <summary>
    /// Shared colors for read-only controls: a fixed light background and an unset (Color.Empty)
    /// foreground.
    /// </summary>
    public class TColor
    {
        public TColor() { }

        public static System.Drawing.Color ReadOnlyBackColor = System.Drawing.Color.FromArgb(226, 240, 254);
        public static System.Drawing.Color ReadOnlyForeColor = System.Drawing.Color.Empty;

    }








}
