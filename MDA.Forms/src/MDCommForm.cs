/*
 * Provides a general data form that builds its controls from its definition and puts a title label
 * at the top of its main layout. It fills the MDI client area and can move to a row matched by a
 * filter. The title is added after the controls load, and caption changes are copied to the label
 * once it exists.
 */
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    public partial class MDCommForm : MDBaseForm, ILocate
    {
        #region 成员
        protected MDBaseLabel titleLabel = null;
        protected MDBaseLabel TitleLabel
        {
            get
            {
                // The label is created on first read and takes the form definition's title.
                // SetCaption reads the field instead, so it never creates a label.
                if (titleLabel == null)
                {
                    titleLabel = new MDBaseLabel();
                    titleLabel.AutoSize = true;
                    titleLabel.BackColor = Color.Transparent;
                    titleLabel.ForeColor = Color.Green;
                    titleLabel.Name = "TitleLabel";
                    titleLabel.Text = Define.Form_Title;
                    // Bold 12-point Times New Roman; the last argument is the GDI character set
                    // passed to the font.
                    titleLabel.Font = new Font(@"Times New Roman", 12, FontStyle.Bold, GraphicsUnit.Point, 136);
                }
                return titleLabel;
            }
            set
            {
                titleLabel = value;
            }
        }
        #endregion

        #region 构造
        public MDCommForm ()
        {
            InitializeComponent ();
        }
        #endregion

        #region 重载
        /// <summary>
        /// 追加界面标题
        /// </summary>
        private void AddFormTitle ()
        {
            if ( MainLayoutControl != null ) {
                MDLayoutControlItem item = new MDLayoutControlItem();
                item.Control = TitleLabel;
                item.Name = @"" + TitleLabel.Name + @"_Item";
                item.Text = @"界面标题";
                item.TextVisible = false;
                // A maximum of width 0 (no limit) and height 26, with a minimum of 25x26, fixes
                // the row height at 26 while letting it stretch across. SizeConstraintsType.Custom
                // makes these limits take effect.
                item.MaxSize = new Size(0, 26);
                item.MinSize = new Size(25, 26);
                item.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
                (MainLayoutControl as DevExpress.XtraLayout.LayoutControl).AddItem(item, null, DevExpress.XtraLayout.Utils.InsertType.Top);
                item.Height = 15;
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // The form goes to the origin and takes the client size of the parent's MdiClient, or
            // of the parent itself when it has none. The parent is the MDI parent, falling back to
            // the main form. Manual start position keeps these bounds.
            Form parent = MdiParent ?? WorkbenchService.MainForm;
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(Point.Empty, (parent.Controls.OfType<MdiClient>().FirstOrDefault() ?? (Control)parent).ClientSize);
        }
        /// <summary>
        /// 窗体控件加载入口
        /// </summary>
        protected override void LoadFormControl()
        {
            foreach (ControlDefine item in Define.Controls)
            {
                // Only containers with Parent_ID 0 are passed to EditWrapperService.Build, with
                // this form as owner and no parent edit.
                if (item.IsContainer && item.Parent_ID == 0)
                    EditWrapperService.Build(item, this, null);
            }
        }

        protected override void AfterLoadControl()
        {
            base.AfterLoadControl();
            // This runs after the controls load. If no main layout control exists by then, no
            // title is added.
            AddFormTitle();
        }

        public override bool ShowForm()
        {
            return ShowForm(TFormStyle.N);
        }
        protected override void SetCaption(string value)
        {
            // Only an existing label is updated, because reading TitleLabel here would create one.
            if (titleLabel != null && titleLabel.Text != value)
                titleLabel.Text = value;

           base.SetCaption(value);
        }

        protected override IUnit GetMainLayout()
        {
            return MainLayout;
        }

        public void Locate(string LocateTable, string LocateStr)
        {
            // An empty table name or filter, no entity, an unknown table or no matching row leaves
            // the position unchanged.
            if (TStringHelper.IsEmpty(LocateTable) || TStringHelper.IsEmpty(LocateStr)) return;
            if (Entity == null) return;
            TBindSource source = this.Entity.GetSource(LocateTable);
            if (source == null) return;
            // LocateStr is a DataTable.Select filter expression, such as "Code = 'A01'", and only
            // the first match is used.
            DataRow[] rows = source.Table.Select(LocateStr);
            if (rows.Length > 0)
            {
                // Locate turns the row into a source index. Both the bound grid's focused row and
                // the source position are set to that index.
                int index = source.Locate(rows[0]);
                MDGridControl gr = source.Table.GetBindControl(typeof(MDGridControl)) as MDGridControl;
                if (gr != null)
                    gr.LocateByRowHandle(index);
                source.Position = index;
            }
        }
        #endregion
    }
}
