/*
 * Runs query-by-example for MD forms and decides when the query commands are enabled. Query opens
 * a per-form query window kept in a static cache keyed by the owning form. On confirmation it
 * rebuilds the owner's main table conditions and sort fields, then closes and reopens that table.
 * Manager builds separate query windows and, when no condition value or added order field is
 * present, falls back to ActionQuer for the active workbench form. Cached windows are disposed
 * when their owner's form raises Disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class QueryService
    {
        /// <summary>
        /// Caches query windows per owning form; entries are removed in AsForm_Disposed.
        /// </summary>
        private static Dictionary<object, IBaseMDForm> SavedQBEForms = new Dictionary<object, IBaseMDForm>();

        public static void Query(IBaseMDForm form)
        {
            IBaseMDForm vfrm = GetQBEForm(form);
            if (vfrm == null)
                return;

            // The conditions are read only when ShowModal returns true; otherwise the owner's
            // table is left as it was.
            if (vfrm.ShowModal())
            {
                TOrderByInfo orderInfo = (TOrderByInfo)vfrm.Entity.Props["OrderInfo"].Value;
                List<TWhereInfo> wlist = (List<TWhereInfo>)vfrm.Entity.Props["WhereInfoList"].Value;

                MDTable fmta = form.Entity.MTable;
                // Replaces the previous conditions with a fresh TWhereInfo and adds every entry
                // from WhereInfoList, so an empty list leaves an empty condition.
                form.Entity.MTable.QryInfo = new TWhereInfo();
                foreach (TWhereInfo wi in wlist)
                {
                    form.Entity.MTable.QryInfo.AddQryInfo(wi);
                }
                form.Entity.MTable.SortFields = orderInfo.ToStrs();
                // The table is closed and reopened after the where and sort settings are assigned,
                // so the reopen uses them.
                form.Entity.MTable.Close();
                form.Entity.MTable.Open();
            }
        }
        public static bool QueryEnable(IBarItem sender)
        {
            TBindSource source = null;
            if (sender.Owner != null && sender.Owner.CurrentUnit != null)
                source = sender.Owner.CurrentUnit.EditWrapper.BindSource;

            MDTable table = source == null ? null : source.Table;
            // The command is enabled only with a bound table that is queriable and whose entity
            // dataset has no pending changes. No owner or no current unit means it is disabled.
            return table != null && table.Queriable && !((System.Data.DataSet)table.Entity).HasChanges();
        }
        #region 快速过滤
        public static void Filter()
        {
            throw new Exception("需要修改,wangwu");
        }
        public static bool FilterEnable(IBarItem sender)
        {
            TBindSource source = null;
            if (sender.Owner != null && sender.Owner.CurrentUnit != null)
                source = sender.Owner.CurrentUnit.EditWrapper.BindSource;

            MDTable table = source == null ? null : source.Table;
            return table != null;
        }
        #endregion
        public static void Manager()
        {
            IBaseMDForm qform = GetQBEForm();
            IBaseMDForm qftform = QueryService.GetQueryTableForm();
            // Works on a copy of the query table form's dataset, so deleting rows here does not
            // touch the form's own data.
            System.Data.DataSet Saved = (qftform.Entity as System.Data.DataSet).Copy();
            int count = 0;
            foreach (System.Data.DataRow row in Saved.Tables["mdQueryTableField"].Rows)
            {
                if (row["QueryValue"].ToString() == null || row["QueryValue"].ToString().Length == 0)
                    row.Delete();
                else
                    count = count + 1;
            }
            Saved.AcceptChanges();
            // Rows with an empty QueryValue are deleted and the rest are counted. When none remain
            // and no order field was added, Abort is called, and the finally block runs ActionQuer
            // whether Abort returns or throws.
            if (count == 0 && Saved.Tables["mdOrderFieldAdded"].Rows.Count == 0)
            {
                try
                {
                    TUtility.Abort("请输入条件");
                }
                finally
                {
                    ActionQuer();
                }
            }
        }
        public static bool ManagerEnable(IBarItem sender)
        {
            TBindSource source = null;
            if (sender.Owner != null && sender.Owner.CurrentUnit != null)
                source = sender.Owner.CurrentUnit.EditWrapper.BindSource;

            MDTable table = source == null ? null : source.Table;
            return (table != null) && table.Queriable && !((System.Data.DataSet)table.Entity).HasChanges();
        }
        #region "private method"
        /// <summary>
        /// 跟界面建立一个独立的查询界面。
        /// 并加入缓存
        /// </summary>
        /// <param name="OwnForm"></param>
        /// <returns></returns>
        public static IBaseMDForm GetQBEForm(IBaseMDForm OwnForm)
        {
            if (OwnForm == null) return null;

            IBaseMDForm form;
            // A new query window is created and filled only on the first call for a given owner;
            // later calls return the cached one.
            if (!SavedQBEForms.TryGetValue(OwnForm, out form))
            {
                //new 一个窗体
                form = FormService.Create("mdQueryTable");

                // Removing the handler before adding it keeps a single Disposed handler on the
                // owner even if this branch runs again.
                OwnForm.AsForm.Disposed -= AsForm_Disposed;
                OwnForm.AsForm.Disposed += AsForm_Disposed;

                form.Entity.Props.SetValue("Entity_ID", OwnForm.Define.Entity_ID);
                MDTable table = OwnForm.Entity.MTable;
                form.Entity.Props.SetValue("Entity_Table", OwnForm.Entity.Define);
                form.Entity.Props.SetValue("MTable", table);
                form.Entity.Open();
                SavedQBEForms[OwnForm] = form;
            }

            return form;
        }

        /// <summary>
        /// Looks up the cache with the sender of Disposed, then disposes that query window and
        /// drops the entry.
        /// </summary>
        private static void AsForm_Disposed(object sender, EventArgs e)
        {
            IBaseMDForm form;
            if (SavedQBEForms.TryGetValue(sender, out form))
            {
                form.Dispose();
                SavedQBEForms.Remove(sender);
            }
        }
        private static IBaseMDForm GetQBEForm()
        {
            IBaseMDForm form = FormService.Build("mymda_QBE", true, true, null);
            form.Entity.Open();
            return form;
        }
        private static IBaseMDForm GetQueryTableForm()
        {
            return FormService.Build("mdQueryTable", false,true);
        }
        private static void ActionQuer()
        {
            IBaseMDForm qftform = QueryService.GetQueryTableForm();
            // Uses the active workbench form as the target, and the chosen WhereInfo replaces its
            // main table conditions outright rather than being added to them.
            IBaseMDForm form = WorkbenchService.ActiveMDForm;

            qftform.Entity.Props.SetValue("Entity_ID", form.Define.Entity_ID);

            MDTable table = form.Entity.MTable;
            qftform.Entity.Props.SetValue("Entity_Table", form.Entity.Define);
            qftform.Entity.Props.SetValue("MTable", table);
            if (qftform.ShowModal())
            {
                TWhereInfo wi = (TWhereInfo)qftform.Entity.Props["WhereInfo"].Value;
                TOrderByInfo orderInfo = (TOrderByInfo)qftform.Entity.Props["OrderInfo"].Value;
                MDTable fmta = form.Entity.MTable;
                form.Entity.MTable.QryInfo = wi;
                form.Entity.MTable.SortFields = orderInfo.ToStrs();
                form.Entity.MTable.Close();
                form.Entity.MTable.Open();
            }
        }
        #endregion
    }
}
