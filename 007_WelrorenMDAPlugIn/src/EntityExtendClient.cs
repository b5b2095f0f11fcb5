using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>实体扩展: 实体载入后执行 Extend (如刷新选项、给工具实体加一行)</summary>
    public class EntityExtendClient : BasePlugin_EntityClient
    {
        public EntityExtendOption Options { get; set; }
        public IExpr<bool, MDEntityClient> Extend { get; set; }

        public EntityExtendClient(MDEntityClient owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            Owner.Loaded -= Entity_Loaded;
            Owner.Loaded += Entity_Loaded;
        }

        protected override void Deactivate()
        {
            Owner.Loaded -= Entity_Loaded;
            base.Deactivate();
        }

        private void Entity_Loaded(object sender, EventArgs e)
        {
            if (Extend != null)
                Extend.GetValue(Owner, Owner);
        }
    }
}
