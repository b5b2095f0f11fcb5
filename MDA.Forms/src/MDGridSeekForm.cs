/*
 * Shows rows in a grid so the user can pick one or several of them, and returns them through
 * SelectedRows once the dialog closes with OK. OK comes from the confirm button or a double-click
 * on the grid, and Cancel comes from the cancel button. The form's controls are built from the
 * top-level container defines in Define. After loading, every grid column is read-only except the
 * select field, and MultiSelect is copied into the grid view. The edit button opens the form
 * referenced by the focused row's primary key, and a right-click on the title bar area opens a
 * popup menu.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 基于网格界面的选择窗口
    /// </summary>
    public partial class MDGridSeekForm : MDBaseForm, ISeekForm
    {
        #region 生成器
        /// <summary>
        /// 生成器
        /// </summary>
        public MDGridSeekForm()
        {
            InitializeComponent();
        }
        #endregion

        #region 重载
        /// <summary>
        /// 是否需要自动更新 Alarm
        /// </summary>
        protected override bool IsAlarmUpdate
        {
            // Returns false, so the base form's automatic Alarm update is switched off for this
            // dialog.
            get { return false; }
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="value">标题值</param>
        protected override void SetCaption(string value)
        {
            base.SetCaption(value);
            // When Define is null the base caption is kept; otherwise the form title gets "--选择"
            // appended.
            if (Define != null) this.Text = Define.Form_Title + "--选择";
        }

        /// <summary>
        /// 加载控件
        /// </summary>

        protected override void LoadFormControl()
        {
            // Define.Controls is read without a null check, so Define must be set before this
            // runs.
            foreach (ControlDefine define in Define.Controls)
            {
                // Only containers with Parent_ID 0 are handed to Build here; the loop skips every
                // other define.
                if (define.IsContainer && define.Parent_ID == 0)
                    EditWrapperService.Build(define, this, null);
            }
        }

        /// <summary>
        /// 加载控件后
        /// </summary>
        protected override void AfterLoadControl()
        {
            base.AfterLoadControl();
            // With a format, column editability and MultiSelect are applied in the AfterLoadFormat
            // handler; without one, only column editability is applied, right now.
            if (HasFormat) MainGrid.AfterLoadFormat += MainGrid_AfterLoadFormat;
            else SetGridColumnEditable();
        }

        /// <summary>
        /// 网格加载格式化后
        /// </summary>
        /// <param name="obj"></param>
        private void MainGrid_AfterLoadFormat(IUnit obj)
        {
            SetGridColumnEditable();
            (MainGrid.MainView as MDGridView).OptionsSelection.MultiSelect = MultiSelect;
        }

        /// <summary>
        /// 设置网格列只读
        /// </summary>
        private void SetGridColumnEditable()
        {
            // If any link in this chain is null, the columns are left untouched.
            if (MainGrid != null && MainGrid.MainView != null && MainGrid.EditWrapper != null && MainGrid.EditWrapper.Define != null && MainGrid.EditWrapper.Define.Table != null && MainGrid.EditWrapper.Define.Table.Table != null)
            {
                // Looks up the field that implements IsSelect of ISupportSelect; with no such
                // field the name becomes empty.
                FieldDefine selectField = MainGrid.EditWrapper.Define.Table.Table.GetFieldByInterface("ISupportSelect", "IsSelect", false);
                string selectFieldName = selectField == null ? string.Empty : selectField.Field_Name;

                foreach (DevExpress.XtraGrid.Columns.GridColumn col in MainGrid.MainView.Columns)
                {
                    // With a select field named "IsSelect", that column alone stays editable; with
                    // an empty name, only a column whose FieldName is also empty would be
                    // editable.
                    if (col.FieldName == selectFieldName)
                        col.OptionsColumn.AllowEdit = true;
                    else
                        col.OptionsColumn.AllowEdit = false;
                }
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            SetMainLayout(MainLayout);
        }

        /// <summary>
        /// 关系编辑
        /// </summary>
        private void BtnRelation_Click(object sender, EventArgs e)
        {
            RelationEdit();
        }

        /// <summary>
        /// 关系编辑
        /// </summary>
        protected virtual void RelationEdit()
        {
            TableDefine mainTableDef = Entity.Define.MainTable;
            DataRow row = defaultBindSource.Row;
            MDField mdPK = null;
            // Only a single-column primary key is used; a key with no columns or several leaves
            // mdPK null and the method returns.
            if (defaultBindSource.Table.PrimaryKey.Length == 1)
                mdPK = defaultBindSource.Table.PrimaryKey[0] as MDField;

            if (mdPK == null)
            {
                return;
            }

            // If Relation returns true the dialog just cancels; otherwise the referenced form is
            // opened, filtered to this row's key value.
            if (!mdPK.Relation(mdPK, row))
            {
                // With no current row the filter compares the key with null.
                object refFieldVal = row == null ? null : row[mdPK];
                FormDefine refFormDef = mainTableDef.GetRefForm();
                if (refFormDef == null) return;
                IBaseMDForm refForm = FormService.Build(refFormDef, true, null);
                string refPK = mdPK.TDefine.Field_Name;
                TFormStyle formStyle = FormService.GetFormStyle(refFormDef);
                // An MDI form cannot be opened while the active form is modal, so it falls back to
                // Modeless.
                if (formStyle == TFormStyle.MDI && WorkbenchService.ActiveMDForm.AsForm.Modal) formStyle = TFormStyle.Modeless;
                refForm.Entity.Open(new TWhereInfo(refPK, TWhereOperator.Equal, refFieldVal));
                // For MDI this dialog is cancelled before the referenced form is shown.
                if (formStyle == TFormStyle.MDI) DialogResult = DialogResult.Cancel;
                switch (formStyle)
                {
                    // Both Modeless and FormDialog styles end up shown through ShowModal.
                    case TFormStyle.Modeless:
                    case TFormStyle.FormDialog:
                        refForm.ShowModal();
                        break;
                    case TFormStyle.MDI:
                        refForm.ShowForm(formStyle);
                        break;
                }
            }
            else
                DialogResult = DialogResult.Cancel;
        }

        protected override void FirstLoad()
        {
            base.FirstLoad();
        }
        #endregion

        #region 事件
        /// <summary>
        /// 取消
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 确认
        /// </summary>
        private void BtnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 得到主容器
        /// </summary>
        /// <returns>容器的Unit</returns>
        protected override IUnit GetMainLayout()
        {
            return this.MainLayout;
        }

        /// <summary>
        /// 返回主数控源
        /// </summary>
        public TBindSource BindSource
        {
            get
            {
                return DefaultBindSource;
            }
        }

        /// <summary>
        /// The setter pushes the value into the grid view straight away, so MainGrid must already
        /// exist.
        /// </summary>
        private bool multiSelect = false;
        /// <summary>
        /// 是否多选
        /// </summary>
        public virtual bool MultiSelect
        {
            get { return this.multiSelect; }
            set
            {
                this.multiSelect = value;
                (MainGrid.MainView as MDGridView).OptionsSelection.MultiSelect = this.multiSelect;
            }
        }
      
        /// <summary>
        ///     选取项。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public DataRow[] SelectedRows
        {
            get
            {
                // In single-select mode the result is a one-element array holding the focused row.
                if (!(MainGrid.MainView as MDGridView).OptionsSelection.MultiSelect)
                {
                    return new[] { MainGrid.FocusedRow };
                }
                else
                {
                    return MainGrid.SelectedDataRows;
                }
            }
        }

        /// <summary>
        /// 打开对话框窗口
        /// </summary>
        public override bool ShowForm()
        {
            // The search box gets focus first, then the form opens as Modeless.
            txtSearchText.Focus();
            return ShowForm(TFormStyle.Modeless);
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 设置文本框查找的值
        /// </summary>
        /// <param name="SeekField"></param>
        /// <param name="SeekValue"></param>
        public void SetSeekText(string SeekField, string SeekValue)
        {
            txtSearchText.Text = SeekValue;
            // The seek field becomes the grid's sort field.
            MainGrid.SortFields = SeekField;
        }

        /// <summary>
        /// WND处理
        /// </summary>
        /// <param name="msg">消息</param>
        protected override void WndProc(ref Message msg)
        {
            // This message is handled here and is not passed to the base WndProc.
            if (msg.Msg == WinProc.WM_NCRBUTTONDOWN)
            {
                Point point;
                // LParam packs screen coordinates, x in the low 16 bits and y in the high 16; the
                // short cast keeps negative x on multi-monitor setups, e.g. 0x00C80064 gives (100,
                // 200).
                int iLpara = msg.LParam.ToInt32();
                // For -1 a point near the top middle of the form is used instead; it is treated as
                // a client point and converted to screen coordinates like the decoded one.
                if (iLpara == -1)
                    point = new Point(Width / 2, Top + 2);
                else
                    point = PointToClient(new Point((short)(iLpara & 0xffff), iLpara >> 16));
                point = PointToScreen(point);
                MenuPopupService.ShowFormPopup(this, point);
            }
            else
                base.WndProc(ref msg);
        }
        #endregion

        /// <summary>
        /// 网格双击，确定
        /// </summary>
        private void MainGridControl_DoubleClick(object sender, EventArgs e)
        {
            // A double-click accepts the focused or selected rows, the same as OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void btnQry_Click(object sender, EventArgs e)
        {
            // The search button sends an F3 key to the text box, so searching runs the same path
            // as pressing F3 there.
            TControl.PreviewCharKey(txtSearchText, new KeyEventArgs(Keys.F3));
        }        
    }
}
