/*
 * Shows an integer period field as year and month text and parses typed text back, driven by
 * system options. SYS_DateType 2 means Republic of China years, where Gregorian year equals that
 * year plus 1911. PeriodTextSet chooses whether the stored value is a period id, looked up in the
 * period table, or a yyyymm number. Parsing keeps only the digits, derives year and month from how
 * many there are, then stores yyyymm text or the matching period id. Formatting expands a pattern
 * of y and m or p letters. Two static dictionaries, built lazily from RPeriod.PeriodTable,
 * translate between period ids and year-month values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn {
    /// <summary>
    /// <para>期间显示格式插件.</para>
    /// </summary>
    public class PeriodDispPlugin : Welroren.MDA.Base.BasePlugin_Field {

        public PeriodDispPlugin(Welroren.MDA.Base.MDField owner)
            : base(owner) {
        }

        protected override void Activate() {
            base.Activate();
            base.Owner.FieldValueFormating -= new EventHandler<Base.FieldFormatValueEventArgs>(OwnerField_GettingText);
            base.Owner.FieldValueParsing -= new EventHandler<Base.FieldParseValueEventArgs>(OwnerField_SettingRowText);
            base.Owner.FieldValueFormating += new EventHandler<Base.FieldFormatValueEventArgs>(OwnerField_GettingText);
            base.Owner.FieldValueParsing += new EventHandler<Base.FieldParseValueEventArgs>(OwnerField_SettingRowText);
        }

        protected override void Deactivate() {
            base.Owner.FieldValueFormating -= new EventHandler<Base.FieldFormatValueEventArgs>(OwnerField_GettingText);
            base.Owner.FieldValueParsing -= new EventHandler<Base.FieldParseValueEventArgs>(OwnerField_SettingRowText);
            base.Deactivate();
        }

        /// <summary>
        /// Parses typed text into the stored value. Failures call TrigFalse with a message and
        /// leave e.Applied unset.
        /// </summary>
        private void OwnerField_SettingRowText(Object sender, Base.FieldParseValueEventArgs e) {
            //是否民国年
            Boolean isTwYear = Base.TOption.Current[Base.SectionCode.SYS, "SYS_DateType"].AsInt == 2;
            //算法：是否期间
            Boolean isPeriod = Base.TOption.Current[Base.SectionCode.SYS, "PeriodTextSet"].AsInt == 2;

            // Empty text clears the field instead of parsing.
            if (string.IsNullOrEmpty(e.Text)) {
                base.Owner.Clear();
            }
            else {
                //抽取合法数字缓冲
                String numericBuf = string.Empty;
                foreach (char c in e.Text) {
                    if (!Char.IsNumber(c)) continue;//保留合法数字
                    numericBuf += c;
                }

                // More than six digits can form no year and month, so the input is rejected.
                if (numericBuf.Length > 6) {
                    base.Owner.TrigFalse(e.Row, String.Format("您输入的{0}格式不正确，请检查", isPeriod ? "期间" : "年月"));
                    return;
                }

                Int32 year = 0;
                Int32 month = 0;
                // Six digits are read as four-digit year plus month. For example, "2024-03" gives
                // 2024 and 3.
                if (numericBuf.Length == 6) {
                    year = TConvert.ToInt(numericBuf.Substring(0, 4));
                    month = TConvert.ToInt(numericBuf.Substring(4));
                }
                else if (numericBuf.Length == 5) {
                    // With ROC years, five digits are a three-digit year plus one month digit, so
                    // "11303" gives 113 + 1911 = 2024 and month 3. Otherwise they are a four-digit
                    // year plus one digit, so "20243" gives 2024 and 3.
                    year = isTwYear ? TConvert.ToInt(numericBuf.Substring(0, 3)) + 1911 : TConvert.ToInt(numericBuf.Substring(0, 4));
                    month = TConvert.ToInt(isTwYear ? numericBuf.Substring(3) : numericBuf.Substring(4));
                }
                else if (numericBuf.Length == 4) {
                    // Four digits are a two-digit year plus two month digits. The year is offset
                    // by 1911 for ROC years and by 2000 otherwise, so "2403" gives 2024 and 3.
                    year = isTwYear ? TConvert.ToInt(numericBuf.Substring(0, 2)) + 1911 : TConvert.ToInt(numericBuf.Substring(0, 2)) + 2000;
                    month = TConvert.ToInt(numericBuf.Substring(2));
                }
                else {
                    // Three digits are accepted only when the last digit is not 0. For example,
                    // "243" gives 2024 and 3, while "240" is refused. Fewer than three digits are
                    // always refused.
                    if (numericBuf.Length == 3 && numericBuf[2] != '0') {
                        year = isTwYear ? TConvert.ToInt(numericBuf.Substring(0, 2)) + 1911 : TConvert.ToInt(numericBuf.Substring(0, 2)) + 2000;
                        month = TConvert.ToInt(numericBuf.Substring(2));
                    }
                    else {
                        base.Owner.TrigFalse(e.Row, String.Format("您输入的{0}格式位数不够，请检查", isPeriod ? "期间" : "年月"));
                        return;
                    }
                }

                // In yyyymm mode the stored text is year times 100 plus month. For example, 2024
                // and 3 store "202403".
                if (isPeriod) {
                    e.Value = TConvert.ToString(year * 100 + month);
                    e.Applied = true;
                }
                else {
                    // In period-id mode the year-month must match a period start month. A month
                    // with no period is refused.
                    Int32 ym = year * 100 + month;
                    if (!MonthPeriodDict.ContainsKey(ym))
                        base.Owner.TrigFalse(e.Row, "您输入的年月不存在有效的期间，请检查");
                    else {
                        e.Value = MonthPeriodDict[ym];
                        e.Applied = true;
                    }
                }
            }

        }

        private void OwnerField_GettingText(Object sender, Base.FieldFormatValueEventArgs e) {
            // Only boxed Int32 values are formatted. Nulls and other types keep the default
            // display.
            if (e.Value == DBNull.Value || e.Value == null || e.Value.GetType() != typeof(Int32)) return;

            Int32 year = 0;
            Int32 month = 0;

            String numformat = String.Empty;
            Int32 numCount = 0;
            Int32 numCount1 = 0;

            Boolean isTwDate = Base.TOption.Current[Base.SectionCode.SYS, "SYS_DateType"].AsInt == 2;            

            //取得期间，并且转成国历的年月
            if (Base.TOption.Current[Base.SectionCode.SYS, "PeriodTextSet"].AsInt == 1) {
                //当查不到记录时，不会变化成年月
                if (!PeriodMonthDict.ContainsKey(TConvert.ToInt(e.Value))) return;
                // The period id is turned into a Gregorian year-month, and the year is shifted
                // back by 1911 for ROC display. For example, 202403 shows as year 113, month 3.
                Int32 ym = PeriodMonthDict[TConvert.ToInt(e.Value)];
                year = ym / 100 - (isTwDate ? 1911 : 0);
                month = ym % 100;
                numformat = Base.TOption.Current[Base.SectionCode.SYS, "YearMonthFmt"].AsString;
            }
            else {
                // In yyyymm mode the stored number is split directly. For example, 202403 gives
                // year 2024 and month 3.
                year = TConvert.ToInt(e.Value) / 100;
                month = TConvert.ToInt(e.Value) % 100;
                numformat = Base.TOption.Current[Base.SectionCode.SYS, "PeroidFmt"].AsString;
            }

            // Walks the pattern, counting runs of y and of m or p letters. A run is written out
            // when a different character follows it. A y run of more than two letters, or any run
            // with ROC years, prints the full year; otherwise the last two digits print. An m run
            // of two or more letters goes through StrRight with '0' and 2, and a single letter
            // prints the month as is. Other characters are copied. For example, "yyyy/m" with 2024
            // and 3 gives "2024/3".
            StringBuilder showText = new StringBuilder();
            foreach (char numchar in numformat) {
                if (numchar != 'y' && numchar != 'Y' && numCount > 0) {
                    showText.Append(numCount > 2 || isTwDate ? TConvert.ToString(year) : TConvert.ToString(year).Substring(2));
                    numCount = 0;
                }
                else if (numchar != 'm' && numchar != 'M' && numchar != 'p' && numchar != 'P' && numCount1 > 0) {
                    showText.Append(numCount1 > 1 ? TStringHelper.StrRight(TConvert.ToString(month), '0', 2) : TConvert.ToString(month));
                    numCount1 = 0;
                }

                //是否在累加相应月年的0
                if (numchar == 'y' || numchar == 'Y')
                    numCount++;
                else if (numchar == 'm' || numchar == 'M' || numchar == 'p' || numchar == 'P')
                    numCount1++;
                else showText.Append(numchar);

            }

            // A year or month run at the end of the pattern has no following character to trigger
            // it, so it is written here.
            if (numCount > 0) {
                showText.Append(numCount > 2 || isTwDate ? TConvert.ToString(year) : TConvert.ToString(year).Substring(2));
                numCount = 0;
            }
            if (numCount1 > 0) {
                showText.Append(numCount1 > 1 ? TStringHelper.StrRight(TConvert.ToString(month), '0', 2) : TConvert.ToString(month));
                numCount1 = 0;
            }


            e.DisplayValue = showText.ToString();
            e.Applied = true;
        }

        /// <summary>
        /// Static caches shared by every instance and built on first use. They keep the period
        /// table as it was when first read, for the rest of the process.
        /// </summary>
        private static Dictionary<Int32, Int32> _PeriodMonthDict = null;
        private static Dictionary<Int32, Int32> _MonthPeriodDict = null;
        //除非类重设，返回当前期间所属的年月（期间：年月，一对一）
        private static Dictionary<Int32, Int32> PeriodMonthDict {
            get {
                if (_PeriodMonthDict == null) {
                    _PeriodMonthDict = new Dictionary<Int32, Int32>();
                    // Keys each period by Period_id, with year times 100 plus month as the value.
                    // Dictionary.Add throws if the table holds the same Period_id twice.
                    foreach (DataRow periodRow in RPeriod.PeriodTable.Rows) {
                        TimeSpan t = TConvert.ToDateTime(periodRow["Start_Date"]) - TConvert.ToDateTime(periodRow["Start_Date"]);
                        DateTime dt = TConvert.ToDateTime(periodRow["Start_Date"]).AddDays(t.Days);
                        _PeriodMonthDict.Add(TConvert.ToInt(periodRow["Period_id"]), dt.Year * 100 + dt.Month);
                    }
                }
                return _PeriodMonthDict;
            }
        }

        //除非类重设，返回当前月所属的期间（期间：年月，一对一）
        private static Dictionary<Int32, Int32> MonthPeriodDict {
            get {
                if (_MonthPeriodDict == null) {
                    _MonthPeriodDict = new Dictionary<Int32, Int32>();
                    foreach (DataRow periodRow in RPeriod.PeriodTable.Rows) {
                        TimeSpan t = TConvert.ToDateTime(periodRow["Start_Date"]) - TConvert.ToDateTime(periodRow["Start_Date"]);
                        DateTime dt = TConvert.ToDateTime(periodRow["Start_Date"]).AddDays(t.Days);
                        Int32 ym = dt.Year * 100 + dt.Month;
                        // Several periods starting in the same month keep only the first in row
                        // order. Later ones are skipped, so reverse lookup picks the earliest
                        // listed.
                        if (!_MonthPeriodDict.ContainsKey(ym))
                            _MonthPeriodDict.Add(ym, TConvert.ToInt(periodRow["Period_id"]));
                    }
                }
                return _MonthPeriodDict;
            }
        }
    }
}
