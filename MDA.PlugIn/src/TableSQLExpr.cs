/*
 * Holds a column definition list with a boolean row condition and applies it to a DataTable. The
 * constructor pairs each field name with the select expression at the same index. GetValue wraps
 * the given table in a TableSQL built from that definition and selects with the stored filter text
 * and update kind.
 */
using System;

namespace Welroren.MDA.PlugIn {
    public class TableSQLExpr<T> {

        public Welroren.MDA.Base.TableSQLFieldList Define;
        private String _WhereFilter;
        public String WhereFilter {
            get { return this._WhereFilter; }
            set { this._WhereFilter = value; }
        }
        private Welroren.MDA.Base.UpdateFilter _WhereUpdateKind;

        public Welroren.MDA.Base.UpdateFilter WhereUpdateKind {
            get { return this._WhereUpdateKind; }
            set { this._WhereUpdateKind = value; }
        }

        public TableSQLExpr(String[] Fields, Welroren.MDA.Base.IExpr<Object, Welroren.MDA.Base.IRecContext>[] SelectExpr, Welroren.MDA.Base.IExpr<Boolean, Welroren.MDA.Base.IRecContext> WhereCond, String WhereFilter, Welroren.MDA.Base.UpdateFilter WhereUpdateKind) {
            this.Define = new Welroren.MDA.Base.TableSQLFieldList();
            this.Define.Condition = WhereCond; ;
            for (int i = 0; i < Fields.Length; i++) {
                // Fields sets the column count. A field with no expression at its index, or a null
                // one, is added by name alone. For example, three fields and two expressions add
                // the third field plainly.
                if (i < SelectExpr.Length && SelectExpr[i] != null) this.Define.AddFields(Fields[i], SelectExpr[i]); else this.Define.AddFields(Fields[i]);
            }
            this.WhereFilter = WhereFilter;
            this.WhereUpdateKind = WhereUpdateKind;
        }

        /// <summary>
        /// Builds a fresh TableSQL on every call over the same shared Define.
        /// </summary>
        public System.Data.DataTable GetValue(Object sender, System.Data.DataTable fromTable, T context) {
            Welroren.MDA.Base.TableSQL table = new Welroren.MDA.Base.TableSQL(this.Define, fromTable);
            return table.Select(this.WhereFilter, this.WhereUpdateKind);
        }
    }
}
