/*
 * Attaches plugins to an entity client that edits mdPlugin records and their mdPluginParam detail
 * rows, and supplies the handlers those plugins call back into. OnLoadPlugins looks up named
 * functions and tables on the client and hangs argument-handling, parameter, executor,
 * form-opening and table-event plugins on them. Each handler is wrapped in an EventExpr, so the
 * framework calls it later with a FunctionContext or row arguments. Handlers share state only
 * through the inherited Owner: its Props bag (IsUserModifyDTable, Owner_ID, MDClass_Code), its
 * main table MTable and its detail tables. Where a function gets a parameter plugin, the parameter
 * name matches what its executor later reads, as with BillID for CopyByID and ToOwner_ID for
 * CopyByOwnerID.
 */
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

namespace Welroren.MDA.Tools
{
    /// <summary>
    /// Declares no fields; every handler reads and writes the inherited Owner entity, so handlers
    /// only work once the socket is bound to a client.
    /// </summary>
    public class mdPlugin_Edit__EntityClient : PluginSocket_MDEntityClient
    {
        /// <summary>
        /// Overrides the base host name with the constant "mdPlugin_Edit".
        /// </summary>
        public override string HostName
        {
            get
            {
                return "mdPlugin_Edit";
            }
        }

        /// <summary>
        /// Each block fetches a function or table by name, passing true as the second argument, and
        /// adds plugins only when the lookup returns non-null. A function missing from the client
        /// therefore just goes without its plugins, and the method raises no error for it.
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            if (sender != null)
            {
                // Adds the entity property IsUserModifyDTable with an initial value of true.
                // ArrayItemAdd_Run and mdPlugin_UpdateCurrentRow later switch this flag through
                // Owner.Props.
                AddEntityProperties_ForEntityClient plugin1 = (AddEntityProperties_ForEntityClient) new AddEntityProperties_ForEntityClient(sender)
                {
                    Owner = sender,
                    PropertyName = new string[1]{ "IsUserModifyDTable" },
                    PropertyValue = new object[1]
                    {
                        (object) true
                    }
                };
                sender.AddPlugin(21, (IPlugin<MDEntityClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // GenerateClass works on focused mdPlugin rows keyed by Container_ID, with options
            // that skip saving the record and editing the main detail table.
            MDFunctionClient mdFunctionClient1 = sender.Funcs["GenerateClass", true];
            if (mdFunctionClient1 != null)
            {
                FuncClient plugin1 = (FuncClient) new FuncClient(mdFunctionClient1)
                {
                    Owner = mdFunctionClient1,
                    Options = FuncArgsHandleOption.fioNotSaveRecord | FuncArgsHandleOption.fioNotEditMainDTable | FuncArgsHandleOption.fioNeedFocusedRows,
                    TableName = "mdPlugin",
                    KeyField = "Container_ID"
                };
                mdFunctionClient1.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // A second GenerateClass plugin fills the IsCompile parameter from GetIsCompileParam
            // before the entity operation. When the user cancels that dialog, the handler yields
            // null instead of a bool.
            MDFunctionClient mdFunctionClient2 = sender.Funcs["GenerateClass", true];
            if (mdFunctionClient2 != null)
            {
                FuncParamClient plugin1 = (FuncParamClient) new FuncParamClient(mdFunctionClient2)
                {
                    Owner = mdFunctionClient2,
                    Options = FuncExecutorOption.feoBeforeEntityOperation,
                    ParamName = "IsCompile",
                    ParamValue = (IExpr<object, FunctionContext>) new EventExpr<object, FunctionContext>(new ExprEvent<object, FunctionContext>(this.GetIsCompileParam), "")
                };
                mdFunctionClient2.AddPlugin(2, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // The QueryByContainer argument plugin uses a constant-false CheckExpr and the
            // query-function and row-filter options on mdPlugin keyed by Container_ID.
            MDFunctionClient mdFunctionClient3 = sender.Funcs["QueryByContainer", true];
            if (mdFunctionClient3 != null)
            {
                FuncClient plugin1 = (FuncClient) new FuncClient(mdFunctionClient3)
                {
                    Owner = mdFunctionClient3,
                    CheckExpr = (IExpr<bool, IRecContext>) new ConstExpr<bool, IRecContext>(false),
                    Options = FuncArgsHandleOption.fioFilterRows | FuncArgsHandleOption.fioNotNewNonKeyRecord | FuncArgsHandleOption.fioIsQueryFunc,
                    TableName = "mdPlugin",
                    KeyField = "Container_ID"
                };
                mdFunctionClient3.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // The executor runs QueryByContainer_Run before the entity operation, and that handler
            // re-filters and reopens the main table itself.
            MDFunctionClient mdFunctionClient4 = sender.Funcs["QueryByContainer", true];
            if (mdFunctionClient4 != null)
            {
                FuncClientExecutor plugin1 = (FuncClientExecutor) new FuncClientExecutor(mdFunctionClient4)
                {
                    Owner = mdFunctionClient4,
                    RunExpr = (IExpr<bool, FunctionContext>) new EventExpr<bool, FunctionContext>(new ExprEvent<bool, FunctionContext>(this.QueryByContainer_Run), ""),
                    Options = FuncExecutorOption.feoBeforeEntityOperation
                };
                mdFunctionClient4.AddPlugin(5, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // CopyByID is assembled from three plugins: a confirmation-flagged argument plugin, a
            // BillID parameter chosen through SelectSourcePluginID, and CopyByID_Run after
            // completion, which reads e.BillID.
            MDFunctionClient mdFunctionClient5 = sender.Funcs["CopyByID", true];
            if (mdFunctionClient5 != null)
            {
                FuncClient plugin1 = (FuncClient) new FuncClient(mdFunctionClient5)
                {
                    Owner = mdFunctionClient5,
                    CheckExpr = (IExpr<bool, IRecContext>) new ConstExpr<bool, IRecContext>(false),
                    Options = FuncArgsHandleOption.fioFilterRows | FuncArgsHandleOption.fioNeedConfirm | FuncArgsHandleOption.fioNeedFocusedRows | FuncArgsHandleOption.fioIsQueryFunc
                };
                mdFunctionClient5.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            MDFunctionClient mdFunctionClient6 = sender.Funcs["CopyByID", true];
            if (mdFunctionClient6 != null)
            {
                FuncParamClient plugin1 = (FuncParamClient) new FuncParamClient(mdFunctionClient6)
                {
                    Owner = mdFunctionClient6,
                    Options = FuncExecutorOption.feoBeforeEntityOperation,
                    ParamName = "BillID",
                    ParamValue = (IExpr<object, FunctionContext>) new EventExpr<object, FunctionContext>(new ExprEvent<object, FunctionContext>(this.SelectSourcePluginID), "")
                };
                mdFunctionClient6.AddPlugin(2, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            MDFunctionClient mdFunctionClient7 = sender.Funcs["CopyByID", true];
            if (mdFunctionClient7 != null)
            {
                FuncClientExecutor plugin1 = (FuncClientExecutor) new FuncClientExecutor(mdFunctionClient7)
                {
                    Owner = mdFunctionClient7,
                    RunExpr = (IExpr<bool, FunctionContext>) new EventExpr<bool, FunctionContext>(new ExprEvent<bool, FunctionContext>(this.CopyByID_Run), ""),
                    Options = FuncExecutorOption.feoAfterCompleted
                };
                mdFunctionClient7.AddPlugin(5, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // ProjectClient asks for focused rows with a multi-row result. Its executor expects
            // e.Result to hold a Dictionary<int, ScriptDefine>.
            MDFunctionClient mdFunctionClient8 = sender.Funcs["ProjectClient", true];
            if (mdFunctionClient8 != null)
            {
                FuncClient plugin1 = (FuncClient) new FuncClient(mdFunctionClient8)
                {
                    Owner = mdFunctionClient8,
                    Options = FuncArgsHandleOption.fioNotEditMainDTable | FuncArgsHandleOption.fioNeedFocusedRows | FuncArgsHandleOption.fioSelectedMultiResult,
                    TableName = "mdPlugin",
                    KeyField = "Container_ID"
                };
                mdFunctionClient8.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            MDFunctionClient mdFunctionClient9 = sender.Funcs["ProjectClient", true];
            if (mdFunctionClient9 != null)
            {
                FuncClientExecutor plugin1 = (FuncClientExecutor) new FuncClientExecutor(mdFunctionClient9)
                {
                    Owner = mdFunctionClient9,
                    RunExpr = (IExpr<bool, FunctionContext>) new EventExpr<bool, FunctionContext>(new ExprEvent<bool, FunctionContext>(this.ProjectClient_Run), ""),
                    Options = FuncExecutorOption.feoAfterCompleted
                };
                mdFunctionClient9.AddPlugin(40, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // ProjectServer follows the same shape as ProjectClient, except that its argument
            // plugin also has a constant-false CheckExpr.
            MDFunctionClient mdFunctionClient10 = sender.Funcs["ProjectServer", true];
            if (mdFunctionClient10 != null)
            {
                FuncClient plugin1 = (FuncClient) new FuncClient(mdFunctionClient10)
                {
                    Owner = mdFunctionClient10,
                    CheckExpr = (IExpr<bool, IRecContext>) new ConstExpr<bool, IRecContext>(false),
                    Options = FuncArgsHandleOption.fioNotEditMainDTable | FuncArgsHandleOption.fioNeedFocusedRows | FuncArgsHandleOption.fioSelectedMultiResult,
                    TableName = "mdPlugin",
                    KeyField = "Container_ID"
                };
                mdFunctionClient10.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            MDFunctionClient mdFunctionClient11 = sender.Funcs["ProjectServer", true];
            if (mdFunctionClient11 != null)
            {
                FuncClientExecutor plugin1 = (FuncClientExecutor) new FuncClientExecutor(mdFunctionClient11)
                {
                    Owner = mdFunctionClient11,
                    RunExpr = (IExpr<bool, FunctionContext>) new EventExpr<bool, FunctionContext>(new ExprEvent<bool, FunctionContext>(this.ProjectServer_Run), ""),
                    Options = FuncExecutorOption.feoAfterCompleted
                };
                mdFunctionClient11.AddPlugin(41, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // GeneratAll only gets an argument plugin: a constant confirmation message plus the
            // fioNeedConfirm option. No executor is attached to it here.
            MDFunctionClient mdFunctionClient12 = sender.Funcs["GeneratAll", true];
            if (mdFunctionClient12 != null)
            {
                FuncClient plugin1 = (FuncClient) new FuncClient(mdFunctionClient12)
                {
                    Owner = mdFunctionClient12,
                    MsgExpr = (IExpr<string, FunctionContext>) new ConstExpr<string, FunctionContext>("产生类，请确认是否继续"),
                    Options = FuncArgsHandleOption.fioNotEditMainDTable | FuncArgsHandleOption.fioNeedConfirm
                };
                mdFunctionClient12.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // CodeEdit receives two code-editor plugins that differ only in IsForClient: true on
            // the first, false on the second.
            MDFunctionClient mdFunctionClient13 = sender.Funcs["CodeEdit", true];
            if (mdFunctionClient13 != null)
            {
                PluginCodeEditorPlugin plugin1 = (PluginCodeEditorPlugin) new PluginCodeEditorPlugin(mdFunctionClient13)
                {
                    Owner = mdFunctionClient13,
                    IsForClient = true,
                    Options = FuncExecutorOption.feoBeforeEntityOperation
                };
                mdFunctionClient13.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            MDFunctionClient mdFunctionClient14 = sender.Funcs["CodeEdit", true];
            if (mdFunctionClient14 != null)
            {
                PluginCodeEditorPlugin plugin1 = (PluginCodeEditorPlugin) new PluginCodeEditorPlugin(mdFunctionClient14)
                {
                    Owner = mdFunctionClient14,
                    IsForClient = false,
                    Options = FuncExecutorOption.feoBeforeEntityOperation
                };
                mdFunctionClient14.AddPlugin(2, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // Class opens the form "mdClass.Edit", filtered so that its Owner_ID equals the
            // current record's Container_ID parameter.
            MDFunctionClient mdFunctionClient15 = sender.Funcs["Class", true];
            if (mdFunctionClient15 != null)
            {
                OpenFormForFunc1 plugin1 = (OpenFormForFunc1) new OpenFormForFunc1(mdFunctionClient15)
                {
                    Owner = mdFunctionClient15,
                    FormName = "mdClass.Edit",
                    Where = (IExpr<string, IRecContext>) new ConstExpr<string, IRecContext>("<Owner_ID> = @Container_ID"),
                    OpenOptions = FormOpenerOption.fooOwnerClosed,
                    Options = FuncExecutorOption.feoBeforeEntityOperation
                };
                mdFunctionClient15.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // The ArrayItemAdd executor is also reached through the insert override that ends this
            // method, since that override names the same function.
            MDFunctionClient mdFunctionClient16 = sender.Funcs["ArrayItemAdd", true];
            if (mdFunctionClient16 != null)
            {
                FuncClientExecutor plugin1 = (FuncClientExecutor) new FuncClientExecutor(mdFunctionClient16)
                {
                    Owner = mdFunctionClient16,
                    RunExpr = (IExpr<bool, FunctionContext>) new EventExpr<bool, FunctionContext>(new ExprEvent<bool, FunctionContext>(this.ArrayItemAdd_Run), ""),
                    Options = FuncExecutorOption.feoAfterCompleted
                };
                mdFunctionClient16.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // CopyByOwnerID works on focused mdPlugin rows keyed by Owner_ID. Its target owner
            // comes from SelectTargetOwnerID as ToOwner_ID, which CopyByOwnerID_Run then reads
            // back.
            MDFunctionClient mdFunctionClient17 = sender.Funcs["CopyByOwnerID", true];
            if (mdFunctionClient17 != null)
            {
                FuncClient plugin1 = (FuncClient) new FuncClient(mdFunctionClient17)
                {
                    Owner = mdFunctionClient17,
                    CheckExpr = (IExpr<bool, IRecContext>) new ConstExpr<bool, IRecContext>(false),
                    Options = FuncArgsHandleOption.fioNotNewNonKeyRecord | FuncArgsHandleOption.fioNotEditMainDTable | FuncArgsHandleOption.fioNeedFocusedRows,
                    TableName = "mdPlugin",
                    KeyField = "Owner_ID"
                };
                mdFunctionClient17.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            MDFunctionClient mdFunctionClient18 = sender.Funcs["CopyByOwnerID", true];
            if (mdFunctionClient18 != null)
            {
                FuncParamClient plugin1 = (FuncParamClient) new FuncParamClient(mdFunctionClient18)
                {
                    Owner = mdFunctionClient18,
                    Options = FuncExecutorOption.feoBeforeEntityOperation,
                    ParamName = "ToOwner_ID",
                    ParamValue = (IExpr<object, FunctionContext>) new EventExpr<object, FunctionContext>(new ExprEvent<object, FunctionContext>(this.SelectTargetOwnerID), "")
                };
                mdFunctionClient18.AddPlugin(2, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            MDFunctionClient mdFunctionClient19 = sender.Funcs["CopyByOwnerID", true];
            if (mdFunctionClient19 != null)
            {
                FuncClientExecutor plugin1 = (FuncClientExecutor) new FuncClientExecutor(mdFunctionClient19)
                {
                    Owner = mdFunctionClient19,
                    RunExpr = (IExpr<bool, FunctionContext>) new EventExpr<bool, FunctionContext>(new ExprEvent<bool, FunctionContext>(this.CopyByOwnerID_Run), "ToOwner_ID"),
                    Options = FuncExecutorOption.feoAfterCompleted
                };
                mdFunctionClient19.AddPlugin(21, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // PartialCodeManage opens the form "mdPartialCode.Box". PartialCodeManage_BeforeOpen
            // first filters and opens the new form's entity.
            MDFunctionClient mdFunctionClient20 = sender.Funcs["PartialCodeManage", true];
            if (mdFunctionClient20 != null)
            {
                OpenFormForFunc1 plugin1 = (OpenFormForFunc1) new OpenFormForFunc1(mdFunctionClient20)
                {
                    Owner = mdFunctionClient20,
                    FormName = "mdPartialCode.Box",
                    BeforeOpen = (IExpr<bool, FormOpenPluginContext>) new EventExpr<bool, FormOpenPluginContext>(new ExprEvent<bool, FormOpenPluginContext>(this.PartialCodeManage_BeforeOpen), ""),
                    OpenOptions = FormOpenerOption.fooNoLocked,
                    Options = FuncExecutorOption.feoBeforeEntityOperation
                };
                mdFunctionClient20.AddPlugin(1, (IPlugin<MDFunctionClient>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // Row updates on mdPlugin go to mdPlugin_UpdateCurrentRow, which stamps owner fields
            // and clears IsUserModifyDTable.
            MDTable mdTable1 = sender.GetTable("mdPlugin", true);
            if (mdTable1 != null)
            {
                MDTableEventPlugin plugin1 = (MDTableEventPlugin) new MDTableEventPlugin(mdTable1)
                {
                    Owner = mdTable1,
                    Event = (IExpr<bool, object>) new EventExpr<bool, object>(new ExprEvent<bool, object>(this.mdPlugin_UpdateCurrentRow), ""),
                    EventType = MDTableEventType.tetUpdateCurrentRow
                };
                mdTable1.AddPlugin(2, (IPlugin<MDTable>) plugin1, PluginSocketReplaceCode.Stop);
            }
            // This early return skips only the last registration, because the mdPluginParam
            // override is the final step.
            MDTable mdTable2 = sender.GetTable("mdPluginParam", true);
            if (mdTable2 == null)
                return;
            // With a constant-true Condition, inserts on mdPluginParam are always bound to the
            // ArrayItemAdd function.
            TableInsertFuncOverridePlugIn plugin2 = (TableInsertFuncOverridePlugIn) new TableInsertFuncOverridePlugIn(mdTable2)
            {
                Owner = mdTable2,
                Condition = (IExpr<bool, MDEntityClient>) new ConstExpr<bool, MDEntityClient>(true),
                FuncName = "ArrayItemAdd"
            };
            mdTable2.AddPlugin(3, (IPlugin<MDTable>) plugin2, PluginSocketReplaceCode.Stop);
        }

        /// <summary>
        /// Shows a confirmation box with a check box that starts ticked. If the box returns false,
        /// the handler returns null. Otherwise it returns the boxed check-box state, so a user who
        /// unticks it and confirms yields false.
        /// </summary>
        private object GetIsCompileParam(object sender, FunctionContext e)
        {
            bool result = true;
            if (!Forms.CommonBox.GetCheckBox("根据当前记录产生类，请确认是否继续？", "同时编译", ref result))
                return (object) null;
            return (object) result;
        }

        /// <summary>
        /// Writes pending edits first, because the main table is closed and reopened further down.
        /// The container id comes from the current record if there is one, otherwise from the
        /// Owner_ID property looked up in mdObject, otherwise 0. For example, Container_ID 7 with
        /// BillID 12 naming an entity gives Container_ID = 7 and Container_ID in the Table_ID list
        /// of entity 12.
        /// </summary>
        private bool QueryByContainer_Run(object sender, FunctionContext e)
        {
            this.Owner.SaveUpdates();
            IRecContext recContext = this.Owner.CurrentRecord(false);
            int num1;
            if (recContext != null)
            {
                num1 = recContext["Container_ID"].AsInt;
            }
            else
            {
                if (this.Owner.Props.HasField("Owner_ID"))
                {
                    // Owner_ID is used as the row id in mdObject, and the container is read from
                    // that row's Container_ID column.
                    int dataRow = TConvert.ToInt(this.Owner.Props["Owner_ID"]);
                    num1 = TConvert.ToInt(DataService.GetFieldValue("mdObject", dataRow, "Container_ID"));
                }
                else
                    num1 = 0;
            }
            TWhereInfo whereInfo = new TWhereInfo();
            whereInfo.AddField("Container_ID", TWhereOperator.woEqual, (object) num1);
            // The extra restriction is added only when BillID resolves to an entity definition.
            // Otherwise only the Container_ID filter applies.
            if (EntityDefine.GetByID(e.BillID, false) != null)
                whereInfo.AddSql(TWhereItemOperator.wioAnd, string.Format("<Container_ID> in (select Table_ID from mdETable where Entity_ID = {0})", (object) e.BillID));
            // The query info must be set before Close and Open, so that the reload uses the new
            // filter.
            this.Owner.MTable.QryInfo = whereInfo;
            this.Owner.MTable.Close();
            this.Owner.Open();
            return false;
        }

        /// <summary>
        /// Saves pending edits, then lets the user pick an mdPlugin row and returns its Plugin_ID.
        /// A result of 0 means nothing was picked and becomes null.
        /// </summary>
        private object SelectSourcePluginID(object sender, FunctionContext e)
        {
            this.Owner.SaveUpdates();
            int num = Forms.CommonBox.SelectID("mdPlugin", (TWhereInfo) null, "Plugin_ID");
            if (num == 0)
                return (object) null;
            return (object) num;
        }

        /// <summary>
        /// Copies the plugin whose Plugin_ID equals e.BillID into a new main row, and copies its
        /// mdPluginParam rows into the detail table. If the lookup does not return exactly one row,
        /// it returns true at once and copies nothing.
        /// </summary>
        private bool CopyByID_Run(object sender, FunctionContext e)
        {
            TWhereInfo whereInfo = new TWhereInfo();
            whereInfo.AddField("Plugin_ID", TWhereOperator.woEqual, (object) e.BillID);
            DataTable table1 = DataService.GetTable("mdPlugin", whereInfo);
            if (table1.Rows.Count != 1)
                return true;
            // The same Plugin_ID filter is reused to load the source plugin's parameter rows.
            DataTable table2 = DataService.GetTable("mdPluginParam", whereInfo);
            // Tables[1] is treated as the parameter detail table. The as-cast gives null if that
            // table is not an MDTable.
            MDTable mdTable = (MDTable) (this.Owner.Tables[1] as MDTable);
            try
            {
                // BlockOnError is turned off on both tables during the copy. The finally block
                // sets it back to true even if a copy step throws, whatever the value was before.
                this.Owner.MTable.BlockOnError = false;
                mdTable.BlockOnError = false;
                // Each new row is created through the binding source's AddNew and then added
                // explicitly to the table's Rows.
                DataRowView dataRowView = this.Owner.MTable.DefaultSource.AddNew() as DataRowView;
                List<DataColumn> columns = new List<DataColumn>();
                columns.Add(this.Owner.MTable.Columns["Plugin_ID"]);
                columns.Add(this.Owner.MTable.Columns["Owner_ID"]);
                columns.Add(this.Owner.MTable.Columns["Owner_No"]);
                // Copies same-named fields from the source row, with Plugin_ID, Owner_ID and
                // Owner_No as the column list and three flags interpreted by TTableHelper.
                TTableHelper.AssignSameFields(dataRowView.Row, (DataRow) table1.Rows[0], columns, false, false, true);
                this.Owner.MTable.Rows.Add(dataRowView.Row);
                List<DataColumn> dataColumnList = new List<DataColumn>();
                dataColumnList.Add(mdTable.Columns["PluginParam_id"]);
                dataColumnList.Add(mdTable.Columns["Plugin_ID"]);
                // Adds one new detail row per source parameter row, using PluginParam_id and
                // Plugin_ID as the column list.
                foreach (DataRow dataRow in (InternalDataCollectionBase) table2.Rows)
                {
                    DataRowView dataRow1 = mdTable.DefaultSource.AddNew() as DataRowView;
                    TTableHelper.AssignSameFields(dataRow1.Row, dataRow, dataColumnList, false, false, true);
                    this.Owner.Tables[1].Rows.Add(dataRow1.Row);
                }
            }
            finally
            {
                this.Owner.MTable.BlockOnError = true;
                mdTable.BlockOnError = true;
            }
            return false;
        }

        /// <summary>
        /// Gathers the non-null ScriptDefine values from e.Result, lets CompileService.BatchProject
        /// turn them into file names, and starts each file. If e.Result is not a Dictionary&lt;int,
        /// ScriptDefine&gt;, the cast throws InvalidCastException. For example, a result with
        /// entries {1: A, 2: null} passes only A on.
        /// </summary>
        private bool ProjectClient_Run(object sender, FunctionContext e)
        {
            List<ScriptDefine> scriptDefineList = new List<ScriptDefine>();
            foreach (KeyValuePair<int, ScriptDefine> keyValuePair in (Dictionary<int, ScriptDefine>) e.Result)
            {
                if (keyValuePair.Value != null)
                    scriptDefineList.Add(keyValuePair.Value);
            }
            List<string> project = CompileService.BatchProject(scriptDefineList);
            foreach (string fileName in project)
            {
                // The using block disposes the Process object straight away. It does not wait for
                // the started program, which keeps running.
                using (Process process = Process.Start(fileName))
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Runs exactly the same steps as ProjectClient_Run. The two functions differ only in how
        /// their plugins are registered in OnLoadPlugins.
        /// </summary>
        private bool ProjectServer_Run(object sender, FunctionContext e)
        {
            List<ScriptDefine> scriptDefineList = new List<ScriptDefine>();
            foreach (KeyValuePair<int, ScriptDefine> keyValuePair in (Dictionary<int, ScriptDefine>) e.Result)
            {
                if (keyValuePair.Value != null)
                    scriptDefineList.Add(keyValuePair.Value);
            }
            List<string> project = CompileService.BatchProject(scriptDefineList);
            foreach (string fileName in project)
            {
                using (Process process = Process.Start(fileName))
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a new element under an array parameter. The current detail record must have IsArray
        /// set and treelevel 0, or an MDAException is thrown. The new row copies the array row's
        /// fields and then gets its own ArrayIndex, id, parent and TreeLevel.
        /// </summary>
        private bool ArrayItemAdd_Run(object sender, FunctionContext e)
        {
            int num1 = 0;
            RecEventContext recEventContext = this.Owner.DTable.CurrentRecord(true);
            if (!((BaseRecContext) recEventContext)["IsArray"].AsBool || ((BaseRecContext) recEventContext)["treelevel"].AsInt != 0)
                throw new MDAException("Only Array can add new row");
            // IsUserModifyDTable is false only while the row is built and added. The finally block
            // restores it to true even if the insert throws.
            this.Owner.Props.SetValue("IsUserModifyDTable", (object) false);
            try
            {
                DataRow newRow = recEventContext.Row.Table.NewRow();
                TTableHelper.AssignSameFields(newRow, recEventContext.Row, false);
                // Scans every row in the mdPluginParam view, not only this array's children, for
                // the largest ArrayIndex. Indices 0, 2 and 5 give a new index of 6. An empty view,
                // or one where no index is above 0, gives 1.
                foreach (DataRowView dataRowView in ((recEventContext.Row.Table as MDTable).Entity.GetSource("mdPluginParam") as TBindSource).DataView)
                {
                    if (num1 < TConvert.ToInt(dataRowView["ArrayIndex"]))
                        num1 = TConvert.ToInt(dataRowView["ArrayIndex"]);
                }
                int num2 = num1;
                newRow["ArrayIndex"] = (object) (num2 + 1);
                // The new key comes from IDServer for the entity's DB_ID. This is needed because
                // the copied fields include the source row's PluginParam_id.
                newRow["PluginParam_id"] = (object) IDServer.GetNextID(this.Owner.Define.DB_ID);
                // The new element points to the array row through its pluginparam_ID and sits one
                // level below it.
                newRow["parent_ID"] = (object) ((BaseRecContext) recEventContext)["pluginparam_ID"].AsInt;
                newRow["TreeLevel"] = (object) 1;
                recEventContext.Row.Table.Rows.Add(newRow);
            }
            finally
            {
                this.Owner.Props.SetValue("IsUserModifyDTable", (object) true);
            }
            return false;
        }

        /// <summary>
        /// Restricts the picker to mdObject rows whose MDClass_Code matches that of the object with
        /// MDObj_ID equal to e.BillID, with the id written directly into the SQL text. The picker
        /// returns MDObj_ID, and 0 becomes null.
        /// </summary>
        private object SelectTargetOwnerID(object sender, FunctionContext e)
        {
            TWhereInfo whereInfo = new TWhereInfo();
            whereInfo.AddSql("<MDClass_Code> in (select MDClass_Code from mdObject yy where yy.MDObj_ID = " + (object) e.BillID + ")");
            int num = Forms.CommonBox.SelectID("mdObject", whereInfo, "MDObj_ID");
            if (num == 0)
                return (object) null;
            return (object) num;
        }

        /// <summary>
        /// Reads the ToOwner_ID parameter filled by SelectTargetOwnerID. It then re-queries the
        /// main table for that owner, so the view switches to the target owner's plugins.
        /// </summary>
        private bool CopyByOwnerID_Run(object sender, FunctionContext e)
        {
            TWhereInfo whereInfo = new TWhereInfo();
            whereInfo.AddField("Owner_ID", TWhereOperator.woEqual, (object) ((RecField) ((ParamContext) e)["ToOwner_ID"]).AsInt);
            this.Owner.MTable.QryInfo = whereInfo;
            this.Owner.MTable.ReQuery();
            return false;
        }

        /// <summary>
        /// Reads owner_id and MDClass_Code, both as int, from the current main record, calling
        /// CurrentRecord(true) once for each. It filters the second form's main table by owner_id,
        /// passes both values as input properties, opens that entity and returns true.
        /// </summary>
        private bool PartialCodeManage_BeforeOpen(object sender, FormOpenPluginContext e)
        {
            TWhereInfo whereInfo = new TWhereInfo();
            int int32 = ((BaseRecContext) this.Owner.MTable.CurrentRecord(true))["owner_id"].AsInt;
            int num = ((BaseRecContext) this.Owner.MTable.CurrentRecord(true))["MDClass_Code"].AsInt;
            whereInfo.AddField("owner_id", TWhereOperator.woEqual, (object) int32);
            e.SecondForm.Entity.MTable.QryInfo = whereInfo;
            e.SecondForm.Entity.Props.Add("Owner_ID", ParamDirection.Input, (object) int32);
            e.SecondForm.Entity.Props.Add("MDClass_Code", ParamDirection.Input, (object) num);
            e.SecondForm.Entity.Open();
            return true;
        }

        /// <summary>
        /// The row arguments arrive as object and are cast with as TRowArgs. IsUserModifyDTable is
        /// cleared when defined, and nothing in this handler sets it back. The Owner_ID property
        /// check gates both field assignments, including MDClass_Code.
        /// </summary>
        private bool mdPlugin_UpdateCurrentRow(object sender, object e)
        {
            TRowArgs tRowArgs = e as TRowArgs;
            if (this.Owner.Props.HasField("IsUserModifyDTable"))
                this.Owner.Props.SetValue("IsUserModifyDTable", (object) false);
            if (this.Owner.Props.HasField("Owner_ID"))
            {
                tRowArgs.Row["MDClass_Code"] = this.Owner.Props["MDClass_Code"].Value;
                tRowArgs.Row["Owner_ID"] = this.Owner.Props["Owner_ID"].Value;
            }
            return false;
        }
    }
}
