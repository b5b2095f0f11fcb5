/*
 * Fills a function's context with bill IDs taken from a table. Unless the Dialog flag leaves the
 * work to a dialog, it picks the table (the main table by default), its current row and an ID
 * field. It then sets either an ID list, from the selected grid rows or from all rows, or a single
 * BillID from the current row. It also adds the row's timestamp when the table defines one. Cancel
 * stays true during the work, so any early exit leaves the function cancelled.
 */
using System;

using System.Data;

using Welroren.MDA.Forms;

using System.Windows.Forms;

using Welroren.MDA.Utils;


using Welroren.MDA.Base;




namespace Welroren.MDA.PlugIn

{
    //处理单据ID

    public class FuncArgsHandleClient : BaseFuncClientExecutor, IPlugin<MDFunctionClient>

    {

        private readonly string m_TableName;

        private readonly string m_KeyField;



        private FuncArgsHandleOption m_HandleOptions;

        public FuncArgsHandleOption HandleOptions

        {

            get { return m_HandleOptions; }

            private set { m_HandleOptions = value; }

        }



        /// <summary>
        /// The base receives the Check phase, of which Validate is an alias, as its executor
        /// option.
        /// </summary>
        public FuncArgsHandleClient(MDFunctionClient owner,string TableName,string KeyField,FuncArgsHandleOption Options)

            :base (owner,FuncExecutorOption.Validate)

            {

                m_TableName = TableName;



                m_KeyField = KeyField;



                if ((Options & FuncArgsHandleOption.Server) == FuncArgsHandleOption.Server)

                    Owner.IsServerSide = false;



                HandleOptions = Options;

            }



        protected override void DoExecute(object sender, FunctionContext e)
        {
            //获取表，判断参数，判断表名即无参数
            if (e.Cancel)
                return;



            // With Dialog set, Cancel stays as it was and no ID is set; UseEntity also carries
            // this bit.
            if ((HandleOptions & FuncArgsHandleOption.Dialog) == FuncArgsHandleOption.Dialog)

            {

                return;

            }



            e.Cancel = true;



            MDTable table;

            if (string.IsNullOrEmpty(m_TableName))

                table = Owner.Entity.MTable;

            else

                table = Owner.Entity.GetTable(m_TableName);



            if (table == null)

                return;

            
            //取当前行

           DataRow CurrentRow = table.DefaultSource.Row;

            if (CurrentRow == null)

                return;



            RecEventContext rec = new RecEventContext(CurrentRow);
            //获取主键
            FieldDefine IDField;
            if (string.IsNullOrEmpty(m_KeyField))

                IDField = table.TDefine.GetIDField(false);

            else

                IDField = table.TDefine.Fields[m_KeyField, true];



            // Without an ID field the function is allowed to run with no bill ID instead of being
            // cancelled.
            if (IDField == null)

            {

                e.Cancel=false ;

                return;

            }

            //获取单据
            //选中或单选
            if ((HandleOptions & FuncArgsHandleOption.Selected) == FuncArgsHandleOption.Selected)
            {

                // Selected rows come from the grid bound to the table and are added without
                // duplicates, so selected IDs 5, 7, 5 give the list 5, 7. Without a grid, only the
                // current row's ID is added.
                MDGridControl control = table.GetBindControl(typeof(MDGridControl)) as MDGridControl;

                if (control != null)
                {

                    foreach (DataRow row in control.SelectedDataRows)
                    {

                        int id = TConvert.ToInt(row[IDField.Field_Name]);

                        if (!e.BillIDList.Contains(id))

                            e.BillIDList.Add(id);

                    }
                }
                else
                {
                    e.BillIDList.Add(rec[IDField].AsInt);

                }

            }

            //涉及所有资料
            else if ((HandleOptions & FuncArgsHandleOption.Everything) == FuncArgsHandleOption.Everything)
            {
              
                // Reached only when Selected is not set, so Selected wins when both flags are
                // present; every row in the table is added, without duplicates.
                foreach (DataRow row in table.Rows)
                {
                    int id = TConvert.ToInt(row[IDField.Field_Name]);

                    if (!e.BillIDList.Contains(id))

                        e.BillIDList.Add(id);

                }

            }

            else

                e.BillID = rec[IDField].AsInt;



            // The timestamp always comes from the current row, even when several IDs were
            // collected.
            EntityFieldDefine timestampField = table.Define.TimestampField;

            if (timestampField != null)

                e.Timestamp = rec[timestampField.Define].AsTimestamp;



            e.Cancel = false;

        }

    }

}
