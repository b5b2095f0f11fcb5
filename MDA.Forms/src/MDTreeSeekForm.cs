/*
 * Shows records as a tree (QryTree) in a lookup dialog and hands the user's choice back through
 * DialogResult and SelectedRows. Controls are built from the form definition; after they load,
 * only the column bound to the "ISupportSelect"/"IsSelect" field stays editable. When a format
 * exists, that step waits for the tree's AfterLoadFormat event, which also reapplies MultiSelect.
 * OK, Cancel and a double-click on the tree close the dialog by setting DialogResult. The edit
 * button opens the referenced form for the focused row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;

namespace Welroren.MDA.Forms
{
    public partial class MDTreeSeekForm : MDBaseForm, ISeekForm
    {
        /// <summary>
        /// Backing store for MultiSelect, so the setter can compare values before it touches the
        /// tree.
        /// </summary>
        private bool isMultiSelect = false;

        public MDTreeSeekForm()
            : base()
        {
            this.InitializeComponent();
        }

        protected override bool IsAlarmUpdate
        {
            get { return false; }
        }

        protected override void LoadFormControl()
        {
            foreach (ControlDefine cdef in Define.Controls)
            {
                // Only container definitions with Parent_ID 0 are passed to
                // EditWrapperService.Build; this method builds no other definitions directly.
                if (cdef.IsContainer && cdef.Parent_ID == 0)
                    EditWrapperService.Build(cdef, this, null);
            }
        }

        protected override void AfterLoadControl()
        {
            base.AfterLoadControl();

            if (Define != null)
                this.Text = Define.Form_Title + "--帮助";

            // With a format, column setup is deferred to the tree's AfterLoadFormat handler;
            // without one, the columns are set at once.
            if (HasFormat)
                QryTree.AfterLoadFormat += new Action<IUnit>(QryTree_AfterLoadFormat);
            else
                SetTreeColumnEditable();
        }

        void QryTree_AfterLoadFormat(IUnit obj)
        {
            SetTreeColumnEditable();

            // The MultiSelect setter writes to the tree only when the value changes, so this line
            // pushes the stored value onto the tree again after the format has loaded.
            QryTree.OptionsSelection.MultiSelect = MultiSelect;
        }

        #region 布局

        /// <summary>
        /// If no field implements ISupportSelect.IsSelect, name is empty, and every column becomes
        /// read-only unless a column's FieldName is also empty.
        /// </summary>
        private void SetTreeColumnEditable()
        {
            // If any link in this chain is null, the columns keep their current edit settings.
            if (QryTree != null && QryTree.EditWrapper != null && QryTree.EditWrapper.Define != null &&
                QryTree.EditWrapper.Define.Table != null && QryTree.EditWrapper.Define.Table.Table != null)
            {
                FieldDefine fdef = QryTree.EditWrapper.Define.Table.Table.GetFieldByInterface(
                    "ISupportSelect", "IsSelect", false);

                string name = (fdef == null ? string.Empty : fdef.Field_Name);

                foreach (DevExpress.XtraTreeList.Columns.TreeListColumn column in QryTree.Columns)
                {
                    if (column.FieldName == name)
                        column.OptionsColumn.AllowEdit = true;
                    else
                        column.OptionsColumn.AllowEdit = false;
                }
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            this.SetMainLayout(this.mainLayout);
        }

        protected override IUnit GetMainLayout()
        {
            return this.mainLayout;
        }

        #endregion

        #region 外部接口

        public override bool ShowForm()
        {
            return ShowForm(TFormStyle.对话);
        }

        private void BtnRelation_Click(object sender, EventArgs e)
        {
            RelationEdit();
        }

        /// <summary>
        /// Takes the first primary-key column of the default bind source. If mdField.Relation
        /// returns true, the dialog is simply cancelled. Otherwise the main table's referenced form
        /// is opened, filtered on key equals the current row's value (null when there is no row).
        /// </summary>
        protected virtual void RelationEdit()
        {
            TableDefine tdef = Entity.Define.MainTable;

            DataRow row = this.defaultBindSource.Row;

            MDField mdField = this.defaultBindSource.Table.PrimaryKey[0] as MDField;
            // A key column that is not an MDField ends the method with no effect.
            if (mdField == null) return;

            if (!mdField.Relation(mdField, row))
            {
                object objValue = row == null ? null : row[mdField];

                FormDefine toFdef = tdef.GetRefForm();
                if (toFdef == null) return;

                IBaseMDForm form = FormService.Build(toFdef, true, null);

                string pk = mdField.TDefine.Field_Name;

                TFormStyle formStyle = FormService.GetFormStyle(toFdef);
                // When the active form is modal, a 弹窗 target is shown as a modal 对话 instead.
                if (formStyle == TFormStyle.弹窗 && WorkbenchService.ActiveMDForm.AsForm.Modal)
                    formStyle = TFormStyle.对话;

                form.Entity.Open(new TWhereInfo(pk, TWhereOperator.Equal, objValue));

                // For a 弹窗 the seek dialog is cancelled first, so it closes while the other form
                // stays open without blocking.
                if (formStyle == TFormStyle.弹窗)
                    this.DialogResult = DialogResult.Cancel;

                switch (formStyle)
                {
                    case TFormStyle.对话:
                    case TFormStyle.向导:
                        form.ShowModal();
                        break;
                    case TFormStyle.弹窗:
                        form.ShowForm(formStyle);
                        break;
                }
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        public TBindSource BindSource
        {
            get { return this.DefaultBindSource; }
        }

        public bool MultiSelect
        {
            get { return this.isMultiSelect; }
            set
            {
                if (this.isMultiSelect != value)
                {
                    this.isMultiSelect = value;
                    this.QryTree.OptionsSelection.MultiSelect = value;
                }
            }
        }

        public DataRow[] SelectedRows
        {
            get
            {
                // In single-select mode the result is always a one-element array holding the
                // focused row.
                if (!this.MultiSelect)
                    return new DataRow[] { this.QryTree.FocusedDataRow };
                else
                {
                    System.Collections.Generic.List<DataRow> rows = new System.Collections.Generic.List<DataRow>();
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in this.QryTree.Selection)
                    {
                        DataRowView drv = this.QryTree.GetDataRecordByNode(node) as DataRowView;
                        // Nodes whose record is not a DataRowView are skipped, so the array can be
                        // shorter than the selection.
                        if (drv != null)
                            rows.Add(drv.Row);
                    }
                    return rows.ToArray();
                }
            }
        }

        public void SetSeekText(string SeekField, string SeekValue)
        {
            this.DefaultBindSource.Locate(SeekField, SeekValue);
        }

        protected override void FirstLoad()
        {
            base.FirstLoad();
        }

        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            switch (msg.Msg)
            {
                // LParam packs the screen x in its low 16 bits and y in the high 16 bits. For
                // example, 0x00C80064 gives x = 100 and y = 200. A value of -1 falls back to a
                // point near the top centre. The message is not passed to base, so the default
                // non-client right-click handling is replaced by the form popup.
                case WinProc.WM_NCRBUTTONDOWN:
                    {
                        Point position;
                        int xy = msg.LParam.ToInt32();
                        if (xy == -1)
                            position = new Point(this.Width / 2, this.Top + 2);
                        else
                            position = this.PointToClient(new Point((xy & 0x0000FFFF), (xy >> 16)));

                        // Both branches yield a point that is converted here to screen coordinates
                        // for the popup.
                        position = this.PointToScreen(position);

                        MenuPopupService.ShowFormPopup(this, position);

                        break;
                    }
                default:
                    base.WndProc(ref msg);
                    break;
            }
        }
        #endregion

        #region 窗口事件
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The designer turns off AllowExpandOnDblClick, so a double-click accepts the row without
        /// also toggling the node.
        /// </summary>
        private void QryTree_DoubleClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
