/*
 * Resolves period strings into start and end dates, ids and display titles. The string's length
 * selects its form: empty means no limit, and up to two characters is a relative code resolved
 * against today through GetRPeriodCodeDate. Six characters is an id looked up in one of two tables
 * by its fifth character, eight is a single date, and sixteen is a start date followed by an end
 * date. PeriodTable and PeriodExTable must be filled before any lookup, because every Select here
 * runs on them directly. Unmatched rows fall back to MinDate, MaxDate, 0 or the input text.
 */
using System;
using System.Data;
using System.Linq;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Utils
{
    public static class RPeriod
    {
        /// <summary>
        /// Rows need Start_Date, End_Date and Period_id. This table serves six-character ids whose
        /// index-4 digit is not above 1, and codes 10 and 11.
        /// </summary>
        public static DataTable PeriodTable = null;
        /// <summary>
        /// Rows need RPCycle_Code, Start_Date, End_Date, RPeriod_id and RPeriod_Title, plus Year
        /// for code 41.
        /// </summary>
        public static DataTable PeriodExTable = null;

        /// <summary>
        /// Returns the digit at index 4 of a six-character id, with 0 read as 1. Eight-character
        /// dates give 0 and any other length gives -1. For "123406" the digit is 0, so the result
        /// is 1.
        /// </summary>
        public static int RPeriodCode(string RPeriodStr)
        {
            if (RPeriodStr.Length == 6)
            {
                int iv = TConvert.ToInt(RPeriodStr.Substring(4, 1));
                if (iv == 0) iv = 1;
                return iv;
            }
            else
                if (RPeriodStr.Length == 8)
                    return 0;
                else
                    return -1;
        }

        /// <summary>
        /// Fills the three outputs from a relative code. Codes 0 and 1 are computed from today.
        /// Codes 10 and 11 use PeriodTable, and codes 20 to 41 use PeriodExTable with RPCycle_Code
        /// equal to the tens digit. A units digit of 0 picks the row containing today, and 1 picks
        /// the row before it. With no matching row, including any unknown code, the outputs become
        /// MinDate, MaxDate and 0.
        /// </summary>
        public static void GetRPeriodCodeDate(string RPeriodCode, ref int RPeriodid, ref DateTime StartDate, ref DateTime EndDate)
        {
            DataRow[] dr = null;
            int vcode = TConvert.ToInt(RPeriodCode);
            switch (vcode)
            {
                case 10:
                    dr = PeriodTable.Select(string.Format("Start_Date <={0} and End_Date >={0}",
                            DateTimeHelper.DateToFilterStr(DateTimeHelper.Today)));
                    break;
                case 11:
                    dr = PeriodTable.Select(string.Format("Start_Date <={0} and End_Date >={0}",
                            DateTimeHelper.DateToFilterStr(DateTimeHelper.Today)));
                    // The previous row is the one that contains the day before the current row's
                    // Start_Date, found by date rather than by id. If no row covers that day, the
                    // fallback values apply.
                    if (dr != null && dr.Length > 0)
                        dr = PeriodTable.Select(string.Format("Start_Date <={0} and End_Date >={0}",
                            DateTimeHelper.DateToFilterStr(TConvert.ToDateTime(dr[0]["Start_Date"]).AddDays(-1))));
                    break;
                case 40:
                    dr = PeriodExTable.Select(string.Format("RPCycle_Code =4 and Start_Date <={0} and End_Date >={0}"
                        , DateTimeHelper.DateToFilterStr(DateTimeHelper.Today)));
                    break;
                case 41:
                    dr = PeriodExTable.Select(string.Format("RPCycle_Code =4 and Start_Date <={0} and End_Date >={0}"
                        , DateTimeHelper.DateToFilterStr(DateTimeHelper.Today)));
                    // Unlike the other previous-row codes, this one matches on Year minus one, and
                    // only the first returned row is used when several rows share that year.
                    if (dr != null && dr.Length > 0)
                        dr = PeriodExTable.Select(string.Format("RPCycle_Code =4 and Year ={0}",
                        TConvert.ToInt(dr[0]["Year"]) - 1));
                    break;
                case 30:
                    dr = PeriodExTable.Select(string.Format("RPCycle_Code =3 and Start_Date <={0} and End_Date >={0}"
                        , DateTimeHelper.DateToFilterStr(DateTimeHelper.Today)));
                    break;
                case 31:
                    dr = PeriodExTable.Select(string.Format("RPCycle_Code =3 and Start_Date <={0} and End_Date >={0}"
                        , DateTimeHelper.DateToFilterStr(DateTimeHelper.Today)));
                    if (dr != null && dr.Length > 0)
                        dr = PeriodExTable.Select(string.Format("RPCycle_Code =3 and Start_Date <={0} and End_Date >={0}"
                        , DateTimeHelper.DateToFilterStr(TConvert.ToDateTime(dr[0]["Start_Date"]).AddDays(-1))));
                    break;
                case 20:
                    dr = PeriodExTable.Select(string.Format("RPCycle_Code =2 and Start_Date <={0} and End_Date >={0}"
                        , DateTimeHelper.DateToFilterStr(DateTimeHelper.Today)));
                    break;
                case 21:
                    dr = PeriodExTable.Select(string.Format("RPCycle_Code =2 and Start_Date <={0} and End_Date >={0}"
                        , DateTimeHelper.DateToFilterStr(DateTimeHelper.Today)));
                    if (dr != null && dr.Length > 0)
                        dr = PeriodExTable.Select(string.Format("RPCycle_Code =2 and Start_Date <={0} and End_Date >={0}"
                        , DateTimeHelper.DateToFilterStr(TConvert.ToDateTime(dr[0]["Start_Date"]).AddDays(-1))));
                    break;
                case 0:
                    StartDate = DateTimeHelper.Today;
                    EndDate = DateTimeHelper.Today;
                    // The id is the date's standard string read as an integer, so it encodes the
                    // date rather than a table key.
                    RPeriodid = TConvert.ToInt(DateTimeHelper.DateToStdStr(StartDate, false));
                    return;
                case 1:
                    StartDate = DateTimeHelper.Today.AddDays(-1);
                    EndDate = StartDate;
                    RPeriodid = TConvert.ToInt(DateTimeHelper.DateToStdStr(StartDate, false));
                    return;
                default:
                    break;
            }
            if (dr != null && dr.Length > 0)
            {
                StartDate = TConvert.ToDateTime(dr[0]["Start_Date"]);
                EndDate = TConvert.ToDateTime(dr[0]["End_Date"]);
                // Codes 10 and 11 came from PeriodTable, whose key column is Period_id; every
                // other row came from PeriodExTable.
                RPeriodid = TConvert.ToInt(dr[0][TConvert.ToInt(RPeriodCode) == 10 || TConvert.ToInt(RPeriodCode) == 11 ? "Period_id" : "RPeriod_id"]);
            }
            else
            {
                // These give the widest range, so a caller filtering by these dates gets no limit
                // when the period cannot be resolved.
                StartDate = DateTimeHelper.MinDate;
                EndDate = DateTimeHelper.MaxDate;
                RPeriodid = 0;
            }
        }

        public static DateTime RPeriodStartDate(string RPeriodStr)
        {
            if (RPeriodStr.Length == 0)
                return DateTimeHelper.MinDate;
            else
                if (RPeriodStr.Length <= 2)
            {
                DateTime sel_StartDate = DateTimeHelper.MaxDate, sel_EndDate = DateTimeHelper.MaxDate;
                int sel_Periodid = 0;
                GetRPeriodCodeDate(RPeriodStr, ref sel_Periodid, ref sel_StartDate, ref sel_EndDate);
                return sel_StartDate;
            }
            else            
                if (RPeriodStr.Length == 6)
                {
                    // The digit at index 4 chooses the table: above 1 means PeriodExTable by
                    // RPeriod_id, otherwise PeriodTable by Period_id. The whole string is the
                    // numeric key in the filter.
                    int vlen = TConvert.ToInt(RPeriodStr.Substring(4, 1));
                    DataRow[] dr = null;
                    if (vlen > 1)
                        dr = PeriodExTable.Select(string.Format("RPeriod_id ={0}", RPeriodStr));
                    else
                        dr = PeriodTable.Select(string.Format("Period_id ={0}", RPeriodStr));
                    if (dr != null && dr.Length > 0)
                        return TConvert.ToDateTime(dr[0]["Start_Date"]);
                    else
                        return DateTimeHelper.MinDate;
                }
                else
                    if (RPeriodStr.Length == 8 || RPeriodStr.Length == 16)
                        return DateTimeHelper.StrToDate(RPeriodStr.Substring(0, 8));
                    else
                        return DateTimeHelper.MinDate;
        }

        /// <summary>
        /// Mirrors RPeriodStartDate but returns the end of the range. A sixteen-character string
        /// takes its end date from characters 8 to 15, and unresolved forms give MaxDate so the
        /// range stays open.
        /// </summary>
        public static DateTime RPeriodEndDate(string RPeriodStr)
        {
            if (RPeriodStr.Length == 0)
                return DateTimeHelper.MaxDate;
            else
                if (RPeriodStr.Length <= 2)
            {
                DateTime sel_StartDate = DateTimeHelper.MinDate, sel_EndDate = DateTimeHelper.MaxDate;
                int sel_Periodid = 0;
                GetRPeriodCodeDate(RPeriodStr, ref sel_Periodid, ref sel_StartDate, ref sel_EndDate);
                return sel_EndDate;
            }
            else                
                if (RPeriodStr.Length == 6)
                {
                    int vlen = TConvert.ToInt(RPeriodStr.Substring(4, 1));
                    DataRow[] dr = null;
                    if (vlen > 1)
                        dr = PeriodExTable.Select(string.Format("RPeriod_id ={0}", RPeriodStr));
                    else
                        dr = PeriodTable.Select(string.Format("Period_id ={0}", RPeriodStr));
                    if (dr != null && dr.Length > 0)
                        return TConvert.ToDateTime(dr[0]["End_Date"]);
                    else
                        return DateTimeHelper.MaxDate;
                }
                else
                    if (RPeriodStr.Length == 8)
                        return DateTimeHelper.StrToDate(RPeriodStr.Substring(0, 8));
                    else
                        if (RPeriodStr.Length == 16)
                            return DateTimeHelper.StrToDate(RPeriodStr.Substring(8, 8));
                        else
                            return DateTimeHelper.MaxDate;
        }

        /// <summary>
        /// Builds a display title. Relative codes 0, 1, 10, 11, 20, 21, 40 and 41 get fixed text,
        /// and codes 30 and 31 get the RPeriod_Title column, as do six-character ids whose index-4
        /// digit is above 1. Eight characters give a formatted date and sixteen give both dates
        /// joined. Anything unresolved gives "Unknown", except a six-character id, which is
        /// returned as given.
        /// </summary>
        public static string RPeriodTitle(string RPeriodStr)
        {
            if (RPeriodStr.Length == 0)
                return "全部";
            else
                if (RPeriodStr.Length <= 2)
                {
                    switch (TConvert.ToInt(RPeriodStr))
                    {
                        case 10:
                            return "本期间";
                        case 11:
                            return "上期间";
                        case 40:
                            return "本年";
                        case 41:
                            return "去年";
                        case 20:
                            return "本季度";
                        case 21:
                            return "上季度";
                        case 30:
                        case 31:
                            {
                                // The code is first turned into the RPeriod_id of its matching row
                                // through GetRPeriodID, then that id is looked up again to read
                                // the title.
                                DataRow[] rows = PeriodExTable.Select(string.Format("RPeriod_id ={0}", GetRPeriodID(RPeriodStr)));
                                if (rows != null && rows.Length > 0)
                                    return TConvert.ToString(rows[0]["RPeriod_Title"]);
                                return "Unknown";
                            }
                        case 0:
                            return "本日";
                        case 1:
                            return "昨天";
                        default:
                            return "Unknown";
                    }
                }
                else
                    if (RPeriodStr.Length == 6)
                    {
                        int vlen = TConvert.ToInt(RPeriodStr.Substring(4, 1));
                        DataRow[] dr = null;
                        if (vlen > 1)
                        {
                            dr = PeriodExTable.Select(string.Format("RPeriod_id ={0}", RPeriodStr));
                            if (dr != null && dr.Length > 0)
                                return TConvert.ToString(dr[0]["RPeriod_Title"]);
                        }
                        return RPeriodStr;
                    }
                    else
                        if (RPeriodStr.Length == 8)
                            return DateTimeHelper.DateToStr(DateTimeHelper.StrToDate(RPeriodStr.Substring(0, 8)));
                        else
                            if (RPeriodStr.Length == 16)
                                return string.Format("{0}至{1}", DateTimeHelper.DateToStr(DateTimeHelper.StrToDate(RPeriodStr.Substring(0, 8))),
                                    DateTimeHelper.DateToStr(DateTimeHelper.StrToDate(RPeriodStr.Substring(8, 8))));
                            else
                                return "Unknown";
        }

        /// <summary>
        /// True for the forms that name a single day: an eight-character date, or the codes "0"
        /// (today) and "1" (yesterday).
        /// </summary>
        public static bool RPeriodIsDate(string RPeriodStr)
        {
            return (RPeriodStr.Length == 8 || TStringHelper.Equal(RPeriodStr, "0")) ||
                TStringHelper.Equal(RPeriodStr, "1");
        }

        /// <summary>
        /// Empty gives -1, and relative codes resolve through GetRPeriodCodeDate, giving 0 when no
        /// row matches. Any longer string is parsed as an integer, so a six-character id returns
        /// its own value.
        /// </summary>
        public static int GetRPeriodID(string RPeriodStr)
        {
            if (RPeriodStr.Length == 0)
                return -1;
            else
                if (RPeriodStr.Length <= 2)
                {
                    DateTime sel_StartDate = DateTimeHelper.MinDate, sel_EndDate = DateTimeHelper.MaxDate;
                    int sel_Periodid = 0;
                    GetRPeriodCodeDate(RPeriodStr, ref sel_Periodid, ref sel_StartDate, ref sel_EndDate);
                    return sel_Periodid;
                }
                else
                    return TConvert.ToInt(RPeriodStr);
        }
    }
}
