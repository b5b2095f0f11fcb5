/*
 * Attaches a form opener to the Field_AddLookup function so that it opens mdField.LookupSet as a
 * new form. Before that form opens, the current field record is copied into a fresh row of the
 * form's main table, and its LoadDTable function is run. The list form is kept in __Lister. Each
 * save on the lookup form then refreshes the list's current record, unless the list is being
 * edited or its table is not active.
 */
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Forms;
using Welroren.MDA.Core;
namespace Welroren.MDA.Tools
{
    public class mdField_List__EntityClient : PluginSocket_MDEntityClient
    {
        public override string HostName
        {
            get { return "mdField_List"; }
        }

        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient f = null;
            // When the function is not found the lookup yields null and no plugin is attached.
            f = sender.Funcs["Field_AddLookup", true];
            if (f != null)
            {
                OpenFormForFunc1 p = new OpenFormForFunc1(f);
                p.Owner = f;
                p.FormName = "mdField.LookupSet";
                p.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(__DD302278, "");
                p.OpenOptions = FormOpenerOption.New;
                p.Options = FuncExecutorOption.Exec;
                f.AddPlugin((int)PluginSocketInfo.DefaultOrder + 0, p, PluginSocketReplaceCode.None);
            }
        }

        bool  __DD302278(object sender, FormOpenPluginContext e)
        {
            RecEventContext rer = e.FirstForm.Entity.MTable.CurrentRecord(false);
            if (rer != null)
            {
                var nd = e.SecondForm.Entity.MTable.NewRow(true);
                TTableHelper.AssignSameFields(nd, rer.Row, false);
                e.SecondForm.Entity.MTable.Rows.Add(nd);
                e.SecondForm.Entity.Funcs["LoadDTable", true].Execute(e.SecondForm.Entity);
                // __Lister holds only the list form of the latest opening; opening the lookup
                // again overwrites it.
                __Lister = e.FirstForm;
                // Removing the handler before adding it leaves a single subscription even if the
                // same lookup table is reached again, so __LookupSaved does not run twice for one
                // save.
                e.SecondForm.Entity.MTable.ApplyUpdated -= __LookupSaved;
                e.SecondForm.Entity.MTable.ApplyUpdated += __LookupSaved;
            }
            return true;
        }

        private IBaseMDForm __Lister;

        // the list shows the lookup the box saved on its field, so the box opened again on the field starts from it
        void __LookupSaved(object sender, EntityUpdateContext e)
        {
            if (!__Lister.Entity.IsModify() && __Lister.Entity.MTable.Active)
                __Lister.Entity.MTable.Refresh(TRefreshMode.rmCurRecord);
        }
    }
    public class F__155986 : BaseSocketFactory
    {
        public override object  Create(ISocketDefine host)
        {
            return new mdField_List__EntityClient();
        }
    }
}
