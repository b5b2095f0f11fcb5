/*
 * Gives a small tool window that reorders the selected rows of an MDGridControl by rewriting an
 * integer order column rather than moving rows. Each button first makes the grid sort by that
 * column alone, then finds rows' positions in the bound DataView by key and swaps or shifts order
 * values between positions. Before any value changes the master binding source, when there is one,
 * gets Edit called on it, and afterwards the view is refreshed. Moving up or down also reselects
 * the moved rows and shifts focus; renumbering gives the rows 1 to n in their current order.
 */
namespace Welroren.MDA.Forms
{
    using System;
    using System.Windows.Forms;
    using System.Data;
    using Welroren.MDA.Utils;

    /// <summary>
    ///  表格录入移动窗口[层次:表示层,公开类,服务器,界面定制]
    /// </summary>
    public class DataGridRecMoveForm : Form
    {
        #region 字段
        
        private MDGridControl _FGrid;
        /// <summary>
        /// Integer column whose values define the row order; every button only rewrites values in
        /// this column.
        /// </summary>
        private string _NoFieldName;
        /// <summary>
        /// Column passed to Locate to find a row's current position in the bound view.
        /// </summary>
        private string _KeyFieldName;
        private MDButton btnMoveUp;
        private MDButton btnMoveDown;
        private MDButton btnClose;
        private MDButton btnCenter;
        private MDButton btnToTop;
        private MDButton tToBottom;
        private MDButton btnSort;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 构造&析构
        /// <summary>
        /// 记录移动窗口构造
        /// </summary>
        /// <param name="grid">表格控件</param>
        /// <param name="NoFieldName">次序字段名称</param>
        /// <param name="KeyFieldName">主键字段名称</param>
        public DataGridRecMoveForm(MDGridControl grid, string NoFieldName, string KeyFieldName)
        {
            InitializeComponent();
            this._FGrid = grid;
            this._NoFieldName = NoFieldName;
            this._KeyFieldName = KeyFieldName;
            // Several rows are moved at once, so row multi-selection is switched on; the cast
            // below takes the main view to be a GridView.
            if (!_FGrid.MainView.OptionsSelection.MultiSelect)
                _FGrid.MainView.OptionsSelection.MultiSelect = true;

            DevExpress.XtraGrid.Views.Grid.GridView gridView = (_FGrid.MainView as DevExpress.XtraGrid.Views.Grid.GridView);
            if (gridView.OptionsSelection.MultiSelectMode != DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.RowSelect)
                gridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.RowSelect;
        }
        #endregion


        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            System.Data.DataRow[] dataRowArray = _FGrid.SelectedDataRows;
            if (dataRowArray.Length <= 0)
                return;
            // Focus is read before InitGridSort may re-sort the grid.
            int focusedRowHandle = this._FGrid.MainView.FocusedRowHandle;
            InitGridSort();

            System.Data.DataRow dataRow1 = (System.Data.DataRow)null;
            int index1 = -1;
            int num = 0;

            if (this._FGrid.BindSource.MasterSource != null)
                this._FGrid.BindSource.MasterSource.Edit();

            foreach (System.Data.DataRow dataRow2 in dataRowArray)
            {
                index1 = this._FGrid.BindSource.Locate(this._KeyFieldName, dataRow2[this._KeyFieldName]);
                // Swaps order values with the row just above in the view, unless this row is first
                // or that row is selected too; e.g. orders 1, 2, 3 with the third row selected
                // give it 2 and the second row 3.
                if (index1 > 0 && Array.IndexOf(dataRowArray, this._FGrid.BindSource.DataView[index1 - 1].Row) < 0)
                {
                    dataRow1 = this._FGrid.BindSource.DataView[index1 - 1].Row;
                    num = dataRow1[this._NoFieldName].ToInt();
                    dataRow1[this._NoFieldName] = dataRow2[this._NoFieldName];
                    dataRow2[this._NoFieldName] = num;
                }
            }

            this._FGrid.MainView.RefreshData();
            this._FGrid.MainView.ClearSelection();
            // The rows are found again after the refresh and the same ones are selected anew.
            foreach (System.Data.DataRow dataRow2 in dataRowArray)
                this._FGrid.MainView.SelectRow(this._FGrid.MainView.GetRowHandle(this._FGrid.BindSource.Locate(dataRow2)));
            // Focus goes up one only when it was below the top row.
            if (focusedRowHandle <= 0)
                return;
            this._FGrid.MainView.FocusedRowHandle = focusedRowHandle - 1;
        }

