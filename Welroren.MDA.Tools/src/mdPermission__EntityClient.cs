/*
 * Attaches client-side plugins to the mdPermission entity. Each block looks up a named function or
 * table on the sender and, only when it is found, registers a plugin with a slot number and
 * replace mode. Inserting into the Select table is redirected to InsertBySeek, whose modal dialog
 * lets the user tick functions and appends one Select row per ticked function for the current
 * permission. Two path dialogs pass either the chosen path id or a map of ticked paths into the
 * calling function's context. A second PermissionImportByFunction plugin merges a permission table
 * passed in by the calling function, and updates to Permission refresh PermissionService.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
    /// <summary>
    /// 本机构自动生成的程序集
    /// </summary>

    public class mdPermission__EntityClient : PluginSocket_MDEntityClient
    {
        /// <summary>
        /// Names the host this socket is written for.
        /// </summary>
        public override string HostName
        {
            get { return "mdPermission"; }
        }

        /// <summary>
        /// Every registration below is null-guarded, so a missing function or table simply skips
        /// its plugin.
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient mDFunctionClient = null;

            mDFunctionClient = sender.Funcs["InsertBySeek", true];
            if (mDFunctionClient != null)
            {
                OpenFormForFunc1 opener = new OpenFormForFunc1(mDFunctionClient);
                opener.Owner = mDFunctionClient;
                opener.FormName = "mdFunction_SearchHelps";

                // Before the dialog shows, its entity is reset to an empty master and one fresh
                // detail row.
                opener.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>((sender1, e1) =>
                {
                    e1.SecondForm.Entity.MTable.OpenEmpty();

                    DataRow row = e1.SecondForm.Entity.DTable.NewRow(true);

                    e1.SecondForm.Entity.DTable.Rows.Add(row);
                    // Accepting changes here means the seeded detail row does not count as a
                    // pending edit in the dialog.
                    e1.SecondForm.Entity.AcceptChanges();

                    return true;
                }, "");

                // Runs after the dialog closes and copies every row whose IsSelect is true into
                // this entity's Select table; with three rows ticked out of ten, three Select rows
                // are added.
                opener.AfterOpen = new EventExpr<bool, FormOpenPluginContext>((sender1, e1) =>
                {
                    MDTable SelectTable = e1.SecondForm.Entity.MTable;
                    MDTable PermissionTable = base.Owner.GetTable("Select");

                    foreach (DataRow row in SelectTable.Rows)
                    {
                        bool IsSelect = TConvert.ToBoolean(row["IsSelect"]);

                        if (IsSelect)
                        {
                            DataRow NewRow = PermissionTable.NewRow(true);
                            NewRow["Function_id"] = TConvert.ToInt(row["Function_id"]);
                            // Every added row gets the Permission_Id of this entity's current
                            // master record, so the selected functions attach to the permission
                            // being edited.
                            NewRow["Permission_Id"] = Owner.MTable.CurrentRecord(true)["Permission_Id"].AsInt;
                            this.Owner.Tables["Select"].Rows.Add(NewRow);
                        }
                    }

                    return true;
                }, "");

                opener.OpenOptions = FormOpenerOption.ModalOpenDialog;
                opener.Options = FuncExecutorOption.Record;

                mDFunctionClient.AddPlugin(1, opener, PluginSocketReplaceCode.Replace_InsteadIntherit);
            }

            mDFunctionClient = sender.Funcs["PermissionBuildByFunction", true];
            if (mDFunctionClient != null)
            {
                OpenFormForFunc1 opener = new OpenFormForFunc1(mDFunctionClient);
                opener.Owner = mDFunctionClient;
                opener.FormName = "mdPath.TreeHelp";

                // Passes the path_id of the record current in the tree help dialog back to the
                // calling function as the Path_ID value.
                opener.AfterOpen = new EventExpr<bool, FormOpenPluginContext>((sender1, e1) =>
                {
                    RecEventContext rec = e1.SecondForm.Entity.CurrentRecord(true);
                    FunctionContext callingContext = e1.Context as FunctionContext;

                    callingContext.SetValue("Path_ID", rec["path_id"].AsInt);

                    return true;
                }, "");

                opener.OpenOptions = FormOpenerOption.ModalOpenDialog;
                opener.Options = FuncExecutorOption.Record;

                mDFunctionClient.AddPlugin(1, opener, PluginSocketReplaceCode.Replace_InsteadIntherit);
            }

            mDFunctionClient = sender.Funcs["PermissionImportByFunction", true];
            if (mDFunctionClient != null)
            {
                OpenFormForFunc1 opener = new OpenFormForFunc1(mDFunctionClient);
                opener.Owner = mDFunctionClient;
                opener.FormName = "mdPath_TreeHelps";

                opener.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>((sender1, e1) =>
                {
                    return true;
                }, "");

                opener.AfterOpen = new EventExpr<bool, FormOpenPluginContext>((sender1, e1) =>
                {
                    FunctionContext callingContext = e1.Context as FunctionContext;

                    // Maps each ticked Path_ID to its Parent_ID. Path_ID must be unique among
                    // ticked rows, since Dictionary.Add throws on a repeated key.
                    Dictionary<int, int> PathList = new Dictionary<int, int>();

                    foreach (DataRow row in e1.SecondForm.Entity.MTable.Rows)
                    {
                        if (TConvert.ToBoolean(row["IsSelect"]))
                        {
                            int PathID = TConvert.ToInt(row["Path_ID"]);
                            int ParentID = TConvert.ToInt(row["Parent_ID"]);

                            PathList.Add(PathID, ParentID);

                        }
                    }

                    // Hands the map to the calling function as an input parameter named PathList.
                    callingContext.Add("PathList", ParamDirection.In, PathList);

                    return true;
                }, "");

                opener.OpenOptions = FormOpenerOption.ModalOpenDialog;
                opener.Options = FuncExecutorOption.Record;

                mDFunctionClient.AddPlugin(1, opener, PluginSocketReplaceCode.Replace_InsteadIntherit);
            }

            // This registers a second plugin on the same function, in slot 3, as an executor
            // rather than a dialog.
            mDFunctionClient = sender.Funcs["PermissionImportByFunction", true];
            if (mDFunctionClient != null)
            {
                FuncClientExecutor opener = new FuncClientExecutor(mDFunctionClient);
                opener.Owner = mDFunctionClient;
                opener.RunExpr = new EventExpr<bool, FunctionContext>((sender1, e1) =>
                {
                    MDTable PermissionTable = base.Owner.MTable;                           //当前表
                    // Reads the PermissionTable value passed in by the calling function.
                    DataTable table = e1["PermissionTable"].Value as DataTable;            //父过程传来的权限表
                    MDTable Table_Select = base.Owner.GetTable("Select");                 //选单FUNCTION

                    // SetAdded only works on rows in the Unchanged state, so AcceptChanges must
                    // run first. Otherwise the loop below would throw on new or modified rows.
                    table.AcceptChanges();

                    foreach (DataRow row in table.Rows)
                    {
                        row.SetAdded();
                    }

                    // The incoming rows reach the merge marked as Added.
                    PermissionTable.MergeData(table);

                    foreach (DataRow row in table.Rows)
                    {
                        int FunctionID = TConvert.ToInt(row["Function_ID"]);
                        int PermissionID = TConvert.ToInt(row["Permission_ID"]);

                        // Rows with a FunctionID of 0 or less are skipped, so they never produce a
                        // Select row.
                        if (FunctionID > 0)
                        {
                            // Looks the function id up by primary key, and a row is created only
                            // when none exists. As a result, importing function 5 twice yields one
                            // Select row.
                            DataRow targetRow = Table_Select.Rows.Find(FunctionID);
                            if (targetRow == null)
                            {
                                targetRow = Table_Select.NewRow(true);
                                targetRow["Function_id"] = FunctionID;
                                targetRow["Permission_Id"] = PermissionID;

                                Table_Select.Rows.Add(targetRow);
                            }
                        }
                    }

                    return false;
                }, "PermissionTable");

                opener.Options = FuncExecutorOption.MultipleRecords;

                mDFunctionClient.AddPlugin(3, opener, PluginSocketReplaceCode.Replace_InsteadIntherit);
            }

            MDTable table1 = null;

            table1 = sender.GetTable("Permission", true);
            if (table1 != null)
            {
                // Gives the Permission table tree behaviour, using Permission_Title as the node
                // text.
                ClientTreePlugin opener = new ClientTreePlugin(table1);
                opener.Owner = table1;
                opener.IsCreateTreeNo = true;
                opener.NameField = "Permission_Title";

                table1.AddPlugin(1, opener, PluginSocketReplaceCode.Replace_InsteadIntherit);
            }

            table1 = sender.GetTable("Permission", true);
            if (table1 != null)
            {
                // After the Permission table is updated, the permission service is refreshed.
                MDTableEventPlugin opener = new MDTableEventPlugin(table1);
                opener.Owner = table1;
                opener.Event = new EventExpr<bool, object>((sender1, e1) =>
                {
                    EntityUpdateContext context = e1 as EntityUpdateContext;
                    PermissionService.Refresh();

                    return false;
                }, "");
                opener.EventType = MDTableEventType.AfterUpdate;

                table1.AddPlugin(3, opener, PluginSocketReplaceCode.Replace_InsteadIntherit);
            }

            table1 = sender.GetTable("Select", true);
            if (table1 != null)
            {
                TableInsertFuncOverridePlugIn opener = new TableInsertFuncOverridePlugIn(table1);
                opener.Owner = table1;
                // Because the condition is the constant true, every insert on Select is routed to
                // InsertBySeek and its selection dialog, set up above, instead of the plain
                // insert.
                opener.Condition = new ConstExpr<bool, MDEntityClient>(true);
                opener.FuncName = "InsertBySeek";

                table1.AddPlugin(10, opener, PluginSocketReplaceCode.Replace_InsteadIntherit);
            }


        }
        
    }
}
