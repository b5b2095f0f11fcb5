/*
 * Restricts the records of a table by application. Activation first resolves ControlType to a
 * concrete behaviour. Unless that behaviour is NoControl, it then attaches a RecordSectionClient
 * to the owning field. Its value is the current application ID, and its view values are the extra
 * open modes chosen for that behaviour. Deactivation disposes the section.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 应用控制 (客户端, 服务器端的 AppControlorCloud 的对应者): 按 ControlType 给本字段 (应用ID) 加一个
    /// 记录分区插件, 新行取当前应用ID, 只有当前应用的记录 (或其所允许的打开方式的记录) 可以修改
    /// </summary>
    public class AppControlorClient : BasePlugin_Field
    {
        private RecordSectionClient sectionControlor;

        /// <summary>行为 (AppControlorType)</summary>
        public int ControlType { get; set; }

        public AppControlorClient(MDField owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            AppControlorType type = (AppControlorType)ControlType;
            // GeneralControl resolves as follows: an entity not built from a define gets
            // NoControl; a table that is neither deletable nor updatable gets SelectControl; any
            // other table gets EditControl.
            if (type == AppControlorType.GeneralControl)
            {
                if (!Owner.Table.Entity.Define.IsFromDefine)
                    type = AppControlorType.NoControl;
                else if (!Owner.Table.Define.IsDeleteable && !Owner.Table.Define.IsUpdatable)
                    type = AppControlorType.SelectControl;
                else
                    type = AppControlorType.EditControl;
            }
            if (type == AppControlorType.NoControl)
                return;
            sectionControlor = new RecordSectionClient(Owner);
            sectionControlor.Value = new EventExpr<object, FieldDefine>(CurrentAppID, "");
            sectionControlor.ViewValues = ViewModes(type);
            sectionControlor.Active = true;
        }

        protected override void Deactivate()
        {
            if (sectionControlor != null)
                sectionControlor.Dispose();
            // Clearing the field means a second Deactivate finds nothing left to dispose.
            sectionControlor = null;
            base.Deactivate();
        }

        /// <summary>除当前应用外, 还允许的打开方式</summary>
        private static IExpr<object, FieldDefine>[] ViewModes(AppControlorType type)
        {
            EntityOpenMode[] modes;
            switch (type)
            {
                case AppControlorType.EditControl: modes = new[] { EntityOpenMode.emEdit }; break;
                case AppControlorType.SelectControl: modes = new[] { EntityOpenMode.emEdit, EntityOpenMode.emView, EntityOpenMode.emSelect }; break;
                case AppControlorType.UseControl:
                    // With DesignOn, UseControl also allows emEditView, so it has three modes
                    // instead of two.
                    modes = AppConst.DesignOn ? new[] { EntityOpenMode.emEdit, EntityOpenMode.emSelect, EntityOpenMode.emEditView }
                        : new[] { EntityOpenMode.emEdit, EntityOpenMode.emSelect };
                    break;
                // Any behaviour not listed above adds no extra open modes.
                default: return null;
            }
            // Each open mode becomes a constant expression holding its integer value.
            return Array.ConvertAll(modes, m => (IExpr<object, FieldDefine>)new ConstExpr<object, FieldDefine>((int)m));
        }

        private object CurrentAppID(object sender, FieldDefine e)
        {
            return AppEnv.Current.App_ID;
        }
    }
}
