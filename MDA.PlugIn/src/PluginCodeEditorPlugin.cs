/*
 * Lets a user edit the generated C# source behind a plugin, partial-code or class record as a
 * file, and writes the edits back into the record. Activate sets up a FileOpen_ForFunc opener with
 * three callbacks. OnGettingFileName generates the script and returns its project name, and
 * OnGettingWatchFileName returns the source file name it stored. OnSaveFile cuts the saved text
 * back into the record's fields. The record kind comes from the master table's SourceName. For
 * plugin and partial-code tables, saving the entity also compiles each changed row's generated
 * script.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// PluginCodeEditorPlugin 功能模块客户端插件
    /// </summary>
    public class PluginCodeEditorPlugin : BaseFuncClientExecutor
    {
        #region 私有属性
        
        /// <summary>
        /// 编辑器
        /// </summary>
        FileOpen_ForFunc Opener;
        /// <summary>
        /// 插件类
        /// </summary>
        private bool IsPlugin = false;
        /// <summary>
        /// 局部方法
        /// </summary>
        private bool IsPartialCode = false;
        /// <summary>
        /// 自定义类
        /// </summary>
        private bool IsClass = false;
        /// <summary>
        /// 当前脚本
        /// </summary>
        [NonSerialized]
        private ScriptDefine _SaveScript;
        /// <summary>
        /// 源码文件名
        /// </summary>
        [NonSerialized]
        private string SourceFileName;
        
        #endregion 私有属性

        #region 公共属性

        /// <summary>
        /// Chooses the app's client or server assembly for plugin records and for the fallback
        /// case; partial-code records read their own IsForClient column instead.
        /// </summary>
        private bool _isForClient;
        /// <summary>
        /// 是否客户端
        /// </summary>
        public bool IsForClient
        {
            get { return _isForClient; }
            set { _isForClient = value; }
        }
        #endregion 公共属性

        public PluginCodeEditorPlugin(MDFunctionClient sender) : base(sender) { }

        protected override void Activate()
        {
            //以附件方式打开
            Opener = new FileOpen_ForFunc(Owner);
            Opener.Options = this.Options;
            Opener.OpenFileName = new EventExpr<string, IRecContext>(new ExprEvent<string, IRecContext>(OnGettingFileName));//此事件必须实现
            // OnGettingWatchFileName only returns the SourceFileName that OnGettingFileName
            // stored, so it matches the open file only after the open callback has run for the
            // same record.
            Opener.WatchFileName = new EventExpr<string, IRecContext>(new ExprEvent<string, IRecContext>(OnGettingWatchFileName));//此监控可不实现
            Opener.Active = true;
            //如果上一功能模块是编辑状态可能会出现问题，文件打不开
            Opener.FileHandler = new EventExpr<bool, object>(new ExprEvent<bool, object>(OnSaveFile));//此事件是加载后可继续处理部分
            
            // SourceName equals at most one of these names, so at most one flag is set. A table
            // matching none falls to the last branches below, which treat the current record's
            // primary key as a class or container ID.
            IsPlugin = Owner.Entity.MTable.TDefine.SourceName == "mdPlugin";
            IsPartialCode = Owner.Entity.MTable.TDefine.SourceName == "mdPartialCode";
            IsClass = Owner.Entity.MTable.TDefine.SourceName == "mdClass";
            //插件保存时自动服务端编译
            if (IsPlugin || IsPartialCode)
                Owner.Entity.MTable.ApplyUpdating += new EventHandler<EntityUpdateContext>(MTable_PreApplyUpdating);
            
            base.Activate();
        }

        protected override void Deactivate()
        {
            if (Opener != null) Opener.Dispose();
            //插件保存时自动服务端编译
            Owner.Entity.MTable.ApplyUpdating -= new EventHandler<EntityUpdateContext>(MTable_PreApplyUpdating);

            base.Deactivate();
        }

        /// <summary>
        /// 保存前，预处理动态编译
        /// </summary>
        private void MTable_PreApplyUpdating(object sender, EntityUpdateContext e)
        {
            // Deleted rows are skipped because a deleted DataRow's current values cannot be read.
            // The delta table is found by the master table's name, so only master rows are
            // compiled.
            if (IsPlugin)
            {
                //先编译服务端
                foreach (DataRow row in e.Delta.Tables[Owner.Entity.MTable.TableName].Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                    {
                        // For plugin rows the client or server choice comes from the IsForClient
                        // property, so every row in one save uses the same assembly side.
                        bool isForClient = IsForClient;
                        DataRowContext context = new DataRowContext(Owner.Entity.MTable.TDefine, row);
                        AssemblyDefine ass_define = AppDefine.GetByID(context["App_ID"].AsInt, true).GetAssenbly(isForClient);
                        ScriptDefine script = PluginService.Generate(context, ass_define, null);
                        // A null script means nothing was generated, and the row is saved without
                        // compiling.
                        if (script != null)
                            CompileService.Compile(script, true);
                    }
                }
            }
            else if (IsPartialCode)
            {
                //先编译服务端
                foreach (DataRow row in e.Delta.Tables[Owner.Entity.MTable.TableName].Rows)
                {
                    if (row.RowState != DataRowState.Deleted)
                    {
                        DataRowContext context = new DataRowContext(Owner.Entity.MTable.TDefine, row);
                        // Each partial-code row picks its own assembly side from its IsForClient
                        // column, so one save can compile into both sides.
                        Boolean isForClient = context["IsForClient"].AsBool;
                        AssemblyDefine ass_define = AppDefine.GetByID(context["App_ID"].AsInt, true).GetAssenbly(isForClient);
                        ScriptDefine script = PluginService.GeneratePartialCode(context, ass_define, null);
                        if (script != null)
                            CompileService.Compile(script, true);
                    }
                }
            }
        }

        #region 私有

        protected override void DoExecute(object sender, FunctionContext e)
        {
        }

        /// <summary>
        /// 加载编辑器要打开的文件名
        /// </summary>
        private string OnGettingFileName(object sender, IRecContext e)
        {
            // Cleared first so that, if no script is produced, the watch callback returns null
            // rather than the previous record's file name.
            SourceFileName = null;
            if (IsPlugin)
            {
                Boolean isForClient = IsForClient;
                AssemblyDefine ass_define = AppDefine.GetByID(e["App_ID"].AsInt, true).GetAssenbly(isForClient);
                // Here generation gets the cached connection, whereas the save-time generation in
                // MTable_PreApplyUpdating passes null.
                _SaveScript = PluginService.Generate(e, ass_define, SocketDefineHelper.GetCacheConnect());
            }
            else if (IsPartialCode)
            {
                Boolean isForClient = e["IsForClient"].AsBool;
                AssemblyDefine ass_define = AppDefine.GetByID(e["App_ID"].AsInt, true).GetAssenbly(isForClient);
                _SaveScript = PluginService.GeneratePartialCode(e, ass_define, SocketDefineHelper.GetCacheConnect());
            }
            else if (IsClass)
            {
                AssemblyDefine ass_define = AssemblyDefine.GetByID(e["Assembly_ID"].AsInt, true);
                // A class record only gets a script when its assembly is dynamic; otherwise the
                // method returns null below.
                if (ass_define.IsDynamic)
                    _SaveScript = new ScriptDefine(e);
                else
                    _SaveScript = null;
            }
            else
            {
                // Fallback: the current master record's first primary key column holds the class
                // ID, and the app's assembly side comes from IsForClient.
                DataRow row = Owner.Entity.MTable.CurrentRecord(true).Row;
                AppDefine app_define = AppDefine.GetByID(TConvert.ToInt(row["App_ID"]), true);
                AssemblyDefine ass_define = app_define.GetAssenbly(IsForClient);
                PluginCompiler compiler = new PluginCompiler(ass_define, SocketDefineHelper.GetCacheConnect());
                Int32 cls_id = TConvert.ToInt(row[row.Table.PrimaryKey[0]]);
                _SaveScript = compiler.Generate(cls_id);
            }
            if (_SaveScript == null)
                return null;
            string projectName;
            string codeName;
            // GetProject splits the script into a project name, returned to the opener, and a code
            // name; a code name Foo gives a SourceFileName of Foo.cs.
            CompileService.GetProject(_SaveScript, out projectName, out codeName, IsClass);
            SourceFileName = codeName + ".cs";
            return projectName;
        }
        /// <summary>
        /// 加载编辑器要监控的文件名
        /// </summary>
        private string OnGettingWatchFileName(object sender, IRecContext e)
        {
            return SourceFileName;
        }

        /// <summary>
        /// 保存修改后的方法
        /// </summary>
        /// <param name="sender">当前编辑器的附件功能模块</param>
        /// <param name="e"></param>
        private Boolean OnSaveFile(object sender, object e)
        {
            // The callback argument must be a SaveContextArgs whose owner targets a DataRow; any
            // other type throws InvalidCastException.
            FileOpenHandler opener = ((SaveContextArgs)e).Owner;
            DataRow row = (DataRow)opener.Target;
            // Nothing is written back into a deleted or detached row.
            if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                return false;
            String script = opener.GetText();
            if (IsPlugin)
            {
                // Each child mdPluginParam row takes the slice of the script marked with its
                // PluginParam_id. Delegate expressions are untranslated first, and an empty slice
                // leaves that parameter unchanged.
                DataRow[] rows = row.GetChildRows(TTableHelper.GetRelation(row.Table, row.Table.DataSet.Tables["mdPluginParam"]));
                for (Int32 k = 0; k < rows.Length; k++)
                {
                    DataRow paramRow = rows[k];
                    PluginParamEditorContext pluginParam = new PluginParamEditorContext(paramRow);
                    String s = PluginCompiler.GetScript(script, pluginParam.PluginParam_id);
                    if (pluginParam.Param.Expr_Code == ExprCode.Delegate)
                    {
                        MDUnTranslator ut = new MDUnTranslator(s);
                        s = ut.UnTranslatorStr;
                    }
                    if (!TStringHelper.IsEmpty(s))
                        pluginParam.SaveParam(s, s);
                }
            }
            else if (IsPartialCode)
            {
                // Only the slice for this record's PartialCode_ID is kept; an empty result leaves
                // CodeText as it was.
                String code = PluginService.GetPartialCode(script, TConvert.ToInt(row["PartialCode_ID"]));
                if (!string.IsNullOrEmpty(code))
                    row["CodeText"] = code;
            }
            else if (IsClass)
            {
                // This uses the Class_ID of the script that OnGettingFileName built, so it relies
                // on that callback having run for this same record.
                String s = PluginCompiler.GetScript(script, _SaveScript.Class_ID);
                if (_SaveScript.CodeType_Code == TCodeType.Delegate)
                {
                    MDUnTranslator ut = new MDUnTranslator(s);
                    s = ut.UnTranslatorStr;
                }
                if (!TStringHelper.IsEmpty(s))
                    row["ScriptText"] = MDTranslator.PadScript(s);
            }
            else
            {
                DataRow table_row = row;
                Int32 value = TConvert.ToInt(table_row[table_row.Table.PrimaryKey[0]]);
                // Fallback: loads every mdPlugin_Edit record whose Container_ID equals this
                // record's key and updates their parameters the same way as the plugin branch.
                // Only this branch applies its own update; the other branches just change the row.
                MDEntityClient entity = MDEntityClient.Build("mdPlugin_Edit", true);
                entity.Open(new TWhereInfo("Container_ID", TWhereOperator.Equal, value));
                foreach (DataRow rowD in entity.MTable.Rows)
                {
                    DataRow[] rows = rowD.GetChildRows(TTableHelper.GetRelation(rowD.Table, rowD.Table.DataSet.Tables["mdPluginParam"]));
                    for (Int32 k = 0; k < rows.Length; k++)
                    {
                        DataRow paramRow = rows[k];
                        PluginParamEditorContext pluginParam = new PluginParamEditorContext(paramRow);
                        String s = PluginCompiler.GetScript(script, pluginParam.PluginParam_id);
                        if (pluginParam.Param.Expr_Code == ExprCode.Delegate)
                        {
                            MDUnTranslator ut = new MDUnTranslator(s);
                            s = ut.UnTranslatorStr;
                        }
                        if (!TStringHelper.IsEmpty(s))
                            pluginParam.SaveParam(s, s);
                    }
                }
                entity.ApplyUpdate(true);
            }
            // Every path that gets past the row-state check ends here and returns false to the
            // opener.
            return false;
        }
        #endregion 私有
    }
}
