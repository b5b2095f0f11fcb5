/*
 * Hosts option pages in one modal dialog. The focused tree node's Form_ID picks which page fills
 * the right panel. A page is built the first time its ID is selected, embedded as a borderless
 * child form, and kept in childForms keyed by that ID, so later selections only hide one page and
 * show another. OK validates every opened page, applies its entity's updates and closes it; Cancel
 * closes the pages without applying anything. A right click in the non-client area shows the
 * form's popup menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;

using Welroren.MDA.Base;
using System.Drawing;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public partial class MDMainOptionForm : Forms.MDBaseForm
    {
        public MDMainOptionForm()
        {
            InitializeComponent();
            childForms = new Dictionary<int, IBaseMDForm>();
        }

        protected override void LoadFormControl()
        {
            foreach (var c in Define.Controls)
            {
                // Only containers with Parent_ID 0 are passed to Build, each with a null parent.
                if (c.IsContainer && c.Parent_ID == 0)
                    EditWrapperService.Build(c, this, null);
            }          
        }

        protected override void OnInit()
        {
            base.OnInit();

            SetMainLayout(MainLayout);
        }


        public override bool ShowForm()
        {
            // This dialog is always shown modally.
            return this.ShowForm(TFormStyle.fsModal);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Mono's ShowDialog disables every open form, the option page already shown inside this one too
            foreach (var c in childForms.Values)
                c.AsForm.Enabled = true;
        }


        private void MainTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // A null node leaves the current page shown.
            if (e.Node == null)
                return;

            int form_id = -1;
            // An empty Form_ID returns early and keeps the current page; int.Parse throws if the
            // value is not an integer.
            string strFormID = MainTreeList.GetNodeValue(e.Node, "Form_ID").ToString();
            if (!string.IsNullOrEmpty(strFormID))
                form_id = int.Parse(MainTreeList.GetNodeValue(e.Node, "Form_ID").ToString());
            else
                return;

            IBaseMDForm child = null;
            // If OpenNewForm returns null, nothing is cached and the current page stays visible.
            if (childForms.TryGetValue(form_id, out child) == false)
            {
                child = OpenNewForm(form_id);
                if (child != null)
                    childForms.Add(form_id, child);
                else
                    return;
            }

            // The previous page is hidden before the next is shown; selecting the same page again
            // hides it and then shows it.
            Form showForm = currentChildForm as Form;

            if (showForm != null)
                showForm.Visible = false;

            var nextForm = child.AsForm;
            currentChildForm = child;
            nextForm.BringToFront();
            nextForm.Show();
        }

        private IBaseMDForm OpenNewForm(int form_ID)
        {
            // The page definition is loaded by ID, and the built form must implement IOptionForm,
            // or an exception stops the switch.
            var bmdf = FormService.Build(FormDefine.GetByID(form_ID,true), true,true);
            if ((bmdf as IOptionForm) == null)
                throw new Exception("Option 界面没有继承IOption接口");

            // The page's entity is opened before the form is embedded in the panel.
            bmdf.Entity.Open();

            var frm = bmdf.AsForm;
            // TopLevel must be false before Parent is set, because a top-level form cannot be
            // placed inside another control.
            frm.TopLevel = false;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.Parent = this.plOptionRight;
            frm.Dock = DockStyle.Fill;

            return bmdf;
        }


        #region interface
        private IBaseMDForm currentChildForm = null;
        private Dictionary<int, IBaseMDForm> childForms = null;
        #endregion



        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // The suffix is added only when defaultTable has a non-empty query; setting Text
                // to "Users" then gives "Users-参数配置".
                if (defaultTable != null && defaultTable.QryInfo != null && !defaultTable.QryInfo.IsEmpty())
                    base.Text = value + "-参数配置";
                else
                    base.Text = value;
            }
        }

        protected override void WndProc (ref System.Windows.Forms.Message msg)
        {
            // A right button press in the non-client area is handled here and not passed on to
            // base.WndProc.
            if (msg.Msg == WinProc.WM_NCRBUTTONDOWN)
            {
                Point pt;
                int lpar = msg.LParam.ToInt32 ();
                // An LParam of -1 carries no point, so a spot near the top middle of the form is
                // used; otherwise the low and high 16-bit words give screen x and y, and the short
                // cast keeps negative x.
                if ( lpar == -1 )
                    pt = new Point(base.Width / 2, base.Top + 2);
                else
                    pt = base.PointToClient( new Point( (short)(lpar & 0xffff), lpar >> 16 ) );
                // Both branches end in client coordinates, which are converted back to screen
                // coordinates for the popup.
                pt = base.PointToScreen (pt);
                MenuPopupService.ShowFormPopup (this, pt);
            }
            else
                base.WndProc (ref msg);
        }

        protected override IUnit GetMainLayout()
        {
            return MainLayout;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The pages are closed without applying their entities' changes.
            foreach (var c in childForms.Values)
            {
                (c as Form).Close();
            }
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            MDEntityClient entity;
            foreach (var c in childForms.Values)
            {
                (c as Form).ValidateChildren(); // Mono validates no editor of a page when the focus goes to OK
                // A page without an entity is only closed.
                entity = c.Entity;
                if(entity != null)
                    entity.ApplyUpdate(true);
                (c as Form).Close();
            }
            this.Close();
        }

    }


}