        /// <summary>
        /// 初始化表格排序
        /// </summary>
        private void InitGridSort()
        {
            // Already sorted by the order column alone, as Equal judges: view positions then
            // follow order values, which every move relies on.
            if ((this._FGrid.MainView.SortedColumns.Count == 1) && this._FGrid.MainView.SortedColumns[0].FieldName.Equal(this._NoFieldName))
                return;
            // Changing the sort loses the selection, so the selected rows are saved first and
            // selected again afterwards.
            System.Data.DataRow[] dataRowArray = this._FGrid.SelectedDataRows;
            this._FGrid.SortFields = this._NoFieldName;
            this._FGrid.MainView.ClearSelection();
            foreach (System.Data.DataRow dataRow in dataRowArray)
                this._FGrid.MainView.SelectRow(this._FGrid.MainView.GetRowHandle(this._FGrid.BindSource.Locate(dataRow)));
        }


        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            System.Data.DataRow[] dataRowArray = this._FGrid.SelectedDataRows;
            if (dataRowArray.Length <= 0)
                return;
            int focusedRowHandle = this._FGrid.MainView.FocusedRowHandle;
            InitGridSort();

            System.Data.DataRow dataRow1 = (System.Data.DataRow)null;
            System.Data.DataRow dataRow2 = (System.Data.DataRow)null;
            int index1 = -1;
            int num = 0;

            if (this._FGrid.BindSource.MasterSource != null)
                this._FGrid.BindSource.MasterSource.Edit();

            // Walks the selection from last to first so the lower rows of a block move before the
            // ones above them; a row swaps with the one just below unless it is last or that row
            // is selected too.
            for (int index2 = dataRowArray.Length - 1; index2 >= 0; --index2)
            {
                dataRow1 = dataRowArray[index2];
                index1 = this._FGrid.BindSource.Locate(this._KeyFieldName, dataRow1[this._KeyFieldName]);
                if (index1 < this._FGrid.BindSource.DataView.Count - 1 && Array.IndexOf(dataRowArray, this._FGrid.BindSource.DataView[index1 + 1].Row) < 0)
                {
                    dataRow2 = this._FGrid.BindSource.DataView[index1 + 1].Row;
                    num = dataRow2[this._NoFieldName].ToInt();
                    dataRow2[this._NoFieldName] = dataRow1[this._NoFieldName];
                    dataRow1[this._NoFieldName] = num;
                }
            }

