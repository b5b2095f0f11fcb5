/*
 * Implements a where item holding raw SQL with field placeholders in angle brackets. Unless IsPure
 * is set, GetWhere passes the text to TParserTag. The parser raises GettingVar for each tag, and
 * DoGetFieldName replaces the tag with the name IRecordSource.GetFieldName returns. GetUsedFields
 * reuses the same parser with a string list as Data, collecting each tag name once. The result is
 * wrapped in parentheses, prefixed with "not" when FIsNeg is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welroren.MDA.Utils {
    /// <summary>
    /// Sql查询项
    /// </summary>
    [Serializable]
    public class TSqlWhereItem: TBaseWhereItem {
        private string FSql;
        private bool FIsPure=false;

        /// <summary>
        /// When Data is not an IRecordSource (for example null), the tag name is used unchanged as
        /// the field name.
        /// </summary>
        private static void DoGetFieldName(object sender, TStrTagArgs e) {
            IRecordSource table = (sender as TParserTag).Data as IRecordSource;
            if (table != null)
                e.Value = table.GetFieldName(e.Name);
            else
                e.Value = e.Name;
        }

        /// <summary>
        /// 获取实际的Where语句
        /// </summary>
        /// <param name="orgWhere">含有变量的标准Where语句</param>
        /// <returns>实际的Where语句</returns>
        public static string GetWhere(object obj, string orgWhere) {
            // A new parser is built on each call, so the static handler gets its context only
            // through Data.
            TParserTag tag = new TParserTag('<', '>');
            tag.Data = obj;
            tag.GettingVar += new EventHandler<TStrTagArgs>(DoGetFieldName);
            return tag.SingleExec(orgWhere); 
        }

        private static void DoGetUsedField(object sender, TStrTagArgs e) {
            List<string> lst = (sender as TParserTag).Data as List<string>;
            // Names already collected are skipped, so a field used twice is listed once; the check
            // is case-sensitive.
            if (!lst.Contains(e.Name))
                lst.Add(e.Name);
        }

        public static List<string> GetUsedFields(string where) {
            List<string> lst = new List<string>();
            TParserTag tag = new TParserTag('<', '>');
            tag.Data = lst;
            tag.GettingVar += new EventHandler<TStrTagArgs>(DoGetUsedField);
            tag.SingleExec(where);
            return lst;
        }

        public TSqlWhereItem() {
        }

        public TSqlWhereItem(TWhereItemOperator relation, string sql)
            : base(relation) {
            FSql = sql;
        }

        public TSqlWhereItem(string sql)
            : this(TWhereItemOperator.And, sql) {
        }

        /// <summary>
        /// Sql语句
        /// </summary>
        public string Sql {
            get { return FSql; }
            set { FSql = value; }
        }

        /// <summary>
        /// 纯Sql，无变量
        /// </summary>

        [DefaultValue(false)]
        public bool IsPure
        {
            get { return FIsPure; }
            set { FIsPure = value; }
        }
        protected override TBaseWhereItem NewItem() {
            return new TSqlWhereItem();
        }

        public override void AssignFrom(TBaseWhereItem item) {
            base.AssignFrom(item);
            if (item is TSqlWhereItem) {
                FSql = (item as TSqlWhereItem).Sql;
                FIsPure = (item as TSqlWhereItem).IsPure;
            }
        }

        public override string GetWhere(IRecordSource recordSource) {
            // Example: Sql "<Name> = 1" gives "(X = 1)", where X is what GetFieldName returns for
            // Name; with IsNeg set it gives "not (X = 1)".
            string sql=FIsPure?FSql:GetWhere(recordSource, FSql);
            if (!FIsNeg)
                return "(" + sql + ")";
            else
                return "not (" + sql + ")";
        }

        /// <summary>
        /// Pure SQL returns null rather than an empty list, so callers must check for null.
        /// </summary>
        public List<string> GetUsedFields() {
            return FIsPure ? 
                null:GetUsedFields(FSql);
        }
    }
}
