/*
 * Runs an expression whenever the owner entity raises the event chosen by EventType. DoConnect
 * first detaches the handler from all five events and, when activating, attaches it only to the
 * selected one. Initialized and Loaded share the Loaded event.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>实体 (数据集) 事件插件: 实体发生 EventType 所指的事件时执行 Event (Initialized 即实体建成载入时)</summary>
    public class MDDatasetEventPlugin : BasePlugin_EntityClient
    {
        public IExpr<bool, object> Event { get; set; }
        public MDDatasetEventType EventType { get; set; }

        public MDDatasetEventPlugin(MDEntityClient owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            DoConnect(true);
        }

        protected override void Deactivate()
        {
            DoConnect(false);
            base.Deactivate();
        }

        private void DoConnect(bool active)
        {
            // Detaching from every event first means that a change of EventType between
            // activations leaves no handler on the old event.
            Owner.Loaded -= Entity_Event;
            Owner.DataChanged -= Entity_Event;
            Owner.ApplyUpdating -= Entity_Event;
            Owner.ApplyUpdated -= Entity_Event;
            Owner.PostApplyUpdated -= Entity_Event;
            if (!active)
                return;
            // Any EventType value not listed here attaches nothing.
            switch (EventType)
            {
                case MDDatasetEventType.Initialized:
                case MDDatasetEventType.Loaded:
                    Owner.Loaded += Entity_Event;
                    break;
                case MDDatasetEventType.DataChanged:
                    Owner.DataChanged += Entity_Event;
                    break;
                case MDDatasetEventType.ApplyUpdating:
                    Owner.ApplyUpdating += Entity_Event;
                    break;
                case MDDatasetEventType.ApplyUpdated:
                    Owner.ApplyUpdated += Entity_Event;
                    break;
                case MDDatasetEventType.PostApplyUpdated:
                    Owner.PostApplyUpdated += Entity_Event;
                    break;
            }
        }

        private void Entity_Event(object sender, EventArgs e)
        {
            // Evaluated with the entity as sender and the raw event args; the bool result is
            // ignored.
            Event.GetValue(Owner, e);
        }
    }
}