            this._FGrid.MainView.RefreshData();
            this._FGrid.MainView.ClearSelection();
            foreach (System.Data.DataRow dataRow3 in dataRowArray)
                this._FGrid.MainView.SelectRow(this._FGrid.MainView.GetRowHandle(this._FGrid.BindSource.Locate(dataRow3)));
            // Focus moves down one whenever some row was focused.
            if (focusedRowHandle < 0)
                return;
            this._FGrid.MainView.FocusedRowHandle = focusedRowHandle + 1;
        }

        private void btnCenter_Click(object sender, EventArgs e)
        {
            System.Data.DataRow[] dataRowArray = this._FGrid.SelectedDataRows;
            if (dataRowArray.Length <= 0)
                return;
            int num1 = this._FGrid.MainView.FocusedRowHandle;
            InitGridSort();

            System.Data.DataRow dataRow1 = (System.Data.DataRow)null;
            int num2 = -1;
            // Position of the first selected row; each other selected row is pulled to the
            // position just after it, one at a time.
            int index1 = this._FGrid.BindSource.Locate(this._KeyFieldName, dataRowArray[0][this._KeyFieldName]);

            if (this._FGrid.BindSource.MasterSource != null)
                this._FGrid.BindSource.MasterSource.Edit();

            for (int index2 = 1; index2 < dataRowArray.Length; ++index2)
            {
                dataRow1 = dataRowArray[index2];
                num2 = this._FGrid.BindSource.Locate(this._KeyFieldName, dataRow1[this._KeyFieldName]);
                int num3 = dataRow1[this._NoFieldName].ToInt();
                int num4 = -1;
                // Rows between the anchor and this row each take the order value of the row below,
                // starting from this row's own value, and this row ends with the value that sat
                // just after the anchor; e.g. orders 1 to 5 with rows at positions 0 and 3
                // selected give the moved row 2 and the rows that held 2 and 3 the values 3 and 4.
                for (int index3 = num2 - 1; index3 > index1; --index3)
                {
                    num4 = this._FGrid.BindSource.DataView[index3].Row[this._NoFieldName].ToInt();
                    this._FGrid.BindSource.DataView[index3].Row[this._NoFieldName] = num3;
                    num3 = num4;
                }
                // num4 stays -1 when the inner loop does not run, as for a row already just after
                // the anchor, and then its value is kept.
                if (num4 >= 0)
                    dataRow1[this._NoFieldName] = num4;
                // The next selected row goes one position lower.
                ++index1;
            }
            this._FGrid.MainView.RefreshData();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnToTop_Click(object sender, EventArgs e)
        {
            System.Data.DataRow[] dataRowArray = this._FGrid.SelectedDataRows;
            if (dataRowArray.Length <= 0)
                return;
            int num1 = this._FGrid.MainView.FocusedRowHandle;
            InitGridSort();

            System.Data.DataRow dataRow = (System.Data.DataRow)null;
            int num2 = -1;
            // Last position filled at the top; -1 means none yet, so the first selected row goes
            // to position 0.
            int num5 = -1;

            if (this._FGrid.BindSource.MasterSource != null)
                this._FGrid.BindSource.MasterSource.Edit();

            for (int index = 0; index < dataRowArray.Length; ++index)
            {
                dataRow = dataRowArray[index];
                num2 = this._FGrid.BindSource.Locate(this._KeyFieldName, dataRow[this._KeyFieldName]);
                int num3 = dataRow[this._NoFieldName].ToInt();
                int num4 = -1;
                // Each row from just above this one down to num5 + 1 takes the order value of the
                // row below, and this row takes the value that was at num5 + 1; e.g. orders 1 to 4
                // with the third row selected give it 1 and the first two rows 2 and 3.
                for (int index2 = num2 - 1; index2 > num5; --index2)
                {
                    num4 = this._FGrid.BindSource.DataView[index2].Row[this._NoFieldName].ToInt();
                    this._FGrid.BindSource.DataView[index2].Row[this._NoFieldName] = num3;
                    num3 = num4;
                }
                if (num4 >= 0)
                    dataRow[this._NoFieldName] = num4;
                ++num5;
            }
            this._FGrid.MainView.RefreshData();
        }


        private void tToBottom_Click(object sender, EventArgs e)
        {
            System.Data.DataRow[] dataRowArray = this._FGrid.SelectedDataRows;
            if (dataRowArray.Length <= 0)
                return;
            InitGridSort();

            System.Data.DataRow dataRow = (System.Data.DataRow)null;
            int num1 = -1;
            // count marks the end of the part not yet filled from the bottom; each placed row
            // lowers it by one.
            int count = this._FGrid.BindSource.DataView.Count;

            if (this._FGrid.BindSource.MasterSource != null)
                this._FGrid.BindSource.MasterSource.Edit();

            // Walks the selection from last to first so the lowest selected row takes the bottom
            // slot and the ones above it land just before it.
            for (int index1 = dataRowArray.Length; index1 > 0; --index1)
            {
                dataRow = dataRowArray[index1 - 1];
                num1 = this._FGrid.BindSource.Locate(this._KeyFieldName, dataRow[this._KeyFieldName]);
                int num2 = dataRow[this._NoFieldName].ToInt();
                int num3 = -1;
                // The loop starts at the row itself, rewriting its own value unchanged, then each
                // following row takes the value of the one before it; e.g. orders 1 to 4 with the
                // second row selected give it 4 and the last two rows 2 and 3.
                for (int index2 = num1; index2 < count; ++index2)
                {
                    num3 = this._FGrid.BindSource.DataView[index2].Row[this._NoFieldName].ToInt();
                    this._FGrid.BindSource.DataView[index2].Row[this._NoFieldName] = num2;
                    num2 = num3;
                }
                if (num3 >= 0)
                    dataRow[this._NoFieldName] = num3;
                --count;
            }
            this._FGrid.MainView.RefreshData();
        }



        private void btnSort_Click(object sender, EventArgs e)
        {
            if (this._FGrid.BindSource.MasterSource != null)
                this._FGrid.BindSource.MasterSource.Edit();
            // Sorts the bound view itself by the order column and numbers its rows 1 to n in that
            // order; e.g. values 2, 5, 5, 9 become 1, 2, 3, 4.
            this._FGrid.BindSource.DataView.Sort = this._NoFieldName;
            for (int index = 0; index < this._FGrid.BindSource.DataView.Count; ++index)
                this._FGrid.BindSource.DataView[index][this._NoFieldName] = (object)(index + 1);
            this._FGrid.MainView.RefreshData();
        }

        #region Initialize
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose call, not from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法，不能使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
            this.btnMoveUp = new Welroren.MDA.Forms.MDButton();
            this.btnMoveDown = new Welroren.MDA.Forms.MDButton();
            this.btnClose = new Welroren.MDA.Forms.MDButton();
            this.btnCenter = new Welroren.MDA.Forms.MDButton();
            this.btnToTop = new Welroren.MDA.Forms.MDButton();
            this.tToBottom = new Welroren.MDA.Forms.MDButton();
            this.btnSort = new Welroren.MDA.Forms.MDButton();
            this.SuspendLayout();
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.FocusOnMouseDown = true;
            this.btnMoveUp.FuncClient = null;
            this.btnMoveUp.Location = new System.Drawing.Point(29, 41);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(62, 23);
            this.btnMoveUp.TabIndex = 0;
            this.btnMoveUp.Text = "上移↑";
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.FocusOnMouseDown = true;
            this.btnMoveDown.FuncClient = null;
            this.btnMoveDown.Location = new System.Drawing.Point(29, 101);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(62, 23);
            this.btnMoveDown.TabIndex = 1;
            this.btnMoveDown.Text = "下移↓";
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FocusOnMouseDown = true;
            this.btnClose.FuncClient = null;
            this.btnClose.Location = new System.Drawing.Point(29, 193);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(62, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "退出X";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCenter
            // 
            this.btnCenter.FocusOnMouseDown = true;
            this.btnCenter.FuncClient = null;
            this.btnCenter.Location = new System.Drawing.Point(29, 72);
            this.btnCenter.Name = "btnCenter";
            this.btnCenter.Size = new System.Drawing.Size(62, 23);
            this.btnCenter.TabIndex = 3;
            this.btnCenter.Text = "集中?";
            this.btnCenter.Click += new System.EventHandler(this.btnCenter_Click);
            // 
            // btnToTop
            // 
            this.btnToTop.FocusOnMouseDown = true;
            this.btnToTop.FuncClient = null;
            this.btnToTop.Location = new System.Drawing.Point(29, 12);
            this.btnToTop.Name = "btnToTop";
            this.btnToTop.Size = new System.Drawing.Size(62, 23);
            this.btnToTop.TabIndex = 2;
            this.btnToTop.Text = "置顶T";
            this.btnToTop.Click += new System.EventHandler(this.btnToTop_Click);
            // 
            // tToBottom
            // 
            this.tToBottom.FocusOnMouseDown = true;
            this.tToBottom.FuncClient = null;
            this.tToBottom.Location = new System.Drawing.Point(29, 130);
            this.tToBottom.Name = "tToBottom";
            this.tToBottom.Size = new System.Drawing.Size(62, 23);
            this.tToBottom.TabIndex = 2;
            this.tToBottom.Text = "置底B";
            this.tToBottom.Click += new System.EventHandler(this.tToBottom_Click);
            // 
            // btnSort
            // 
            this.btnSort.FocusOnMouseDown = true;
            this.btnSort.FuncClient = null;
            this.btnSort.Location = new System.Drawing.Point(29, 159);
            this.btnSort.Name = "btnSort";
            this.btnSort.Size = new System.Drawing.Size(62, 23);
            this.btnSort.TabIndex = 1;
            this.btnSort.Text = "重排";
            this.btnSort.Click += new System.EventHandler(this.btnSort_Click);
            // 
            // DataGridRecMoveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(116, 239);
            this.Controls.Add(this.btnCenter);
            this.Controls.Add(this.tToBottom);
            this.Controls.Add(this.btnToTop);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSort);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataGridRecMoveForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "记录移动";
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
