/*
 * Wires the mdTable_Edit entity's functions to form openers and its tables to cache-refresh and
 * insert-override plugins. Two openers carry BeforeOpen handlers. These seed the box form's main
 * table from the opener's current record, store the opener in __BoxOpener and subscribe __BoxSaved
 * to the box table's ApplyUpdated event. After a save, __BoxSaved requeries the opener's main
 * table. Both handlers share the one __BoxOpener field, so it holds the form that last opened a
 * box with a current record.
 */
using System;
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
    /// <summary>
    /// 表插件__实体客户端
    /// </summary>
    public class mdTable_Edit__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    {
        /// <summary>
        /// 获取宿主名字
        /// </summary>
        public override System.String HostName
        {
            get
            {
                return "mdTable_Edit";
            }
        }
        
        /// <summary>
        /// 加载所有插件实例
        /// </summary>
        /// <param name="sender">宿主实体</param>
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
        {
            Welroren.MDA.Base.MDFunctionClient func = null;
            
            // Opens mdTableInterface_Add modelessly; __DD312533 runs before the form opens to
            // prefill it.
            func = sender.Funcs["TableInterface_Add", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
                __plugin.Owner = func;
                __plugin.FormName = "mdTableInterface_Add";
                __plugin.BeforeOpen = new Welroren.MDA.Base.EventExpr<System.Boolean, Welroren.MDA.Base.FormOpenPluginContext>(__DD312533, "");
                __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.IsNotModal;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                func.AddPlugin(2, __plugin);
            }

            func = sender.Funcs["TableInterface_Query", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
                __plugin.Owner = func;
                __plugin.FormName = "mdTable.Edit";
                // Selects tables that an mdTableInterface row links from the current table through
                // FromTable_ID, plus tables whose Ancestor_ID is the current table.
                __plugin.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Table_ID> in (select x1.Table_ID from mdTableInterface x1 where x1.FromTable_ID = @Table_ID)\r\nor Ancestor_ID = @Table_ID");
                __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.OpenChildForm;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                func.AddPlugin(1, __plugin);
            }

            func = sender.Funcs["Field_AddLookup", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
                __plugin.Owner = func;
                __plugin.FormName = "mdField.LookupSet";
                // As with TableInterface_Add, a BeforeOpen handler (__DD158251) prefills the
                // lookup box.
                __plugin.BeforeOpen = new Welroren.MDA.Base.EventExpr<System.Boolean, Welroren.MDA.Base.FormOpenPluginContext>(__DD158251, "");
                __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.IsNotModal;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                __plugin.NewForm = false;
                func.AddPlugin(4, __plugin);
            }

            func = sender.Funcs["Field_Controls", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
                __plugin.Owner = func;
                __plugin.FormName = "mdControl.List";
                __plugin.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Field_ID> = @Field_ID");
                __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.OpenChildForm;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                func.AddPlugin(1, __plugin);
            }

            func = sender.Funcs["FieldRef_Box", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
                __plugin.Owner = func;
                __plugin.FormName = "mdFieldRef_Box";
                __plugin.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<refTable_ID> = @Table_ID");
                __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.IsNotModal;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                func.AddPlugin(1, __plugin);
            }

            func = sender.Funcs["Field_Edit", true];
            if (func != null)
            {
                Welroren.MDA.PlugIn.OpenFormForFunc1 __plugin = new Welroren.MDA.PlugIn.OpenFormForFunc1(func);
                __plugin.Owner = func;
                __plugin.FormName = "mdTable.Edit_Field";
                __plugin.OpenOptions = Welroren.MDA.PlugIn.FormOpenerOption.ReplaceCurrentForm;
                __plugin.Options = Welroren.MDA.PlugIn.FuncExecutorOption.OnlyWhenFormOpen;
                // This is the only opener here that sets SameEntity, and it replaces the current
                // form with mdTable.Edit_Field.
                __plugin.SameEntity = true;
                func.AddPlugin(1, __plugin);
            }
            
            MDTable table = null;
            // Unlike the function plugins above, this one attaches to the entity's "Table" table
            // and lists six metadata tables to refresh.
            table = sender.GetTable("Table", true);
            if (table != null)
            {
                Welroren.MDA.PlugIn.TableCacheRefresh_Table __plugin = new Welroren.MDA.PlugIn.TableCacheRefresh_Table(table);
                __plugin.Owner = table;
                __plugin.TableNames = new string[]{"mdEntity","mdForm","mdControl","mdCommand","mdETable","mdFunction"};
                table.AddPlugin(1, __plugin);
            }

            table = sender.GetTable("mdTableInterface_Edit", true);
            if (table != null)
            {
                Welroren.MDA.PlugIn.TableInsertFuncOverridePlugIn __plugin = new Welroren.MDA.PlugIn.TableInsertFuncOverridePlugIn(table);
                __plugin.Owner = table;
                // The condition is the constant true, and FuncName names the function that the
                // first block gave an mdTableInterface_Add opener.
                __plugin.Condition = new Welroren.MDA.Base.ConstExpr<bool, Welroren.MDA.Base.MDEntityClient>(true);
                __plugin.FuncName = "TableInterface_Add";
                table.AddPlugin(1, __plugin);
            }
        }

        /// <summary>
        /// BeforeOpen handler for mdTableInterface_Add: FirstForm is the form the box opens from,
        /// SecondForm is the box. With no current record, the box is left alone and no save hook is
        /// set. The handler returns true either way.
        /// </summary>
        private System.Boolean __DD312533(System.Object sender, Welroren.MDA.Base.FormOpenPluginContext e)
        {
            Welroren.MDA.Base.RecEventContext rec1 = e.FirstForm.Entity.MTable.CurrentRecord(false);
            if ((rec1 != null))
                {
                    // OpenEmpty runs between NewRow and Rows.Add, so the seeded row is added after
                    // the table is opened empty. For example, a current Table_ID of 42 gives a new
                    // box row with Table_ID 42.
                    DataRow rec2 = e.SecondForm.Entity.MTable.NewRow(true);
                    rec2["Table_ID"] = rec1["Table_ID"].AsInt;
                    e.SecondForm.Entity.MTable.OpenEmpty();
                    e.SecondForm.Entity.MTable.Rows.Add(rec2);
                    __BoxOpener = e.FirstForm;
                    // Removing the handler before adding it keeps a single subscription when the
                    // same box is prepared again, so one save triggers one requery.
                    e.SecondForm.Entity.MTable.ApplyUpdated -= __BoxSaved;
                    e.SecondForm.Entity.MTable.ApplyUpdated += __BoxSaved;
                }
            return true;
        }

        /// <summary>
        /// Set by both BeforeOpen handlers and read by __BoxSaved, which is only subscribed after
        /// this field is assigned.
        /// </summary>
        private Welroren.MDA.Base.IBaseMDForm __BoxOpener;

        // the box stays open after its OK: the table's form shows what it saved (the interface in its list, the field's lookup),
        // so a lookup box opened again on the field starts from the saved values
        private void __BoxSaved(System.Object sender, Welroren.MDA.Base.EntityUpdateContext e)
        {
            // The requery runs only when the opener has no pending changes and its main table is
            // active, so unsaved edits are not reloaded over.
            if (!__BoxOpener.Entity.IsModify() && __BoxOpener.Entity.MTable.Active)
                __BoxOpener.Entity.MTable.ReQuery();
        }

        /// <summary>
        /// Reads the opener's "Field" table rather than its main table, copies same-named fields
        /// into a new box row and adds the row without calling OpenEmpty.
        /// </summary>
        private System.Boolean __DD158251(System.Object sender, Welroren.MDA.Base.FormOpenPluginContext e)
        {
            Welroren.MDA.Base.RecEventContext rec1 = e.FirstForm.Entity.GetTable("Field").CurrentRecord(false);
            if ((rec1 != null))
                {
                    DataRow rec2 = e.SecondForm.Entity.MTable.NewRow(true);
                    Welroren.MDA.Base.TTableHelper.AssignSameFields(rec2, rec1.Row, false);
                    e.SecondForm.Entity.MTable.Rows.Add(rec2);
                    // LoadDTable runs on the box's own entity after the row is added, so it sees
                    // the copied values.
                    e.SecondForm.Entity.Funcs["LoadDTable", true].Execute(e.SecondForm.Entity);
                    __BoxOpener = e.FirstForm;
                    e.SecondForm.Entity.MTable.ApplyUpdated -= __BoxSaved;
                    e.SecondForm.Entity.MTable.ApplyUpdated += __BoxSaved;
                }
            return true;
        }
    }

    /// <summary>
    /// 表插件__实体客户端工厂
    /// </summary>
    public class F__149286 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            // Host is ignored; a new client is returned per call.
            return new Welroren.MDA.Tools.mdTable_Edit__EntityClient();
        }
    }
}
