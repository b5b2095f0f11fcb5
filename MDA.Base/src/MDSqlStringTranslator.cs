/*
 * Expands "<%name%>" tags in text through TStrTag, which asks the GettingVar handlers for each
 * tag's value. The default handler fills a tag named "@col" from column col of the current
 * DataRow, and fills any other tag with the SQL expression of the matching field in the
 * TableDefine. GetSqlFieldList adds a second handler for the length of one Exec. That handler
 * collects each tag's field expression, or its bare name when there is no define, and can rewrite
 * tags as numbered placeholders. Every public call resets the shared fields through Init, so a
 * single instance handles one translation at a time.
 */
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class MDSqlStringTranslator
    {
        private DataRow _DataRow;
        private TableDefine _Define;
        private List<string> _Fields;
        private int _DispNo;
        private TStrTag _StrTag;
        private IRecordSource _RecordSource;

        /// <summary>
        /// Each read returns a new instance, so callers never share the row, define or field-list
        /// state.
        /// </summary>
        public static MDSqlStringTranslator Current
        {
            get { return new MDSqlStringTranslator(); }
        }

        public MDSqlStringTranslator()
        {
            _StrTag = new TStrTag("<%", "%>");
            _StrTag.GettingVar += GettingFieldToSql;
        }

        private void Init(TableDefine def, DataRow dr)
        {
            _Define = def;
            _DataRow = dr;
            // A negative _DispNo turns off placeholder numbering in GettingSqlFieldList.
            _DispNo = -1;
            // The Translate methods leave this null, so GetSQLExpression gets a record source only
            // during GetSqlFieldList.
            _RecordSource = null;
        }

        public string TranslateToSql(TableDefine def, string text)
        {
            Init(def, null);
            return _StrTag.Exec(text);
        }

        public string TranslateToFilter(string text)
        {
            Init(null, null);
            return _StrTag.Exec(text);
        }

        public string TranslateToValue(DataRow dr, string text)
        {
            Init(null, dr);
            return _StrTag.Exec(text);
        }

        public string TranslateToSqlValue(TableDefine def,DataRow dr, string text)
        {
            Init(def, dr);
            return _StrTag.Exec(text);
        }

        public List<string> GetSqlFieldList(IRecordSource recordSource, TableDefine def, ref string text)
        {
            return GetSqlFieldList(recordSource, def, ref text, false);
        }

        public List<string> GetSqlFieldList(IRecordSource recordSource, TableDefine def, ref string text, bool toDisplay)
        {
            Init(def, null);
            _RecordSource = recordSource;
            _Fields = new List<string>();
            // Removing the collector first keeps it attached at most once; removing a handler that
            // is not attached does nothing.
            _StrTag.GettingVar -= GettingSqlFieldList;
            try
            {
                if (toDisplay)
                    _DispNo = 0;

                // The collector is added after GettingFieldToSql, so it runs second and its "{n}"
                // placeholder replaces the value that handler set.
                _StrTag.GettingVar += GettingSqlFieldList;
                text = _StrTag.Exec(text);
            }
            finally
            {
                // The cleanup runs in finally, so a later Translate call never collects fields or
                // numbers tags, even when Exec has thrown.
                _DispNo = -1;
                _StrTag.GettingVar -= GettingSqlFieldList;
            }
            return _Fields;
        }

        public List<string> GetFieldList(IRecordSource recordSource, ref string text)
        {
            return GetFieldList(recordSource, ref text, false);
        }

        public List<string> GetFieldList(IRecordSource recordSource, ref string text, bool toDisplay)
        {
            // With a null define, the collector records tag names as written, minus any leading
            // '@', rather than SQL expressions.
            return GetSqlFieldList(recordSource, null, ref text, toDisplay);
        }

        private void GettingFieldToSql(object Sender, TStrTagArgs e)
        {
            // A name with a leading '@' reads the column named after the '@'. A missing column or
            // a failed conversion is swallowed and leaves e.Value as it was.
            if (e.Name[0] == '@' && _DataRow != null)
            {
                try
                {
                    e.Value = TConvert.ToString(_DataRow[e.Name.Substring(1)]);
                }
                catch
                {
                }
            }
            else if (_Define != null)
            {
                // A name the define does not contain leaves the tag value untouched.
                FieldDefine f = _Define.Fields[e.Name];
                if (f != null)
                    e.Value = f.GetSQLExpression(_RecordSource);
            }
        }

        private void GettingSqlFieldList(object Sender, TStrTagArgs e)
        {
            if (_Fields == null)
                _Fields = new List<string>();
            if (_Define != null)
            {
                FieldDefine f;
                // The '@' is stripped, so "@Qty" and "Qty" resolve to the same field.
                if (e.Name[0] == '@')
                    f = _Define.Fields[e.Name.Substring(1)];
                else
                    f = _Define.Fields[e.Name];
                if (f != null)
                    _Fields.Add(f.GetSQLExpression(_RecordSource));
            }
            else
            {
                if (e.Name[0] == '@')
                    _Fields.Add(e.Name.Substring(1));
                else
                    _Fields.Add(e.Name);
            }

            // For example, "<%A%>+<%B%>" with toDisplay set becomes "{0}+{1}", and the list holds
            // A's and B's expressions in that order.
            if (_DispNo >= 0)
            {
                e.Value = "{" + TConvert.ToString(_DispNo) + "}";
                _DispNo++;
            }
        }
    }
}
