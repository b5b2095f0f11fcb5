/*
 * Wires the record navigation, add, delete, save, discard and close toolbar items of a pop-up
 * form, along with its OK and Cancel items, to handlers in this socket. OnLoadPlugins looks each
 * bar item up by name and attaches a MenuBarPlugIn whose IsEnable and CommandExpr delegates point
 * at a matching pair of methods here. The record handlers act on WorkbenchService.ActiveUnit. They
 * use the unit's own IMoveCommand or IEditCommand implementation when it has one, and otherwise
 * fall back to its binding source. The OK and Cancel handlers act instead on the form passed in as
 * e, and a separate factory class creates the socket.
 */
namespace Welroren.MDA.Codes
{
    using Welroren.MDA;
    using Welroren.MDA.Base;
    using Welroren.MDA.Forms;
    using Welroren.MDA.Utils;
    using Welroren.MDA.PlugIn;
    using System.Windows.Forms;

    /// <summary>
    ///  弹出式无表PopupFormBaseEx1的窗体插口
    /// </summary>
    public class PopupFormBaseEx1__Form : PluginSocket_IBaseMDForm
    {
        public override string HostName
        {
            get { return "PopupFormBaseEx1"; }
        }

        /// <summary>
        /// All nine items follow the same pattern, and a lookup that returns null is skipped
        /// without error, so a form lacking some of these items gets plug-ins only for those it
        /// has.
        /// </summary>
        protected override void OnLoadPlugins(IBaseMDForm sender)
        {
            IBarItem p = null;

            p = sender.GetBarItem("PreRecord", true);
            if (p != null)
            {
                MenuBarPlugIn newPlugIn = new MenuBarPlugIn(p);
                newPlugIn.Owner = p;
                newPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(PreRecordEnabled);
                newPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(PreRecordCommand);
                p.AddPlugin(1, newPlugIn);
            }

            p = sender.GetBarItem("NextRecord", true);
            if (p != null)
            {
                MenuBarPlugIn newPlugIn = new MenuBarPlugIn(p);
                newPlugIn.Owner = p;
                newPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(NextRecordEnabled);
                newPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(NextRecordCommand);
                p.AddPlugin(1, newPlugIn);
            }

            p = sender.GetBarItem("NewRecord", true);
            if (p != null)
            {
                MenuBarPlugIn newPlugIn = new MenuBarPlugIn(p);
                newPlugIn.Owner = p;
                newPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(NewRecordEnabled);
                newPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(NewRecordCommand);
                p.AddPlugin(1, newPlugIn);
            }

            p = sender.GetBarItem("DeleteRecord", true);
            if (p != null)
            {
                MenuBarPlugIn newPlugIn = new MenuBarPlugIn(p);
                newPlugIn.Owner = p;
                newPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(DeleteRecordEnabled);
                newPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(DeleteRecordCommand);
                p.AddPlugin(1, newPlugIn);
            }

            p = sender.GetBarItem("SaveRecord", true);
            if (p != null)
            {
                MenuBarPlugIn newPlugIn = new MenuBarPlugIn(p);
                newPlugIn.Owner = p;
                newPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(SaveRecordEnabled);
                newPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(SaveRecordCommand);
                p.AddPlugin(1, newPlugIn);
            }

            p = sender.GetBarItem("CloseForm", true);
            if (p != null)
            {
                MenuBarPlugIn newPlugIn = new MenuBarPlugIn(p);
                newPlugIn.Owner = p;
                newPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(CloseFormEnabled);
                newPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(CloseFormCommand);
                p.AddPlugin(1, newPlugIn);
            }

            p = sender.GetBarItem("DropRecord", true);
            if (p != null)
            {
                MenuBarPlugIn newPlugIn = new MenuBarPlugIn(p);
                newPlugIn.Owner = p;
                newPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(DropRecordEnabled);
                newPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(DropRecordCommand);
                p.AddPlugin(1, newPlugIn);
            }

            p = sender.GetBarItem("BtnOKMenu", true);
            if (p != null)
            {
                MenuBarPlugIn newPlugIn = new MenuBarPlugIn(p);
                newPlugIn.Owner = p;
                newPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(BtnOKEnabled);
                newPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(BtnOKCommand);
                p.AddPlugin(1, newPlugIn);
            }

            p = sender.GetBarItem("BtnCancel", true);
            if (p != null)
            {
                MenuBarPlugIn newPlugIn = new MenuBarPlugIn(p);
                newPlugIn.Owner = p;
                newPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(BtnCancelEnabled);
                newPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(BtnCancelCommand);
                p.AddPlugin(1, newPlugIn);
            }
        } //OnLoadPlugins


