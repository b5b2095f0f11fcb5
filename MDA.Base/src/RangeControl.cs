/*
 * Turns a comma-separated range string into either SQL condition text for one field or a
 * structured TValueWhereItem, using the same parsing rules for both. RangeControl holds the field
 * name and the range string and caches the generated SQL in _RangeVal. The cache is cleared
 * whenever RangeStr changes to a different value, so RangeVal rebuilds it on the next read.
 */
using System;
using System.Text;

using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class RangeControl
    {
        private string _RangeStr = string.Empty;
        private string _RangeVal = string.Empty;
        private string _FieldName = string.Empty;

        public RangeControl(string fieldName)
        {
            _FieldName = fieldName;
        }

        public string FieldName
        {
            get { return _FieldName;  }
            set { _FieldName = value; }
        }

        public string RangeStr
        {
            get { return _RangeStr; }
            set {
                if (!TStringHelper.Equal(_RangeStr , value))
                {
                    _RangeStr = value;
                    _RangeVal = string.Empty;
                }
            }
        }

        public string RangeVal
        {
            get
            {
                // The cache is rebuilt whenever it is empty; RangeStrToVal never returns an empty
                // string, so one call fills it.
                if (string.IsNullOrEmpty(_RangeVal))
                    _RangeVal = RangeStrToVal(_FieldName, _RangeStr);
                return _RangeVal;
            }
        }

        /// <summary>
        /// Doubles single quotes so each value stays inside its quoted SQL literal.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Each part is trimmed and empty parts are skipped. A part starting with ~ is an exclusion
        /// even if it contains a colon, and the colon test comes before the leading = test, so =A:B
        /// is handled as a range.
        /// </summary>
        public static string RangeStrToVal(string fieldName, string rangeStr)
        {
            // 模糊匹配规则:
            // 逗号分隔多个查询规则
            //  公式以=开头，直接写入条件
            //  ~开头表示排除模糊匹配 ~A 表示不含A开头的字符，~=A表示等于A的数据
            //  A:B 表示 A-B范围比较
            string[] strArray = rangeStr.Split(',');
            // Inclusions are joined with or in Qry and exclusions with and in AndNotQry; the
            // result has the form (inclusions) and (exclusions).
            StringBuilder Qry = new StringBuilder();
            StringBuilder AndNotQry = new StringBuilder();
            foreach (string T in strArray )
            {
                string S = T.Trim();
                if (S.Length < 1) continue;
                if (S[0] == '~')
                {
                    if (AndNotQry.Length > 0)
                        AndNotQry.Append(" and ");
                    if (S.Length > 1 && S[1] == '=')
                        AndNotQry.AppendFormat("({0} <> '{1}')", fieldName, EscapeSql(S.Substring(2).Trim()));
                    else
                        AndNotQry.AppendFormat("({0} not like '{1}%')", fieldName, EscapeSql(S.Substring(1).Trim()));
                }
                else if (S.Contains(":"))
                {
                    if (Qry.Length > 0)
                        Qry.AppendLine(" or ");
                    // The upper bound is also matched as a prefix, so for A:B a value such as B7,
                    // which sorts after B, is still included.
                    Qry.AppendFormat("({0} between '{1}' and '{2}' or {0} like '{2}%')", fieldName,
                                            EscapeSql(S.Substring(0, S.IndexOf(':')).Trim()),
                                            EscapeSql(S.Substring(S.IndexOf(':') + 1).Trim()));
                }
                else
                {
                    if (Qry.Length > 0)
                        Qry.AppendLine(" or ");
                    if (S[0] == '=')
                        Qry.AppendFormat("({0} = '{1}')", fieldName, EscapeSql(S.Substring(1).Trim()));
                    else
                        Qry.AppendFormat("({0} like '{1}%')", fieldName, EscapeSql(S));
                }
            }
            // With no inclusions, as for an empty rangeStr or only exclusions, the always-true
            // (0=0) is used, so an empty string yields ((0=0)). For field Code and A:C,=X,~B the
            // result is ((range or, line break, (Code = 'X')) and ((Code not like 'B%')), line
            // break, ), where the line breaks come from AppendLine.
            if (Qry.Length == 0)
                Qry.Append("(0=0)");
            else
            {
                Qry.Insert(0, '(');
                Qry.Append(')');
            }
            if (AndNotQry.Length > 0)
                Qry.AppendLine(string.Format(" and ({0})", AndNotQry.ToString()));

            return string.Format("({0})", Qry.ToString());
        }

        /// <summary>
        /// Applies the same parsing rules but records each part as an Exclude or Or item on a
        /// TValueWhereItem instead of building text. A range adds both a Range item and a Like item
        /// on its upper bound.
        /// </summary>
        public static TValueWhereItem RangeStrToQryValue(string fieldName, string rangeStr)
        {
            TValueWhereItem r = new TValueWhereItem();
            string[] strArray = rangeStr.Split(',');
            foreach (string T in strArray)
            {
                string S = T.Trim();
                if (S.Length < 1) continue;
                if (S[0] == '~')
                {
                    if (S.Length > 1 && S[1] == '=')
                        r.Exclude(TWhereOperator.Equal, S.Substring(2).Trim());
                    else
                        r.Exclude(TWhereOperator.Like, S.Substring(1).Trim());
                }
                else if (S.Contains(":"))
                {
                    r.Or(TWhereOperator.Range, new string[] { S.Substring(0, S.IndexOf(':')).Trim(),
                                                S.Substring(S.IndexOf(':') + 1).Trim() });
                    r.Or(TWhereOperator.Like, S.Substring(S.IndexOf(':') + 1).Trim());
                }
                else
                {
                    if (S[0] == '=')
                        r.Or(TWhereOperator.Equal, S.Substring(1).Trim());
                    else
                        r.Or(TWhereOperator.Like , S);
                }
            }
            return r;
        }

        /// <summary>
        /// Creates a TWhereInfo when qry is null and adds a field condition only for a nonempty
        /// rangeStr. It returns qry so calls can be chained.
        /// </summary>
        public static TWhereInfo AddQuery(TWhereInfo qry, string fieldName, string rangeStr)
        {
            if (qry == null) qry = new TWhereInfo();
            if (!string.IsNullOrEmpty(rangeStr))
                qry.AddComplexField(fieldName, RangeStrToQryValue(fieldName, rangeStr));
            return qry;
        }
    }
}
