/*
 * Drives a report function on the client. When the entity loads, the condition table gets one
 * blank accepted row and the other tables are opened empty. On activation a form opener for the
 * condition window is built when IsExecFuncPopCondWindow holds and FormName is set, and a client
 * executor is always built; its RunExpr callback loads the returned report data. BeforeOpen copies
 * the variable tables into the condition form, AfterOpen copies edited non-main tables back, and
 * each execution passes a fresh transitory ID as an input parameter. Deactivate disposes whatever
 * helpers were created and detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    public class ReportFuncClientPlugin : BasePlugin_FunctionClient
    {
        //是否在编辑实体时自动弹出条件录入窗口
        private bool _isAutoPopCondWindow;
        public bool IsAutoPopCondWindow
        {
            get { return _isAutoPopCondWindow; }
            set { _isAutoPopCondWindow = value; }
        }
        //是否在编辑实体时自动打开缺省条件录入数据的录入窗口
        private bool _isAutoOpenDftCondData;
        public bool IsAutoOpenDftCondData
        {
            get { return _isAutoOpenDftCondData; }
            set { _isAutoOpenDftCondData = value; }
        }
        //是否在执行功能时弹出条件录入窗口
        private bool _isExecFuncPopCondWindow;
        public bool IsExecFuncPopCondWindow
        {
            get { return _isExecFuncPopCondWindow; }
            set { _isExecFuncPopCondWindow = value; }
        }
        /// <summary>
        /// 功能相关的对象
        /// </summary>
        OpenFormForFunc1 openFormForFunc = null;
        /// <summary>
        /// These helpers are created only by their builder methods below and may stay null, so
        /// Deactivate tests each before disposing.
        /// </summary>
        FuncParamCollector funcParamCollector = null;
        FuncClientExecutor funcClientExecutor = null;
        /// <summary>
        /// 录入条件的窗口
        /// </summary>
        public string FormName = string.Empty;
        /// <summary>
        /// 临时表和报表模板表的关联的ID
        /// </summary>
        private int tmpTableRelatedID = 0;
        public ReportFuncClientPlugin(MDFunctionClient owner)
            : base(owner)
        {
            IsAutoPopCondWindow = false;
            IsAutoOpenDftCondData = false;
            // By default the condition window pops on execution, and auto-execution on load is
            // off.
            IsExecFuncPopCondWindow = true;
        }
        protected override void Activate()
        {
            base.Activate();
            Owner.Entity.Loaded += new EventHandler(Entity_Loaded);
            Owner.Entity.Disposed += new EventHandler(Entity_Disposed);
            Owner.Executing += new EventHandler<FunctionContext>(Func_Executing);
            //执行新的打开条件收集窗口的公共方法
            if (IsExecFuncPopCondWindow)
            {
                // OpenForm does nothing when FormName is empty, so in that case only the executor
                // is set up.
                OpenForm();
                FuncClientExecute();
            }
            else
            {
                FuncClientExecute();
            }
        }

        protected override void Deactivate()
        {
            // A helper exists only if its builder ran, so null is tested before disposing.
            if (openFormForFunc != null)
                openFormForFunc.Dispose();
            if (funcParamCollector != null)
                funcParamCollector.Dispose();
            if (funcClientExecutor != null)
                funcClientExecutor.Dispose();
            Owner.Entity.Loaded -= new EventHandler(Entity_Loaded);
            Owner.Entity.Disposed -= new EventHandler(Entity_Disposed);
            Owner.Executing -= new EventHandler<FunctionContext>(Func_Executing);
            base.Deactivate();
        }
        /// <summary>
        /// 是否条件录入的表
        /// </summary>
        private bool IsConditionTable(MDTable aTable)
        {
            // With a condition form named, the condition table is the one whose name matches the
            // main table of that form's entity, ignoring case.
            if (!String.IsNullOrEmpty(FormName))
            {
                string mainTableName = FormDefine.GetByName(FormName, true).Entity.MainETable.ETable_Name;
                if (String.Compare(aTable.TableName, mainTableName, true) == 0)
                    return true;
                else
                    return false;

            }
            else
                return aTable.Define.ID == aTable.Entity.Define.Tables[(aTable.Entity.Tables.Count - 1)].ID;
        }
        void Entity_Loaded(object sender, EventArgs e)
        {
            foreach (MDTable aTable in Owner.Entity.Tables)
            {
                if (IsConditionTable(aTable))
                {
                    // The blank row is added and then accepted, so the condition table holds a
                    // record in the Unchanged state rather than a pending insert.
                    DataRow row = aTable.NewRow(true);
                    aTable.Rows.Add(row);
                    aTable.AcceptChanges();
                }
                else
                {
                    aTable.OpenEmpty();
                }
            }
            // Auto-execution on load needs both flags; with the constructor defaults (false, true)
            // it does not happen.
            if (IsAutoPopCondWindow && IsExecFuncPopCondWindow)
            {
                Owner.Execute(Owner);
            }
        }

        void Entity_Disposed(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 当功能发送前，需要创建功能执行时需要的临时表的关联的ID，并放进功能执行的上下文中。
        /// </summary>
        void Func_Executing(object sender, FunctionContext e)
        {
            // A new ID is fetched on every execution and overwrites the previous one held in the
            // field.
            tmpTableRelatedID = IDServer.GetTransitoryID();
            e.Add("tmpTableRelatedID", ParamDirection.In, tmpTableRelatedID);
        }
        /// <summary>
        /// 在二级窗口打开前，将变量窗口中设置的和条件窗口中设置的变量交换到条件窗口
        /// </summary>
        private bool BeforeOpen(object sender, FormOpenPluginContext e)
        {
            //把二级表清空
            e.SecondForm.Entity.Clear();
            //在merge前所有的变量的值已经设置到收集条件窗口中
            e.SecondForm.Entity.MergeSameTables(Owner.Entity, false, MissingSchemaAction.Ignore);

            return false; //false，交由框架继续执行打开条件收集窗口
        }
        /// <summary>
        /// 在二级窗口打开后，把二级窗口中编辑的条件变量，合并到变量窗口的客户端中
        /// 以便于传出给报表服务端
        /// </summary>
        private bool AfterOpen(object sender, FormOpenPluginContext e)
        {
            // Only non-main tables are replaced, each matched by name in the second form's entity;
            // the main table keeps its own rows.
            foreach (MDTable aTable in Owner.Entity.Tables)
            {
                if (!aTable.Define.IsMainTable)
                {
                    aTable.Clear();
                    aTable.Merge(e.SecondForm.Entity.Tables[aTable.TableName]);
                }
            }
            return true;
        }
        /// <summary>
        /// （表达式执行时）客户端把服务器端返回的报表模板数据附加到变量窗口的数据容器中
        /// </summary>
        private bool RunExpr(object sender, FunctionContext e)
        {
            // Handles two result shapes: a Table_names dictionary mapping local table names to
            // values stored as an orgNameGuid property, or a data set to merge.
            if (!e["Table_names"].IsNull)
            {
                Dictionary<string, string> tableNames = e["Table_names"].Value as Dictionary<string, string>;
                foreach (string tableName in tableNames.Keys)
                {
                    string v = tableNames[tableName];
                    MDTable table = Owner.Entity.Tables[tableName] as MDTable;
                    // Each listed table is closed, switched from a memory table to a queryable one
                    // paged 50 records at a time with orgNameGuid as an input property, and then
                    // reopened.
                    table.Close();
                    table.Props.Add("orgNameGuid", ParamDirection.In, v);
                    table.IsMemoryTable = false;
                    table.Queriable = true;
                    table.RecordsPerPage = 50;
                    table.Open();
                }
            }
            else //整理新执行针对报表的功能，将报表数据返回到客户端的过程中的数据合并
            {
                //先清除变量窗口中MTable一字段相关的数据
                (Owner.Entity.MTable as DataTable).Clear();
                // Matching tables are merged with MissingSchemaAction.Ignore, so schema absent
                // here is not added. AcceptChanges then leaves the merged rows unchanged rather
                // than pending edits.
                Owner.Entity.MergeSameTables(e.DataSet, false, MissingSchemaAction.Ignore);
                Owner.Entity.AcceptChanges();
            }
            return false;
        }
        /// <summary>
        /// 打开一个窗口用于收集数据
        /// </summary>
        private void OpenForm()
        {
            if (String.IsNullOrEmpty(FormName))
                return;
            // The opener works on the underlying owner, shows the form visibly, writes edited data
            // back and calls BeforeOpen and AfterOpen. Active is set only after all options are in
            // place.
            openFormForFunc = new OpenFormForFunc1(_Owner);
            openFormForFunc.FormName = FormName;
            openFormForFunc.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(new ExprEvent<bool, FormOpenPluginContext>(BeforeOpen), "");
            openFormForFunc.AfterOpen = new EventExpr<bool, FormOpenPluginContext>(new ExprEvent<bool, FormOpenPluginContext>(AfterOpen), "");
            openFormForFunc.OpenOptions = FormOpenerOption.Visible;
            openFormForFunc.Options = FuncExecutorOption.WriteBackData;
            openFormForFunc.Active = true;
        }
        private void FuncParamCollect()
        {
            funcParamCollector = new FuncParamCollector(_Owner);
            funcParamCollector.ParamType = FunctionParamType.CurrentRecordAsParams;
            // With no FormName the table name is empty; otherwise it is the condition form's main
            // table, whose current record becomes output parameters.
            funcParamCollector.TableName = (FormName == null || FormName == string.Empty) ? string.Empty : FormDefine.GetByName(FormName, true).Entity.MainETable.ETable_Name;
            funcParamCollector.FieldSelector = FieldSelectType.FieldName;
            funcParamCollector.FieldNames = new string[1] { string.Empty };
            funcParamCollector.ParamDirection = ParamDirection.Out;
            funcParamCollector.Options = FuncExecutorOption.WriteBackData;
            funcParamCollector.Active = true;
        }
        private void FuncClientExecute()
        {
            funcClientExecutor = new FuncClientExecutor(Owner);
            // The server result reaches RunExpr above; the executor appends data rather than
            // replacing it.
            funcClientExecutor.RunExpr = new EventExpr<bool, FunctionContext>(new ExprEvent<bool, FunctionContext>(RunExpr), "");
            funcClientExecutor.Options = FuncExecutorOption.AppendData;
            funcClientExecutor.Active = true;
        }
    }
}