        /// <summary>
        /// The item is enabled when a unit is active and either its IMoveCommand allows stepping
        /// back or, without that interface, the binding source exists and sits past the first row;
        /// at Position 0 the item is disabled.
        /// </summary>
        private bool PreRecordEnabled(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            if (vUnit == null) return false;

            bool vR = false;
            if (vUnit is IMoveCommand) vR = ((vUnit as IMoveCommand).PreviousEnabled());
            else
                vR = (vUnit.EditWrapper.BindSource != null && vUnit.EditWrapper.BindSource.Position > 0);
            return vR;
        } //PreRecordEnabled


        /// <summary>
        /// Moves one row back through IMoveCommand when the unit implements it, and otherwise
        /// lowers the binding source's UsrPosition by one.
        /// </summary>
        private bool PreRecordCommand(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            if (vUnit is IMoveCommand) (vUnit as IMoveCommand).PreviousRecord();
            else
                if (vUnit.EditWrapper.BindSource != null) vUnit.EditWrapper.BindSource.UsrPosition -= 1;

            return true;
        } //PreRecordCommand


        /// <summary>
        /// The last index, Count - 1, is the limit: with 5 rows and Position 4 the test 4 &lt; 4
        /// fails and the item is disabled, and with no rows the limit is -1, so it is disabled as
        /// well.
        /// </summary>
        private bool NextRecordEnabled(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            if (vUnit == null) return false;

            bool vR = false;
            if (vUnit is IMoveCommand) vR = ((vUnit as IMoveCommand).NextEnabled());
            else
                vR = (vUnit.EditWrapper.BindSource != null && vUnit.EditWrapper.BindSource.Position < vUnit.EditWrapper.BindSource.Count - 1);
            return vR;
        } //NextRecordEnabled


        /// <summary>
        /// Mirrors PreRecordCommand, raising UsrPosition by one when the unit has no IMoveCommand.
        /// </summary>
        private bool NextRecordCommand(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            if (vUnit is IMoveCommand) (vUnit as IMoveCommand).NextRecord();
            else
                if (vUnit.EditWrapper.BindSource != null) vUnit.EditWrapper.BindSource.UsrPosition += 1;

            return true;
        } //NextRecordCommand


        /// <summary>
        /// Without IEditCommand, adding needs permission at two levels: both the binding source's
        /// AllowNew and the underlying table's AllowNew must be true, and a missing table disables
        /// the item.
        /// </summary>
        private bool NewRecordEnabled(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            if (vUnit == null) return false;

            bool vR = false;
            if (vUnit is IEditCommand) vR = ((vUnit as IEditCommand).AddEnable());
            else
                vR = (vUnit.EditWrapper.BindSource != null && vUnit.EditWrapper.BindSource.AllowNew && vUnit.EditWrapper.BindSource.Table != null && vUnit.EditWrapper.BindSource.Table.AllowNew);
            return vR;
        } //NewRecordEnabled


        /// <summary>
        /// Adds a row through IEditCommand.AddRecord when available, otherwise through the binding
        /// source's AddNew.
        /// </summary>
        private bool NewRecordCommand(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            if (vUnit is IEditCommand) (vUnit as IEditCommand).AddRecord();
            else
                if (vUnit.EditWrapper.BindSource != null) vUnit.EditWrapper.BindSource.AddNew(true);

            return true;
        } //NewRecordCommand


        /// <summary>
        /// Uses the same two-level check as adding, here with AllowRemove and AllowDelete, and also
        /// needs at least one row so there is something to delete.
        /// </summary>
        private bool DeleteRecordEnabled(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            if (vUnit == null) return false;

            bool vR = false;
            if (vUnit is IEditCommand) vR = ((vUnit as IEditCommand).DeleteEnable());
            else
                vR = (vUnit.EditWrapper.BindSource != null && vUnit.EditWrapper.BindSource.AllowRemove && vUnit.EditWrapper.BindSource.Table != null && vUnit.EditWrapper.BindSource.Table.AllowDelete && vUnit.EditWrapper.BindSource.Count > 0);
            return vR;
        } //DeleteRecordEnabled


        /// <summary>
        /// Deletes through IEditCommand.DeleteRecord or, without that interface, through the
        /// binding source's Delete.
        /// </summary>
        private bool DeleteRecordCommand(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            if (vUnit is IEditCommand) (vUnit as IEditCommand).DeleteRecord();
            else
                if (vUnit.EditWrapper.BindSource != null) vUnit.EditWrapper.BindSource.Delete(true);

            return true;
        } //DeleteRecordCommand


