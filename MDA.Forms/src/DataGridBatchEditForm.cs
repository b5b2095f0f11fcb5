/*
 * Builds a small dialog for writing one set of values into many records of another grid view. At
 * construction it reads the caller view's selected cells, or its focused cell when none are
 * selected, into a DataTable of field name, caption and new value, and keeps each field's MDField
 * in a dictionary keyed by field name. The user edits the new values in the dialog's own grid and
 * then steps through the caller view's records. Previous and Next move focus and write the values
 * into the newly focused record, Skip moves without writing, and All writes into every data row.
 * Each write is gated by MDField.CheckEditing and converted by ParseValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using Welroren.MDA.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;

namespace Welroren.MDA.Forms
{
    public class DataGridBatchEditForm : XtraForm
    {
        private DevExpress.XtraGrid.GridControl tmdGridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView tGridView1;
        private MDButton btnPrevious;
        private MDButton btnNext;
        private MDButton btnSkip;
        private MDButton btnAll;
        private MDButton btnClose;
        /// <summary>
        /// Direction flag shared by the navigation buttons: Skip moves backward when it is true and
        /// forward when it is false. Example: with RowCount 5, Next landing on handle 4 sets it, so
        /// Skip steps back to 3, and it stays true while the handle is above 0.
        /// </summary>
        private bool movePreviour = false;
        /// <summary>
        /// The caller's view; every selection read and every value write targets this view, not
        /// tGridView1.
        /// </summary>
        private GridView mainView;
        /// <summary>
        /// One row per field to change; FieldValue is typed object so any entry is accepted until
        /// ParseValue converts it.
        /// </summary>
        private DataTable table;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Create on 2010/7/1,ColumnName,MDField
        /// </summary>
        private Dictionary<string, MDField> fields = new Dictionary<string, MDField>();

        /// <summary>
        /// Create on 2010/6/19, 数据批量编辑器
        /// </summary>
        /// <param name="view"></param>
        public DataGridBatchEditForm(GridView view)
        {
            // Must be set before IniTable runs, because building the table reads this view's
            // selection and focus.
            mainView = view;
            //设置数据源
            InitializeComponent();
            IniTable();
        }


        #region Windows 窗体设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridBatchEditForm));
            this.tmdGridControl1 = new DevExpress.XtraGrid.GridControl();
            this.tGridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnPrevious = new Welroren.MDA.Forms.MDButton();
            this.btnNext = new Welroren.MDA.Forms.MDButton();
            this.btnSkip = new Welroren.MDA.Forms.MDButton();
            this.btnAll = new Welroren.MDA.Forms.MDButton();
            this.btnClose = new Welroren.MDA.Forms.MDButton();
            ((System.ComponentModel.ISupportInitialize)(this.tmdGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // tmdGridControl1
            // 
            this.tmdGridControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tmdGridControl1.Location = new System.Drawing.Point(0, 0);
            this.tmdGridControl1.MainView = this.tGridView1;
            this.tmdGridControl1.Name = "tmdGridControl1";
            this.tmdGridControl1.Size = new System.Drawing.Size(318, 174);
            this.tmdGridControl1.TabIndex = 0;
            this.tmdGridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.tGridView1});
            // 
            // tGridView1
            // 
            this.tGridView1.GridControl = this.tmdGridControl1;
            this.tGridView1.Name = "tGridView1";
            this.tGridView1.OptionsView.ShowGroupPanel = false;
            // 
            // btnPrevious
            // 
            this.btnPrevious.FocusOnMouseDown = true;
            this.btnPrevious.FuncClient = null;
            this.btnPrevious.Location = new System.Drawing.Point(11, 180);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(58, 23);
            this.btnPrevious.TabIndex = 1;
            this.btnPrevious.Text = "前笔(&P)";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.FocusOnMouseDown = true;
            this.btnNext.FuncClient = null;
            this.btnNext.Location = new System.Drawing.Point(75, 180);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(56, 23);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "下笔(&N)";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnSkip
            // 
            this.btnSkip.FocusOnMouseDown = true;
            this.btnSkip.FuncClient = null;
            this.btnSkip.Location = new System.Drawing.Point(137, 180);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(54, 23);
            this.btnSkip.TabIndex = 3;
            this.btnSkip.Text = "跳过(&K)";
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // 
            // btnAll
            // 
            this.btnAll.FocusOnMouseDown = true;
            this.btnAll.FuncClient = null;
            this.btnAll.Location = new System.Drawing.Point(197, 180);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(50, 23);
            this.btnAll.TabIndex = 4;
            this.btnAll.Text = "全部(&A)";
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnClose
            // 
            this.btnClose.FocusOnMouseDown = true;
            this.btnClose.FuncClient = null;
            this.btnClose.Location = new System.Drawing.Point(253, 180);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(53, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // DataGridBatchEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 213);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.tmdGridControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataGridBatchEditForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量修改";
            ((System.ComponentModel.ISupportInitialize)(this.tmdGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// 表格数据
        /// </summary>
        /// <param name="Table"></param>
        private void SetTableData(DataTable Table)
        {
            // One table row is added per selected cell, so two cells in one column give two rows
            // with the same FieldName; writers apply rows in table order, so the later value is
            // the one left in the record.
            GridCell[] selectedCells = mainView.GetSelectedCells();
            // The view's DataSource must be a TBindSource; its Table.Fields supplies the MDField
            // for each column.
            TBindSource g = mainView.DataSource as TBindSource;
            MDField field = null;
            DataRow row = null;
            if (selectedCells.Length == 0)
            {
                DataRow row2 = Table.NewRow();
                field = g.Table.Fields[mainView.FocusedColumn.FieldName];
                row = mainView.GetDataRow(mainView.FocusedRowHandle);
                row2["FieldName"] = mainView.FocusedColumn.FieldName;
                row2["FieldCaption"] = mainView.FocusedColumn.Caption;
                // Starts from AsText of the record owning the cell, so the editor opens with the
                // current value.
                row2["FieldValue"] = field.AsText(row);
                fields.Add(mainView.FocusedColumn.FieldName, field);
                Table.Rows.Add(row2);
                return;
            }
            for (int i = 0; i < selectedCells.Length; i++)
            {
                DataRow row3 = Table.NewRow();
                string fieldName = selectedCells[i].Column.FieldName;
                field = g.Table.Fields[fieldName];
                row = mainView.GetDataRow(selectedCells[i].RowHandle);
                row3["FieldName"] = fieldName;
                row3["FieldCaption"] = selectedCells[i].Column.Caption;
                row3["FieldValue"] = field.AsText(row);
                // Indexer assignment lets several cells share a field without a duplicate-key
                // exception.
                fields[selectedCells[i].Column.FieldName] = field;
                Table.Rows.Add(row3);
            }
        }
        private void IniTable()
        {
            // The table is filled before binding, and grid columns are looked up by name only
            // after binding, since they are generated from the table's columns.
            table = new DataTable();
            table.RemotingFormat = SerializationFormat.Binary;
            table.Columns.Add("FieldName", typeof(string));
            table.Columns.Add("FieldCaption", typeof(string)).Caption = "修改栏位";
            table.Columns.Add("FieldValue", typeof(object)).Caption = "修改后值";
            SetTableData(table);
            tmdGridControl1.DataSource = table;
            // FieldName stays in the table as the lookup key but is hidden; only the value column
            // is editable.
            tGridView1.Columns["FieldCaption"].Caption = "修改栏位";
            tGridView1.Columns["FieldCaption"].OptionsColumn.AllowEdit = false;
            tGridView1.Columns["FieldValue"].Caption = "修改后值";
            tGridView1.Columns["FieldName"].Visible = false;
        }


        #region Form
        /// <summary>
        /// 前笔事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // Moves first, then writes into the record it lands on, not the one left behind.
            mainView.MovePrev();
            EditCurrentGridView();
            // Previous stays enabled only while focus is past handle 0.
            movePreviour = mainView.FocusedRowHandle > 0;
            btnPrevious.Enabled = movePreviour;
            btnNext.Enabled = true;
        }
        /// <summary>
        /// 下笔事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            mainView.MoveNext();
            EditCurrentGridView();
            // True only on the last row; that disables Next and turns Skip backward.
            movePreviour = mainView.FocusedRowHandle == mainView.RowCount - 1;
            btnPrevious.Enabled = true;
            btnNext.Enabled = !movePreviour;
        }
        /// <summary>
        /// 跳过事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSkip_Click(object sender, EventArgs e)
        {
            // Moves in the current direction without writing, then recomputes the flag as Previous
            // or Next would.
            if (movePreviour)
            {
                mainView.MovePrev();
                movePreviour = mainView.FocusedRowHandle > 0;
            }
            else
            {
                mainView.MoveNext();
                movePreviour = mainView.FocusedRowHandle == mainView.RowCount - 1;
            }
            // Both buttons follow the actual position, enabling each whenever a move that way is
            // possible.
            btnPrevious.Enabled = mainView.FocusedRowHandle > 0;
            btnNext.Enabled = mainView.FocusedRowHandle < mainView.RowCount - 1;
        }
        /// <summary>
        /// 应用所有
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAll_Click(object sender, EventArgs e)
        {
            // Walks data rows from the last index down to 0, writing every table row into each,
            // independent of focus.
            for (int i = mainView.DataRowCount - 1; i >= 0; i--)
            {
                foreach (DataRow row in table.Rows)
                {
                    string Fieldname = TConvert.ToString(row["Fieldname"]);
                    GridColumn gridColumn = mainView.Columns[Fieldname];
                    MDField item = null;
                    // Read fresh per record because ParseValue converts it in place through ref,
                    // so each call starts from the entered value.
                    object obj = row["FieldValue"];
                    if (fields.TryGetValue(Fieldname, out item))
                    {
                        DataRow ddrr = mainView.GetDataRow(i);
                        // Records where CheckEditing returns false are left unchanged.
                        if (item.CheckEditing(item.Table.DefaultSource, ddrr, false))
                        {
                            item.ParseValue(mainView, ddrr, item.DataType, ref obj);
                            ddrr[Fieldname] = obj;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 修改当前的GridView
        /// </summary>
        private void EditCurrentGridView()
        {
            EditCurrentGridView(true);
        }

        private void EditCurrentGridView(bool isEdit)
        {
            DataRow row;
            GridColumn column;
            MDField item = null;
            object objValue;
            // Fields missing from the dictionary are skipped; the others are written into the
            // focused record when CheckEditing allows.
            foreach (DataRow item2 in table.Rows)
            {
                string fieldname = TConvert.ToString(item2["Fieldname"]);
                column = mainView.Columns[fieldname];
                row = mainView.GetDataRow(mainView.FocusedRowHandle);
                item = null;
                objValue = item2["FieldValue"];
                if (this.fields.TryGetValue(fieldname, out item) && item.CheckEditing(item.Table.DefaultSource, row, false))
                {
                    item.ParseValue(this.mainView, row, item.DataType, ref objValue);
                    row[fieldname] = objValue;
                }
            }
        }
        #endregion
    }
}
