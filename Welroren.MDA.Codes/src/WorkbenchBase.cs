/*
 * Attaches a menu plugin to each of twelve named context-menu items of a form, pairing an enable
 * check with a command, and skips any item the form does not return. Every handler ignores its own
 * arguments and reads WorkbenchService.ActiveUnit or ActiveMDForm at call time. It casts that unit
 * to the capability interface the item needs, and reports disabled or does nothing when the cast
 * fails. Copy and paste instead delegate wholly to RecordCopyPastService. Command handlers return
 * true whether or not an action ran, and F__55 creates the socket.
 */
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Forms;
using DevExpress.XtraGrid.Views.Base;
namespace Welroren.MDA.Codes
{
    #region Form Plugins   #Frm_

    /// <summary>
    /// Registered under the host name WorkbenchBase; all menu wiring happens in OnLoadPlugins.
    /// </summary>
    public class WorkbenchBase__Form : PluginSocket_IBaseMDForm
    {
        #region ISocket Members
        public override string HostName
        {
            get { return @"WorkbenchBase"; }
        }
        #endregion ISocket Members
        #region Plugins
        /// <summary>
        /// sender must not be null, because GetBarItem is called on it directly. The single
        /// variable bar is overwritten at the start of each block before that block's own null
        /// test, so a block can be removed or reordered without touching the others.
        /// </summary>
        protected override void OnLoadPlugins(IBaseMDForm sender)
        {
            IBarItem bar = null;
            bar = sender.GetBarItem("ContextMenu_Default_Help", true);
            if (bar != null)
            {
                // The plugin is owned by the bar item rather than the form, and both delegates get
                // an empty second argument. Every block below repeats this pattern with its own
                // pair of handlers.
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(SeekIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(SeekCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //在列表模式下添加模块关联查询
            bar = sender.GetBarItem("ContextMenu_Default_Relation", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(RelationIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(RelationCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //在列表模式下增加编辑字段方法
            bar = sender.GetBarItem("ContextMenu_Default_FieldDefine", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(FieldDefineIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(FieldDefineCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //在列表模式下增加编辑窗体方法
            bar = sender.GetBarItem("ContextMenu_Default_ControlDefine", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(ControlDefineIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(ControlDefineCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //增加复制记录菜单
            bar = sender.GetBarItem("ContextMenu_CopyRecord", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(CopyRecordIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(CopyRecordCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //增加粘贴记录菜单
            bar = sender.GetBarItem("ContextMenu_PastRecord", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(PasteRecordIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(PasteRecordCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //增加树结构右键设为根节点插件
            bar = sender.GetBarItem("ContextMenu_Tree_SetAsRoot", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(SetAsRootIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(SetAsRootCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //增加批量编辑菜单插件
            bar = sender.GetBarItem("ContextMenu_Grid_Update", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(BatchUpdateIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(BatchUpdateCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //增加"增加兄弟"菜单插件
            bar = sender.GetBarItem("ContextMenu_Tree_AddSible", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(AddSiblingIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(AddSiblingCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //增加记录移动插件
            bar = sender.GetBarItem("ContextMenu_Grid_MoveRecord", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(MoveRecordIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(MoveRecordCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //增加"增加子结点"菜单插件
            bar = sender.GetBarItem("ContextMenu_Tree_AddChild", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(AddChildIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(AddChildCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
            //增加删除记录菜单插件
            bar = sender.GetBarItem("ContextMenu_Tree_Delete", true);
            if (bar != null)
            {
                MenuBarPlugIn plugin = new MenuBarPlugIn(bar);
                plugin.Owner = bar;
                plugin.IsEnable = new EventExpr<bool,IBaseMDForm>(DeleteIsEnable, @"");
                plugin.CommandExpr = new EventExpr<bool,IBaseMDForm>(DeleteCommand, @"");
                bar.AddPlugin(1, plugin, PluginSocketReplaceCode.Implement);
            }
        }
        /// <summary>
        /// Enabled only when the active unit implements ISupportRef and its CanSeek agrees. With no
        /// active unit the as-cast yields null and the item stays disabled.
        /// </summary>
        private bool SeekIsEnable(object sender, IBaseMDForm e)
        {

            IUnit unit_ = WorkbenchService.ActiveUnit;
            ISupportRef unitRef_ = unit_ as ISupportRef;
            return unitRef_ != null && unitRef_.CanSeek();

        }
        /// <summary>
        /// The cast is repeated here, so a click does nothing if the active unit no longer supports
        /// ISupportRef. True is returned either way.
        /// </summary>
        private bool SeekCommand(object sender, IBaseMDForm e)
        {

            IUnit unit_ = WorkbenchService.ActiveUnit;
            ISupportRef unitRef_ = unit_ as ISupportRef;
            if (unitRef_ != null)
                unitRef_.Seek();

            return true;
        }
        /// <summary>
        /// Mirrors the seek pair, gated on CanRelation and calling Relation in the command below.
        /// </summary>
        private bool RelationIsEnable(object sender, IBaseMDForm e)
        {

            IUnit unit_ = WorkbenchService.ActiveUnit;
            ISupportRef unitRef_ = unit_ as ISupportRef;
            return unitRef_ != null && unitRef_.CanRelation();

        }
        private bool RelationCommand(object sender, IBaseMDForm e)
        {

            IUnit unit_ = WorkbenchService.ActiveUnit;
            ISupportRef unitRef_ = unit_ as ISupportRef;
            if (unitRef_ != null)
            unitRef_.Relation();
            return true;
        }
        /// <summary>
        /// Enabled exactly when the active unit implements IFieldLocate. No further capability
        /// query is made, and a null unit gives false because is on null is false.
        /// </summary>
        private bool FieldDefineIsEnable(object sender, IBaseMDForm e)
        {

            IUnit unit_ = WorkbenchService.ActiveUnit;            
            return unit_ is IFieldLocate;
        }
        private bool FieldDefineCommand(object sender, IBaseMDForm e)
        {
            {

                IUnit unit_ = WorkbenchService.ActiveUnit;            
                IFieldLocate fieldLocate = unit_ as IFieldLocate;
                if (fieldLocate != null)
                    fieldLocate.DoFieldLocate();
            }
            return true;
        }
        /// <summary>
        /// Always enabled; the command itself copes with there being no active form.
        /// </summary>
        private bool ControlDefineIsEnable(object sender, IBaseMDForm e)
        {
            return true;
        }
        /// <summary>
        /// Uses WorkbenchService.ActiveMDForm rather than the e argument and passes that form's
        /// Define.Form_ID to MDControlHelper.DoLocateForm. If no form is active, nothing happens.
        /// </summary>
        private bool ControlDefineCommand(object sender, IBaseMDForm e)
        {

            IBaseMDForm mdform_ = WorkbenchService.ActiveMDForm;
            if (mdform_ != null)
            {            
                int id = mdform_.Define.Form_ID;
                MDControlHelper.DoLocateForm(id);
            }
            return true;
        }
        /// <summary>
        /// Copy and paste do not look at the active unit here: both enablement and action come from
        /// RecordCopyPastService.
        /// </summary>
        private bool CopyRecordIsEnable(object sender, IBaseMDForm e)
        {
            return RecordCopyPastService.CopyEnable();
        }
        private bool CopyRecordCommand(object sender, IBaseMDForm e)
        {
            RecordCopyPastService.Copy();
            return true;
        }
        private bool PasteRecordIsEnable(object sender, IBaseMDForm e)
        {
            return RecordCopyPastService.PasteEnable();
        }
        private bool PasteRecordCommand(object sender, IBaseMDForm e)
        {
            RecordCopyPastService.Paste();
            return true;
        }
        /// <summary>
        /// Three conditions are short-circuited in order: the unit is a tree editor, its
        /// ETableDefine is updatable, and CanSetAsRoot agrees. ETableDefine is read only after the
        /// cast has succeeded. Example: an updatable tree whose CanSetAsRoot returns false keeps
        /// the item disabled.
        /// </summary>
        private bool SetAsRootIsEnable(object sender, IBaseMDForm e)
        {
            IUnit un_ = WorkbenchService.ActiveUnit;
            ITreeNodeEdit iedit_ = un_ as ITreeNodeEdit;
            return iedit_ != null && iedit_.ETableDefine.IsUpdatable && iedit_.CanSetAsRoot();
        }
        /// <summary>
        /// The inner braces only limit the scope of un_ and iedit_. Like the other commands, this
        /// returns true whether or not SetAsRoot ran.
        /// </summary>
        private bool SetAsRootCommand(object sender, IBaseMDForm e)
        {
            {
                IUnit un_ = WorkbenchService.ActiveUnit;
                ITreeNodeEdit iedit_ = un_ as ITreeNodeEdit;
                if (iedit_ != null)
                   iedit_.SetAsRoot();
            }
            return true;
        }
        /// <summary>
        /// Gated only on IBatchEdit.CanBatch; the table's updatability is not consulted for batch
        /// editing.
        /// </summary>
        private bool BatchUpdateIsEnable(object sender, IBaseMDForm e)
        {
            IUnit un_ = WorkbenchService.ActiveUnit;
            IBatchEdit iedit_ = un_ as IBatchEdit;
            return iedit_ != null && iedit_.CanBatch();
        }
        /// <summary>
        /// DoBatch runs only when the active unit still implements IBatchEdit at click time.
        /// </summary>
        private bool BatchUpdateCommand(object sender, IBaseMDForm e)
        {
            {
                IUnit un_ = WorkbenchService.ActiveUnit;
                IBatchEdit iedit_ = un_ as IBatchEdit;
                if (iedit_ != null)
                    iedit_.DoBatch();
            }
            return true;
        }
        /// <summary>
        /// Add sibling, add child and delete share this test: any tree editor over an updatable
        /// table enables them, with no per-operation query, unlike set-as-root. A tree over a
        /// read-only table disables all three items together.
        /// </summary>
        private bool AddSiblingIsEnable(object sender, IBaseMDForm e)
        {
            IUnit un_ = WorkbenchService.ActiveUnit;
            ITreeNodeEdit iedit_ = un_ as ITreeNodeEdit;
            return iedit_ != null && iedit_.ETableDefine.IsUpdatable;
        }
        /// <summary>
        /// Calls AddBrother on the tree editor that is active at click time, which may differ from
        /// the one checked when the menu was enabled.
        /// </summary>
        private bool AddSiblingCommand(object sender, IBaseMDForm e)
        {
            {
                IUnit un_ = WorkbenchService.ActiveUnit;
                ITreeNodeEdit iedit_ = un_ as ITreeNodeEdit;
                if (iedit_ != null)
                   iedit_.AddBrother();
            }
            return true;
        }
        /// <summary>
        /// Gated on IRecordMove.CanRecMove; ExecuteRecMove runs in the command below.
        /// </summary>
        private bool MoveRecordIsEnable(object sender, IBaseMDForm e)
        {
            IUnit un_ = WorkbenchService.ActiveUnit;
            IRecordMove iedit_ = un_ as IRecordMove;
            return iedit_ != null && iedit_.CanRecMove();
        }
        private bool MoveRecordCommand(object sender, IBaseMDForm e)
        {
            {
                IUnit un_ = WorkbenchService.ActiveUnit;
                IRecordMove iedit_ = un_ as IRecordMove;
                if (iedit_ != null)
                    iedit_.ExecuteRecMove();
            }
            return true;
        }
        /// <summary>
        /// Same condition as AddSiblingIsEnable, so changing one without the other makes the two
        /// tree items diverge.
        /// </summary>
        private bool AddChildIsEnable(object sender, IBaseMDForm e)
        {
            IUnit un_ = WorkbenchService.ActiveUnit;
            ITreeNodeEdit iedit_ = un_ as ITreeNodeEdit;
            return iedit_ != null && iedit_.ETableDefine.IsUpdatable;
        }
        private bool AddChildCommand(object sender, IBaseMDForm e)
        {
            {
                IUnit un_ = WorkbenchService.ActiveUnit;
                ITreeNodeEdit iedit_ = un_ as ITreeNodeEdit;
                if (iedit_ != null)
                   iedit_.AddChild();
            }
            return true;
        }
        /// <summary>
        /// Same updatable-tree condition as adding a sibling or child.
        /// </summary>
        private bool DeleteIsEnable(object sender, IBaseMDForm e)
        {
            IUnit un_ = WorkbenchService.ActiveUnit;
            ITreeNodeEdit iedit_ = un_ as ITreeNodeEdit;
            return iedit_ != null && iedit_.ETableDefine.IsUpdatable;
        }
        /// <summary>
        /// Calls ITreeNodeEdit.Delete on the active unit and returns true even when the unit is no
        /// longer a tree editor and nothing was deleted.
        /// </summary>
        private bool DeleteCommand(object sender, IBaseMDForm e)
        {
            {
                IUnit un_ = WorkbenchService.ActiveUnit;
                ITreeNodeEdit iedit_ = un_ as ITreeNodeEdit;
                if (iedit_ != null)
                    iedit_.Delete();
            }
            return true;
        }
        #endregion Plugins
    }

    /// <summary>
    /// Factory for the form socket; each Create call returns a new WorkbenchBase__Form, ignoring
    /// host.
    /// </summary>
    public class F__55 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new WorkbenchBase__Form();
        }
    }

    #endregion Form Plugins
}