        /// <summary>
        /// The table is found through a nested conditional, so a missing unit or binding source
        /// yields null instead of throwing. Saving is offered when the table's entity reports
        /// changes or the binding source is still in edit mode.
        /// </summary>
        private bool SaveRecordEnabled(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            MDTable vTable = vUnit == null ? null : vUnit.EditWrapper.BindSource == null ? null : vUnit.EditWrapper.BindSource.Table;
            if (vUnit == null) return false;
            if (vTable == null) return false;
            return ((vTable != null) && ((vTable.Entity.HasChanges()) || (vUnit.EditWrapper.BindSource.IsEdit())));
        } //SaveRecordEnabled


        /// <summary>
        /// Commits through the entity that owns the bound table; when no table can be found nothing
        /// is written, and the method still returns true.
        /// </summary>
        private bool SaveRecordCommand(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            MDTable vTable = vUnit == null ? null : vUnit.EditWrapper.BindSource == null ? null : vUnit.EditWrapper.BindSource.Table;
            if (vTable != null) vTable.Entity.ApplyUpdate(true);
            return true;
        } //SaveRecordCommand


        private bool CloseFormEnabled(object sender, IBaseMDForm e)
        {
            return true;
        } //CloseFormEnabled


        /// <summary>
        /// Closes the workbench's active form, taken from WorkbenchService rather than the form
        /// passed in as e.
        /// </summary>
        private bool CloseFormCommand(object sender, IBaseMDForm e)
        {
            WorkbenchService.ActiveMDForm.CloseForm();
            return true;
        } //CloseFormCommand


        /// <summary>
        /// Uses the same condition as SaveRecordEnabled, so discarding and saving become available
        /// together.
        /// </summary>
        private bool DropRecordEnabled(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            MDTable vTable = vUnit == null ? null : vUnit.EditWrapper.BindSource == null ? null : vUnit.EditWrapper.BindSource.Table;
            if (vUnit == null) return false;
            if (vTable == null) return false;
            return ((vTable != null) && ((vTable.Entity.HasChanges()) || (vUnit.EditWrapper.BindSource.IsEdit())));
        } //DropRecordEnabled


        /// <summary>
        /// Both steps can run in turn: a unit with IEditCommand first drops its own changes, and
        /// then the bound table's entity cancels its pending updates.
        /// </summary>
        private bool DropRecordCommand(object sender, IBaseMDForm e)
        {
            IUnit vUnit = WorkbenchService.ActiveUnit;
            MDTable vTable = vUnit == null ? null : vUnit.EditWrapper.BindSource == null ? null : vUnit.EditWrapper.BindSource.Table;
            if (vUnit is IEditCommand) (vUnit as IEditCommand).DropModify();
            if (vTable != null) vTable.Entity.CancelUpdate();
            return true;
        } //DropRecordCommand


        private bool BtnOKEnabled(object sender, IBaseMDForm e)
        {
            return true;
        } //BtnOKEnabled


        /// <summary>
        /// Acts on the pop-up's own entity, not the active unit, and an optional form function
        /// named Confirm runs first, so it sees the rows before they are accepted.
        /// </summary>
        private bool BtnOKCommand(object sender, IBaseMDForm e)
        {
            MDFunctionClient f = e.Entity.Funcs["Confirm", false];
            if (f != null) f.Execute(sender);
            // the rows (e.g. the ticks of a help) are handed back to the form that opened the pop-up, not saved
            e.Entity.EndEdit();
            e.Entity.AcceptChanges();
            // For a form shown modally, setting DialogResult closes it and reports OK to the
            // caller.
            e.AsForm.DialogResult = System.Windows.Forms.DialogResult.OK;
            return true;
        } //BtnOKCommand


        private bool BtnCancelEnabled(object sender, IBaseMDForm e)
        {

            return true;
        } //BtnCancelEnabled


        /// <summary>
        /// Counterpart of BtnOKCommand: an optional form function named Cancel runs, pending
        /// updates in the entity are cancelled rather than accepted, and the dialog result is set
        /// to Cancel.
        /// </summary>
        private bool BtnCancelCommand(object sender, IBaseMDForm e)
        {
            MDFunctionClient f = e.Entity.Funcs["Cancel", false];
            if (f != null) f.Execute(sender);
            e.Entity.CancelUpdate();
            e.AsForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            return true;
        } //BtnCancelCommand

    } //PopupFormBaseEx1__Form


    /// <summary>
    ///  弹出式无表PopupFormBaseEx1的窗体插口
    ///  简化代码的创建方式
    /// </summary>
    public class F__337571 : BaseSocketFactory
    {
        /// <summary>
        /// Returns a new socket instance on every call and does not use host.
        /// </summary>
        public override object Create(ISocketDefine host)
        {
            return new PopupFormBaseEx1__Form(); //PopupFormBaseEx1
        }
    }

}
