/*
 * These tests cover DateTimeHelper's text formats and its lenient parser for typed dates, plus
 * quarter and week arithmetic. They also cover TDateRange keyword expressions, DateRange kinds
 * with their text form, and RPeriod period codes. TDateRange ends are exclusive, meaning DueTime
 * is the start of the next period, while DateRange's DueDate is the last included day. Many
 * expectations are computed from the current day, so they hold whenever the tests run. The period
 * tests set a static table on RPeriod and must clear it afterwards.
 */
using System;
using System.Data;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Utils
{
    /// <summary>DateTimeHelper text forms, TDateRange expressions, DateRange kinds and RPeriod periods.</summary>
    public class DateTests
    {
        /// <summary>
        /// Captured once for the class, so every test compares against the same day.
        /// </summary>
        static readonly DateTime Today = DateTime.Today;

        [Fact]
        public void StdStringsRoundTripAndTwoDigitYearsMeanThisCentury()
        {
            DateTime t = new DateTime(2024, 3, 5, 10, 20, 30, 40);
            Assert.Equal("2024-03-05 10:20:30:040", DateTimeHelper.DateTimeToStdStr(t));
            // A value whose time is exactly midnight prints as a date only.
            Assert.Equal("2024-03-05", DateTimeHelper.DateTimeToStdStr(t.Date));
            Assert.Equal(t, DateTimeHelper.StdStrToDateTime(DateTimeHelper.DateTimeToStdStr(t)));
            // A two-digit year is read as 20xx, and a year-month string means the first day of
            // that month.
            Assert.Equal(new DateTime(2024, 3, 5), "24-3-5".StdStrToDate());
            Assert.Equal(new DateTime(2024, 3, 1), "2024-03".StdStrToDate());
        }

        /// <summary>
        /// Compact eight-digit, dashed, space-led and six-digit forms are all accepted. Six digits
        /// use a two-digit year that is windowed, so 24 gives 2024 but 99 gives 1999. Seven digits
        /// such as 2024315 take a one-digit month followed by a two-digit day.
        /// </summary>
        [Theory]
        [InlineData("20240305", 2024, 3, 5)]
        [InlineData("2024-3-5", 2024, 3, 5)]
        [InlineData(" 2024-3-5", 2024, 3, 5)]
        [InlineData("240305", 2024, 3, 5)]
        [InlineData("990305", 1999, 3, 5)]
        [InlineData("2024315", 2024, 3, 15)]
        public void AppStrToDateReadsTypedDates(string text, int y, int m, int d)
        {
            Assert.Equal(new DateTime(y, m, d), DateTimeHelper.AppStrToDate(text));
        }

        [Fact]
        public void AppStrToDateFillsYearAndRejectsBadDates()
        {
            // Four digits are month and day, with the year filled in from today.
            Assert.Equal(new DateTime(Today.Year, 3, 5), DateTimeHelper.AppStrToDate("0305"));
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 0), DateTimeHelper.AppStrToDateTime("20240305 10:20", DateTimeSpecificity.Datetime));
            // A single number after the date is taken as the hour, with minutes set to zero.
            Assert.Equal(new DateTime(2024, 3, 5, 8, 0, 0), DateTimeHelper.AppStrToDateTime("20240305 8", DateTimeSpecificity.Datetime)); // the hour alone
            Assert.Throws<ApplicationException>(() => DateTimeHelper.AppStrToDate("2024-13-40"));
            // Month 13 is rejected, and so is a year as early as 1800, both with an
            // ApplicationException.
            Assert.Throws<ApplicationException>(() => DateTimeHelper.AppStrToDate("18000101"));
        }

        /// <summary>
        /// Quarters start in months 1, 4, 7 and 10. For example month 3 maps back to 1 and month 12
        /// to 10.
        /// </summary>
        [Theory]
        [InlineData(3, 1)]
        [InlineData(4, 4)]
        [InlineData(12, 10)]
        public void SeasonStartsEveryThreeMonths(int month, int firstMonth)
        {
            Assert.Equal(new DateTime(2024, firstMonth, 1), DateTimeHelper.FirstDayOfSeason(new DateTime(2024, month, 20)));
        }

        /// <summary>
        /// Weeks run Sunday to Saturday but are clipped to the month. Here the month's first day is
        /// a Friday, so week 1 is days 1–2, week 2 is days 3–9, and week 6 is the lone Sunday on
        /// day 31.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 2)]
        [InlineData(2, 3, 9)]
        [InlineData(6, 31, 31)]
        public void WeeksOfMonthRunSundayToSaturdayInsideTheMonth(int week, int firstDay, int lastDay)
        {
            DateRange r = DateTimeHelper.CalcDateRangeOfWeek(2024, 3, week);
            Assert.Equal(new DateTime(2024, 3, firstDay), r.StartDate);
            // DueDate is the last millisecond of the last day, not midnight of the next.
            Assert.Equal(new DateTime(2024, 3, lastDay).AddDays(1).AddMilliseconds(-1), r.DueDate);
        }

        [Fact]
        public void DateRangeExpressionsShiftWholePeriods()
        {
            // A single date becomes a one-day range whose DueTime is the following midnight.
            TDateRange r = TDateRange.Parse("2024-03-05");
            Assert.Equal(new DateTime(2024, 3, 5), r.StartTime);
            Assert.Equal(new DateTime(2024, 3, 6), r.DueTime);
            // The number after a keyword shifts by whole units of that keyword's period. @Today+2
            // is the day after tomorrow, and @ThisMon-1 is the whole of last month.
            r = TDateRange.Parse("@Today+2");
            Assert.Equal(Today.AddDays(2), r.StartTime);
            Assert.Equal(Today.AddDays(3), r.DueTime);
            DateTime month = new DateTime(Today.Year, Today.Month, 1);
            r = TDateRange.Parse("@ThisMon-1");
            Assert.Equal(month.AddMonths(-1), r.StartTime);
            Assert.Equal(month, r.DueTime);
            // A week starts on Sunday and the range always contains today.
            r = TDateRange.Parse("@ThisWeek");
            Assert.Equal(DayOfWeek.Sunday, r.StartTime.DayOfWeek);
            Assert.Equal(r.StartTime.AddDays(7), r.DueTime);
            Assert.True(r.StartTime <= Today && Today < r.DueTime);
            // A quarter offset moves by three months.
            r = TDateRange.Parse("@ThisSeason+1");
            Assert.Equal(DateTimeHelper.FirstDayOfSeason(Today).AddMonths(3), r.StartTime);
            Assert.Equal(new DateTime(Today.Year - 1, 1, 1), TDateRange.Parse("@ThisYear-1").StartTime);
            // Unknown keywords and operators other than + or - throw an ApplicationException.
            Assert.Throws<ApplicationException>(() => TDateRange.Parse("@Someday"));
            Assert.Throws<ApplicationException>(() => TDateRange.Parse("@Today*2"));
        }

        [Fact]
        public void DateRangeKindsGiveInclusiveDaysAndSurviveTheirText()
        {
            // Text from Value rebuilds the same kind and bounds. The due date stays the inclusive
            // last day, so the rendered between clause ends at that day's midnight.
            DateRange special = new DateRange(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));
            DateRange back = new DateRange(special.Value);
            Assert.Equal(DateRangeType.SpecialRange, back.DateRangeType);
            Assert.Equal(new DateTime(2024, 3, 31), back.DueDate);
            Assert.Equal("D between '2024-03-01 00:00:00' and '2024-03-31 00:00:00'",
                DateRange.AddQuery(null, "D", special.Value).GetWhere(new DBDependRecordSource(DatabaseType.SqlServer)));

            // TheseDays with 7 covers today and the six days before it, so 7 days inclusive.
            DateRange days = new DateRange(new DateRange(DateRangeType.TheseDays, 7).Value);
            Assert.Equal(7, days.LaterValue);
            Assert.Equal(Today.AddDays(-6), days.StartDate);
            Assert.Equal(Today, days.DueDate);

            // LastWeek is the Sunday-to-Saturday week before the current one. Its Saturday is
            // within seven days before today.
            DateRange lastWeek = new DateRange(DateRangeType.LastWeek, 0);
            Assert.Equal(DayOfWeek.Sunday, lastWeek.StartDate.DayOfWeek);
            Assert.Equal(lastWeek.StartDate.AddDays(6), lastWeek.DueDate);
            Assert.True(lastWeek.DueDate < Today && Today <= lastWeek.DueDate.AddDays(7));
            // Unparsable text falls back to the Always kind instead of throwing.
            Assert.Equal(DateRangeType.Always, new DateRange("garbage").DateRangeType);
        }

        [Fact]
        public void PeriodsComeFromDatesOrThePeriodTable()
        {
            // A 16-digit code is two eight-digit dates, giving start and end. An eight-digit code
            // alone is a date, and an empty code ends at DateTimeHelper.MaxDate.
            Assert.Equal(new DateTime(2024, 3, 1), RPeriod.RPeriodStartDate("2024030120240331"));
            Assert.Equal(new DateTime(2024, 3, 31), RPeriod.RPeriodEndDate("2024030120240331"));
            Assert.Equal(new DateTime(2024, 3, 5), RPeriod.RPeriodEndDate("20240305"));
            Assert.Equal(DateTimeHelper.MaxDate, RPeriod.RPeriodEndDate(""));
            Assert.True(RPeriod.RPeriodIsDate("20240305"));

            // The table holds the previous and current month, so today always falls in the second
            // row. The ids 202401 and 202402 are only row keys.
            DateTime thisStart = new DateTime(Today.Year, Today.Month, 1), prevStart = thisStart.AddMonths(-1);
            DataTable periods = new DataTable();
            periods.Columns.Add("Period_id", typeof(int));
            periods.Columns.Add("Start_Date", typeof(DateTime));
            periods.Columns.Add("End_Date", typeof(DateTime));
            periods.Rows.Add(202401, prevStart, thisStart.AddDays(-1));
            periods.Rows.Add(202402, thisStart, thisStart.AddMonths(1).AddDays(-1));
            // PeriodTable is static and shared, so it is reset in finally to keep other tests from
            // seeing these rows.
            RPeriod.PeriodTable = periods;
            try
            {
                // "10" resolves to the start of the current period. "11" resolves to the end and
                // id of the previous period.
                Assert.Equal(thisStart, RPeriod.RPeriodStartDate("10"));
                Assert.Equal(thisStart.AddDays(-1), RPeriod.RPeriodEndDate("11"));
                Assert.Equal(202401, RPeriod.GetRPeriodID("11"));
                Assert.Equal(prevStart, RPeriod.RPeriodStartDate("202401"));
                // Code "1" gives yesterday's date as a yyyyMMdd number instead of a table id.
                Assert.Equal(int.Parse(Today.AddDays(-1).ToString("yyyyMMdd")), RPeriod.GetRPeriodID("1"));
            }
            finally
            {
                RPeriod.PeriodTable = null;
            }
        }
    }
}
