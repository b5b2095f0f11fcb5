using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web;
using DevExpress.Utils;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using System.Security.Permissions;
using Welroren.MDA.Core;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;

namespace Welroren.MDA.Forms
{
    internal class DynamicHeadDesigner : ParentControlDesigner
    {
        private IComponentChangeService changeService;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            changeService = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
            Verbs.Add(new DesignerVerb("Add Head", new EventHandler(onAddHead)));
            Verbs.Add(new DesignerVerb("Remove Head", new EventHandler(onRemoveHead)));
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 513)
            {
                System.Drawing.Point pos = this.Control.PointToClient(Cursor.Position);
                HeadSheet head = Control.GetHeadByPoint(pos);
                if (head != null)
                    Control.ActiveHead = head;
            }

            base.WndProc(ref m);
        }

        public DynamicHead Control
        {
            get { return base.Control as DynamicHead; }
        }

        private void onAddHead(object sender, EventArgs e)
        {
            HeadSheet head = new HeadSheet();
            Control.AddHead(head);
        }

        private void onRemoveHead(object sender, EventArgs e)
        {
            if (Control.Heads.Count < 1)
                return;
            HeadSheet head = Control.Heads[Control.Heads.Count - 1];
            Control.RemoveHead(head);
        }
    }
}
