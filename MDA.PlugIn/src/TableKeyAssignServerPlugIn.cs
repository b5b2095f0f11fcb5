/*
 * Removes a result-table row matching both keys when that table updates. Activate looks up the
 * assign, select and result tables by name and reads the ID field names of the first two. It then
 * attaches a TableSQLExecutor2 to the result table, configured for the Updating stage, and
 * Deactivate disposes it.
 */
using System.Data.OleDb;

//Add
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using Welroren.MDA.Utils.Aop;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.PlugIn
{
    public class TableKeyAssignServerPlugIn : BasePlugin_EntityServer
    {
        //最终需要添加数据的表名
        public string AssignTableName;
        private string AssignTableKeyFieldName;
        //临时表名
        public string SelectTableName;
        public string SelectTableCheckFieldName;
        private string SelectTableKeyFieldName;
        //目标表
        public string AssignResultTableName;

        private MDTableAdapter AssignTable = null;
        private MDTableAdapter SelectTable = null;
        private MDTableAdapter AssignResultTable = null;

        private TableSQLExecutor2 AssignResultTableSQLExcutorPlugIn_Updating = null;

        #region 初始化
        public TableKeyAssignServerPlugIn(MDEntityServer Owner) : base(Owner) { }
        protected override void Activate()
        {
            base.Activate();

            AssignResultTable = Owner.Tables[AssignResultTableName];
            AssignTable = Owner.Tables[AssignTableName];
            SelectTable = Owner.Tables[SelectTableName];
            // AssignTable and SelectTable must exist, since their ID fields are read without a
            // check; both names are needed before AssignResultTableEvent formats the SQL.
            AssignTableKeyFieldName = AssignTable.Define.IDField.Define.Field_Name;
            SelectTableKeyFieldName = SelectTable.Define.IDField.Define.Field_Name;
            AssignResultTableEvent();
        }
        protected override void Deactivate()
        {
            // Nothing is disposed when the result table was absent, because no executor was made.
            if (AssignResultTableSQLExcutorPlugIn_Updating != null) AssignResultTableSQLExcutorPlugIn_Updating.Dispose();

            base.Deactivate();
        }
        #endregion

        #region 目标表
        private void AssignResultTableEvent()
        {
            if (AssignResultTable != null)
            {

                AssignResultTableSQLExcutorPlugIn_Updating = new TableSQLExecutor2(AssignResultTable);
                // The SQL is formatted once and wrapped as a constant, so later name changes do
                // not reach it.
                AssignResultTableSQLExcutorPlugIn_Updating.SQLExpr = new ConstExpr<string, IRecContext>(GetAssignResultTableEvent_SQLExpr());
                AssignResultTableSQLExcutorPlugIn_Updating.Options = EntityTableExecutorOption.Updating;
                AssignResultTableSQLExcutorPlugIn_Updating.UpdateKind = UpdateFilter.All;
                AssignResultTableSQLExcutorPlugIn_Updating.IsApplied = false;
                AssignResultTableSQLExcutorPlugIn_Updating.ErrorLevel = ErrorLevel.Error;

                AssignResultTable.AddPlugin((int)AdapterType.TableAdapter, AssignResultTableSQLExcutorPlugIn_Updating);
                // Activated only after being added to the result table's plugins.
                AssignResultTableSQLExcutorPlugIn_Updating.Active = true;


            }
        }
        private string GetAssignResultTableEvent_SQLExpr()
        {
            // E.g. table R with keys A_ID and S_ID gives: if exists (select * from R where A_ID =
            // @A_ID and S_ID = @S_ID) delete from R where A_ID = @A_ID and S_ID = @S_ID.
            return string.Format(
@"if exists (select * from {0} where {1} = @{1} and {2} = @{2} )
delete from {0} where {1} = @{1} and {2} = @{2} 
"
, Owner.Define.Tables[AssignResultTableName].Table.OriginalTableName, AssignTableKeyFieldName, SelectTableKeyFieldName);
        }
        #endregion

    }
}
