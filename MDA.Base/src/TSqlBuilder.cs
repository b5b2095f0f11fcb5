/*
 * Builds select-query text from stored parts: the original select list, from and where text, a
 * group clause, user fields, filter and order, and a row limit. The limit is written as "top" for
 * SqlServer and as a trailing "limit" for other dialects. Sql and GetCountSQL both start with an
 * optional "--" title line and merge the original and user filters the same way. The static
 * GetFromTableName scans any statement for the words that follow "from ".
 */
namespace Welroren.MDA.Base {
    using Welroren.MDA.Utils;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class TSqlBuilder {
        /// <summary>
        /// A value of -1 means no row limit, and Init sets it. Any value of 0 or more is emitted,
        /// so 0 gives "top 0" or "limit 0".
        /// </summary>
        private int FTopCount;
        private string FUserWhere;
        private string FUserOrder;
        private string FUserFields;
        private string FSqlGroup;
        /// <summary>
        /// These original parts are public fields. User fields, filter and order are combined with
        /// them only when Sql or GetCountSQL builds the text.
        /// </summary>
        public string OrgSelect;
        public string OrgFrom;
        public string OrgWhere;
        private Welroren.MDA.Utils.DatabaseType FDatabaseType;
        private string FTitle;

        public Welroren.MDA.Utils.DatabaseType DatabaseType {
            get => FDatabaseType;
            // Only the five-argument constructor sets this, so the other constructors leave it at
            // the enum's default value.
            private set => FDatabaseType = value;
        }

        public string Title {
            get => FTitle;
            set => FTitle = value;
        }

        public TSqlBuilder() {
            this.Init();
        }

        public TSqlBuilder(string sql) {
            this.Init();
            // Init runs before parsing, so TopCount stays -1 unless this builder is changed later.
            new TSqlParser().ParseSql(sql, this);
        }

        public TSqlBuilder(Welroren.MDA.Utils.DatabaseType DatabaseType, string select, string from, string where, string SqlGroup) {
            this.Init();
            this.DatabaseType = DatabaseType;
            this.OrgSelect = select;
            this.OrgFrom = from;
            this.OrgWhere = where;
            this.FSqlGroup = SqlGroup;
        }

        private void Init() {
            this.FTopCount = -1;
        }

        public void AddUserWhere(string where) {
            // The input is trimmed, and null or blank input is ignored. Each new filter is ANDed
            // with the earlier ones: "a" then "b" gives "(a) and (b)", and a third "c" gives "((a)
            // and (b)) and (c)".
            if (!string.IsNullOrEmpty(where = TStringHelper.Trim(where))) {
                if (!string.IsNullOrEmpty(this.FUserWhere))
                    this.FUserWhere = string.Format("({0}) and ({1})", this.FUserWhere, where);
                else
                    this.FUserWhere = where;
            }
        }

        /// <summary>
        /// Matches "from " ignoring case under the current culture, and takes the text up to the
        /// next space. For example, "select * from orders where x=1" yields "orders". A name at the
        /// very end, with no space after it, is not added, and repeated names are all kept.
        /// </summary>
        public static List<string> GetFromTableName(string SqlStatement) {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(SqlStatement))
                return list;
            int index = -1;
            int startIndex = 0;
            int num3 = 0;
            for (int i = 0; i < SqlStatement.Length; i++) {
                index = SqlStatement.IndexOf("from ", i, StringComparison.CurrentCultureIgnoreCase);
                if (index >= 0) {
                    startIndex = index + 5;
                    num3 = SqlStatement.IndexOf(' ', startIndex);
                    if (num3 > 0) {
                        list.Add(SqlStatement.Substring(startIndex, num3 - startIndex));
                        // Moving i to the space makes the next search start after the captured
                        // name.
                        i = num3;
                    } else {
                        i = index + 5;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Uses the same title, from and where as Sql, but ignores fields, group, order and the row
        /// limit.
        /// </summary>
        public string GetCountSQL() {
            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(this.Title)) {
                builder.Append("--");
                builder.Append(this.Title);
                builder.AppendLine();
            }
            builder.Append("select count(*)");
            builder.AppendLine();
            builder.Append("from " + this.OrgFrom);
            builder.AppendLine();
            // When both filters exist, each is wrapped in parentheses and joined with "and".
            // Otherwise whichever one exists is used alone.
            if (!string.IsNullOrEmpty(this.OrgWhere)) {
                if (!string.IsNullOrEmpty(this.FUserWhere))
                    builder.Append($"where ({this.OrgWhere}) and ({this.FUserWhere})");
                else
                    builder.Append($"where {this.OrgWhere}");
            } else if (!string.IsNullOrEmpty(this.FUserWhere))
                builder.Append($"where {this.FUserWhere}");
            return builder.ToString();
        }

        /// <summary>
        /// Clears only the original parts; the user fields, filter and order, the group clause,
        /// TopCount and Title are kept.
        /// </summary>
        public void ResetOrg() {
            this.OrgSelect = null;
            this.OrgFrom = null;
            this.OrgWhere = null;
        }

        public string Sql {
            get {
                StringBuilder builder = new StringBuilder();
                if (!string.IsNullOrEmpty(this.Title)) {
                    builder.Append("--");
                    builder.Append(this.Title);
                    builder.AppendLine();
                }
                builder.Append("select ");
                // SqlServer puts the limit right after "select". Other dialects get it at the end
                // instead.
                if ((this.TopCount >= 0) && (this.DatabaseType == Welroren.MDA.Utils.DatabaseType.SqlServer))
                    builder.Append($"top {this.TopCount} ");
                // When set, UserFields replaces the original select list entirely rather than
                // adding to it.
                if (this.FUserFields == null)
                    builder.Append(this.OrgSelect);
                else
                    builder.Append(this.FUserFields);
                builder.AppendLine();
                builder.Append("from " + this.OrgFrom);
                builder.AppendLine();
                if (!string.IsNullOrEmpty(this.OrgWhere)) {
                    if (!string.IsNullOrEmpty(this.FUserWhere))
                        builder.Append($"where ({this.OrgWhere}) and ({this.FUserWhere})");
                    else
                        builder.Append($"where {this.OrgWhere}");
                } else if (!string.IsNullOrEmpty(this.FUserWhere)) {
                    builder.Append($"where {this.FUserWhere}");
                }
                if (!string.IsNullOrEmpty(this.FSqlGroup)) {
                    builder.AppendLine();
                    builder.Append("group by ");
                    builder.Append(this.FSqlGroup);
                }
                // Ordering is added only when the user order is not blank after trimming.
                if ((this.FUserOrder != null) && (this.FUserOrder.Trim().Length > 0)) {
                    builder.AppendLine();
                    builder.Append("order by " + this.FUserOrder);
                }
                if ((this.TopCount >= 0) && (this.DatabaseType != Welroren.MDA.Utils.DatabaseType.SqlServer)) {
                    builder.AppendLine();
                    builder.Append($"limit {this.TopCount} ");
                }
                return builder.ToString();
            }
        }

        public int TopCount {
            get => 
                this.FTopCount;
            set => 
                this.FTopCount = value;
        }

        public string UserFields {
            get => 
                this.FUserFields;
            set => 
                this.FUserFields = value;
        }

        public string UserOrder {
            get => 
                this.FUserOrder;
            set => 
                this.FUserOrder = value;
        }

        /// <summary>
        /// Setting this replaces any filters already joined by AddUserWhere; setting it to null or empty
        /// makes the next AddUserWhere start fresh.
        /// </summary>
        public string UserWhere {
            get => 
                this.FUserWhere;
            set => 
                this.FUserWhere = value;
        }
    }
}
