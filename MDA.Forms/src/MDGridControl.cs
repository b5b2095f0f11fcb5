/*
 * Defines the project's data grid and the interfaces its views and menus use. MDGridControl binds
 * to the source of its MDDataBind and turns editors built for its sub-controls into main-view
 * columns, recording each column's repository item. It serves form commands: seek, relate, batch
 * edit, record move, layout saving and export. Its DataSource follows the bind whenever
 * BindChanged fires, and entering the grid makes it the owner form's current unit. Column layout
 * is written as one tab-separated line per column to a per-user file and read back the same way,
 * after which AfterLoadFormat is raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    /// <summary>A grid control of the project (the views' helpers reach their grid through it).</summary>
    public interface IGrid
    {
        bool IsAllowAppendWhenPressKeyDown { get; set; }
        bool ShowRecMoveManager { get; set; }
        string RecMoveDependField { get; set; }
    }

    /// <summary>A view of an MDGridControl.</summary>
    public interface IGridView
    {
        MDGridControl MDGridControl { get; }
        MDGridViewHelper GridViewHelper { get; }
        bool GetColumnCanMerge(GridColumn Column);
    }

    /// <summary>A view that makes a column for an editor built for one of the grid's sub-controls.</summary>
    public interface ICreateColumn
    {
        GridColumn CreateColumn(IUnit unit);
    }

    /// <summary>A view's column collection that the column menu reorders and refills.</summary>
    public interface IGridColumnCollection
    {
        void SetColumnIndex(GridColumn Column, int value);
        void ClearAll();
        void AddColumn(GridColumn Column);
    }

    /// <summary>
    /// 资料表格: shows the rows of the table its DataBind names. The editors built for its
    /// sub-controls become columns of its main view (CreateEdit), each column keeping its
    /// repository item; F3/double click seek, Ctrl+F3 relate on the focused field.
    /// </summary>
    [ToolboxItem(true)]
    public class MDGridControl : GridControl, IUnit, IEditBuild, ISupportFormat, IGrid, IBatchEdit, IRecordMove
    {
        /// <summary>Image index of the row indicator header while rows are being picked (-1: none).</summary>
        public static int IndicatorUMultiSelected = -1;

        private IEditWrapper editWrapper;
        private MDDataBind dataBind;
        private Action<IUnit> afterLoadFormat;
        private bool isAllowAppendWhenPressKeyDown = true;
        /// <summary>
        /// Maps each column to the repository item built for its control. GetRepositoryItem and
        /// ModifyColumn read this map rather than the column's own editor.
        /// </summary>
        private readonly Dictionary<GridColumn, RepositoryItem> repositoryItems = new Dictionary<GridColumn, RepositoryItem>();

        public MDGridControl()
        {
            // The bind is created in the parameterless constructor so that both constructors
            // subscribe to BindChanged.
            dataBind = new MDDataBind(this);
            dataBind.BindChanged += new EventHandler(DataBind_BindChanged);
        }

        public MDGridControl(IEditWrapper editWrapper)
            : this()
        {
            this.editWrapper = editWrapper;
        }

        private void DataBind_BindChanged(object sender, EventArgs e)
        {
            // DataSource takes the bind's current source, so rebinding the table re-points the
            // grid without other calls.
            DataSource = dataBind.BindSource;
        }

        /// <summary>The grid entered becomes its form's current unit, which the form's commands act on.</summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            if (editWrapper != null && editWrapper.Owner != null)
                editWrapper.Owner.CurrentUnit = this;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEditWrapper EditWrapper
        {
            get { return editWrapper; }
            set { editWrapper = value; }
        }

        /// <summary>资料连接</summary>
        [DesignVisible(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("资料")]
        public MDDataBind DataBind
        {
            get { return dataBind; }
        }

        [Browsable(false)]
        public TBindSource BindSource
        {
            get { return dataBind == null ? null : dataBind.BindSource; }
        }

        [Browsable(false)]
        public MDTable Table
        {
            get { return dataBind == null ? null : dataBind.Table; }
        }

        /// <summary>True while the grid raises an event on behalf of its view's editor.</summary>
        [Browsable(false)]
        public bool IsViewEvent { get; set; }

        [DefaultValue(true)]
        public bool IsAllowAppendWhenPressKeyDown
        {
            get { return isAllowAppendWhenPressKeyDown; }
            set { isAllowAppendWhenPressKeyDown = value; }
        }

        [DefaultValue(false)]
        public bool ShowRecMoveManager { get; set; }

        [DefaultValue("")]
        public string RecMoveDependField { get; set; }

        /// <summary>表格可否编辑 (the main view's editable option)</summary>
        [DefaultValue(true)]
        public bool Editable
        {
            // With no main view, the grid reports itself editable and an assigned value is
            // dropped.
            get { return MainView == null || MainView.OptionsBehavior.Editable; }
            set { if (MainView != null) MainView.OptionsBehavior.Editable = value; }
        }

        /// <summary>表格的外边距</summary>
        public Padding Margion
        {
            get { return Margin; }
            set { Margin = value; }
        }

        /// <summary>表格的唯一标识</summary>
        [DefaultValue("")]
        public string UniqueFlag { get; set; }

        #region 水印 (watermark settings)
        public string WaterMark { get; set; }
        public WaterMarkStyle WaterMarkStyle { get; set; }
        public float Angle { get; set; }
        public Color WatermarkColor { get; set; }
        public Font WatermarkFont { get; set; }
        public Color WatermarkBorderColor { get; set; }
        public float WatermarkBorderWidth { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!string.IsNullOrEmpty(WaterMark) && Width > 0 && Height > 0)
                DrawWaterMark(e.Graphics, ClientRectangle);
        }

        /// <summary>Draws the watermark text faintly over the rows: centred (in a rectangle or ellipse border), inclined by
        /// Angle, along the diagonal, or tiled; the border shows when it has a width and a colour.</summary>
        private void DrawWaterMark(Graphics g, Rectangle bounds)
        {
            // Without a watermark font, the grid's own font is used.
            Font font = WatermarkFont ?? Font;
            SizeF size = g.MeasureString(WaterMark, font);
            // The text rectangle is centred on the origin, so after translating to each copy's
            // centre and rotating, the text turns about its own middle.
            RectangleF text = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);
            // Diagonal uses the angle of the client rectangle's diagonal, negated so the text
            // rises from left to right. For 400x300, atan2(300, 400) is about 36.87 degrees,
            // giving -36.87. Inclined and Tile use Angle, and any other style draws level.
            float angle = WaterMarkStyle == WaterMarkStyle.Diagonal ? (float)(-Math.Atan2(bounds.Height, bounds.Width) * 180 / Math.PI)
                : WaterMarkStyle == WaterMarkStyle.Inclined || WaterMarkStyle == WaterMarkStyle.Tile ? Angle : 0;
            bool tile = WaterMarkStyle == WaterMarkStyle.Tile;
            // Tile steps 1.5 text widths across and 3 text heights down. Other styles step by the
            // whole client size, so the loops draw a single copy at the centre; for a height of
            // 300, y starts at 150 and the next value, 450, is not below 450.
            float stepX = tile ? size.Width * 1.5f : bounds.Width, stepY = tile ? size.Height * 3 : bounds.Height;
            // An alpha of 96 out of 255 keeps the mark faint, and an unset colour draws light
            // grey. The pen is at least 1 pixel wide.
            using (Brush brush = new SolidBrush(Color.FromArgb(96, WatermarkColor.IsEmpty ? Color.LightGray : WatermarkColor)))
            using (Pen pen = new Pen(Color.FromArgb(96, WatermarkBorderColor), Math.Max(WatermarkBorderWidth, 1)))
            {
                for (float y = bounds.Top + stepY / 2; y < bounds.Bottom + stepY / 2; y += stepY)
                    for (float x = bounds.Left + stepX / 2; x < bounds.Right + stepX / 2; x += stepX)
                    {
                        // Saving and restoring the state for each copy keeps the translate and
                        // rotate from piling up across copies.
                        System.Drawing.Drawing2D.GraphicsState state = g.Save();
                        g.TranslateTransform(x, y);
                        g.RotateTransform(angle);
                        g.DrawString(WaterMark, font, brush, text.Location);
                        if (WatermarkBorderWidth > 0 && !WatermarkBorderColor.IsEmpty)
                        {
                            // The frame pads the text by a quarter of its height on every side. An
                            // ellipse is grown further by a sixth of the frame width and a third
                            // of its height, so it surrounds the text's corners.
                            RectangleF frame = RectangleF.Inflate(text, size.Height / 4, size.Height / 4);
                            if (WaterMarkStyle == WaterMarkStyle.Ellipse)
                                g.DrawEllipse(pen, RectangleF.Inflate(frame, frame.Width / 6, frame.Height / 3));
                            else
                                g.DrawRectangle(pen, frame.X, frame.Y, frame.Width, frame.Height);
                        }
                        g.Restore(state);
                    }
            }
        }
        #endregion

        /// <summary>The focused column of the main view.</summary>
        [Browsable(false)]
        public GridColumn FocusedColumn
        {
            get { return MainView == null ? null : MainView.FocusedColumn; }
        }

        /// <summary>排序栏位: the main view's sorting, as "Field1,Field2 DESC".</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SortFields
        {
            // Empty when the main view is not one of the project's views; a set value is then
            // ignored.
            get { return ViewHelper == null ? "" : ViewHelper.GetViewSortFields(); }
            set { if (ViewHelper != null) ViewHelper.SetSort(value ?? ""); }
        }

        private MDGridViewHelper ViewHelper
        {
            get { return MainView is IGridView ? (MainView as IGridView).GridViewHelper : null; }
        }

        /// <summary>Selects the rows of the data rows (and no others).</summary>
        public void SelectRows(DataRow[] rows)
        {
            if (MainView == null || BindSource == null) return;
            // Earlier selection is cleared first, so only the given rows end up selected.
            MainView.ClearSelection();
            foreach (DataRow row in rows)
            {
                // Rows not found in the source give a negative index and are skipped. The rest map
                // from source index to view row handle through GetRowHandle.
                int index = BindSource.Locate(row);
                if (index >= 0) MainView.SelectRow(MainView.GetRowHandle(index));
            }
        }

        /// <summary>The image index (in IconService.Normal) of the icon of a field's enumeration item, -1 when none.</summary>
        public int GetEnumIconIndex(MDField field, int value)
        {
            if (field == null || field.TDefine == null || field.TDefine.Enum == null) return -1;
            Dictionary<int, int> icons = EnumHelper.Current.GetIconList(field.TDefine.Enum);
            int iconID;
            // Returns -1 when the enumeration has no icon list or the value has no icon; otherwise
            // the icon ID is mapped to an index in the normal image list.
            if (icons == null || !icons.TryGetValue(value, out iconID)) return -1;
            return IconService.Normal.GetIndex(iconID);
        }

        /// <summary>Fills an image combo box with the items of the field's enumeration (value, title and icon).</summary>
        public static void SetImageComboBoxItems(RepositoryItemImageComboBox properties, MDField field)
        {
            properties.Items.Clear();
            EnumDefine define = field == null || field.TDefine == null ? null : field.TDefine.Enum;
            if (define == null) return;
            foreach (EnumItemDefine item in define.Items)
            {
                // Inactive items are left out.
                if (!item.IsActive) continue;
                // The item code is converted to the field's data type so the combo values equal
                // the cell values; a code "1" becomes the int 1 for an Int32 field.
                object value = Convert.ChangeType(item.EnumItem_Code, field.DataType);
                properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(item.Title, value, IconService.Normal.GetIndex(item.Icon_ID)));
            }
        }

        #region 布局与导出 (layout kept per user, export of the rows)
        private string LayoutFile
        {
            get
            {
                // The file is named <form>.<grid name>.layout in a GridLayout folder under the
                // local dynamic path, and the folder is created on every read. Without an owner
                // definition, the name starts with the dot.
                string form = editWrapper != null && editWrapper.Owner != null && editWrapper.Owner.Define != null ? editWrapper.Owner.Define.Form_Name : "";
                string folder = Path.Combine(PathService.GetLocalDynamicPath(), "GridLayout");
                Directory.CreateDirectory(folder);
                return Path.Combine(folder, form + "." + Name + ".layout");
            }
        }

        /// <summary>保存布局: keeps the columns' layout in this user's local data.</summary>
        public void SaveViewLayout()
        {
            // File.Create replaces any earlier layout file.
            using (FileStream stream = File.Create(LayoutFile))
                SaveFormatToStream(stream);
        }

        /// <summary>恢复布局: restores the layout kept by SaveViewLayout.</summary>
        public void RestoreViewLayout()
        {
            // With no saved file, nothing is loaded and AfterLoadFormat is not raised.
            if (!File.Exists(LayoutFile)) return;
            using (FileStream stream = File.OpenRead(LayoutFile))
                LoadFormatToStream(stream);
        }

        private string AskFileName(string filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = filter;
                // The suggested name is the table's name, or the grid's when it has no table. Null
                // is returned when the user cancels.
                dialog.FileName = Table == null ? Name : Table.TableName;
                return dialog.ShowDialog(FindForm()) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>导出到Excel: the rows of the grid's table, its visible columns, through the entity's data export.</summary>
        public void SaveViewLayoutToExcel()
        {
            // Nothing happens without a table, its definition, or the bind's entity.
            if (Table == null || Table.Define == null || dataBind.Entity == null) return;
            string file = AskFileName("Excel (*.xls)|*.xls");
            if (file == null) return;
            DataExportArgs args = new DataExportArgs();
            args.Option = DataExportOption.ExportDataOnly;
            args.RecordRange = ExportRecordRange.DataSource;
            args.FilePath = file;
            ExportTableDefine define = new ExportTableDefine(Table.Define); // the fields of the grid's visible columns
            // Only fields whose column exists in the main view and is visible are exported, in the
            // table definition's field order.
            foreach (EntityFieldDefine field in Table.Define.Fields)
                if (MainView != null && MainView.Columns.ColumnByFieldName(field.Define.Name) is GridColumn column && column.Visible) define.Fields.Add(field);
            args.TableDefines = new List<ExportTableDefine> { define };
            new DataExportManager(args, ExportStyle.Excel, dataBind.Entity).Export();
        }

        /// <summary>导出到RTF: the visible columns and rows of the main view as an RTF table.</summary>
        public void SaveViewLayoutToRtf()
        {
            if (MainView == null) return;
            string file = AskFileName("RTF (*.rtf)|*.rtf");
            if (file == null) return;
            List<GridColumn> columns = new List<GridColumn>();
            // VisibleColumns lists the shown columns in their on-screen order, which sets the RTF
            // column order.
            foreach (GridColumn column in MainView.VisibleColumns) columns.Add(column);
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}");
            AppendRtfRow(rtf, columns.ConvertAll(c => c.Caption));
            // Cells use the view's display text, so values appear formatted as on screen.
            for (int handle = 0; handle < MainView.RowCount; handle++)
                AppendRtfRow(rtf, columns.ConvertAll(c => MainView.GetRowCellDisplayText(handle, c)));
            rtf.Append("}");
            // ASCII is enough because AppendRtfRow escapes every character above 127.
            File.WriteAllText(file, rtf.ToString(), Encoding.ASCII);
        }

        private static void AppendRtfRow(StringBuilder rtf, List<string> cells)
        {
            rtf.Append(@"\trowd");
            // Each cell is given a fixed width of 1800 twips (1.25 inch), so three columns have
            // right edges at 1800, 3600 and 5400.
            for (int i = 1; i <= cells.Count; i++) rtf.Append(@"\cellx").Append(i * 1800);
            foreach (string cell in cells)
            {
                rtf.Append(@"\intbl ");
                foreach (char c in cell ?? "")
                    if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                    else if (c > 127) rtf.Append(@"\u").Append((int)c).Append('?');
                    else rtf.Append(c);
                rtf.Append(@"\cell");
            }
            rtf.Append(@"\row");
        }
        #endregion

        /// <summary>The data row of the focused row, null when no data row is focused.</summary>
        [Browsable(false)]
        public DataRow FocusedRow
        {
            get { return MainView == null ? null : MainView.GetDataRow(MainView.FocusedRowHandle); }
        }

        /// <summary>The data rows of the selected rows (the focused row when none is selected).</summary>
        [Browsable(false)]
        public DataRow[] SelectedDataRows
        {
            get
            {
                List<DataRow> rows = new List<DataRow>();
                if (MainView == null) return rows.ToArray();
                foreach (int handle in MainView.GetSelectedRows())
                {
                    DataRow row = MainView.GetDataRow(handle);
                    if (row != null) rows.Add(row);
                }
                // When nothing is selected, the focused row alone is returned. With no main view
                // the array is empty.
                if (rows.Count == 0 && FocusedRow != null) rows.Add(FocusedRow);
                return rows.ToArray();
            }
        }

        public RepositoryItem GetRepositoryItem(GridColumn column)
        {
            RepositoryItem item;
            if (column != null && repositoryItems.TryGetValue(column, out item)) return item;
            return null;
        }

        public void SetRepositoryItem(GridColumn column, RepositoryItem item)
        {
            // A null item removes the column's entry. Otherwise the item is recorded and added
            // once to the grid's RepositoryItems.
            if (item == null) repositoryItems.Remove(column);
            else
            {
                repositoryItems[column] = item;
                if (!RepositoryItems.Contains(item)) RepositoryItems.Add(item);
            }
        }

        /// <summary>The field of the focused column, null unless it is updatable.</summary>
        public MDField GetCurrentField()
        {
            return GetCurrentField(true);
        }

        /// <summary>The field of the focused column; with NeedUpdatable, null unless the field may be edited.</summary>
        public MDField GetCurrentField(bool NeedUpdatable)
        {
            if (Table == null || MainView == null || MainView.FocusedColumn == null) return null;
            // The focused column's FieldName selects the field from the bound table.
            MDField field = Table.Fields[MainView.FocusedColumn.FieldName];
            if (field != null && NeedUpdatable && !field.Updatable) return null;
            return field;
        }

        /// <summary>The value of the field in the current row.</summary>
        public object GetCurRowFieldText(MDField field)
        {
            if (field == null || BindSource == null || BindSource.Row == null) return null;
            return BindSource.Row[field];
        }

        public GridColumn ColumnByName(string FieldName)
        {
            return MainView == null ? null : MainView.Columns.ColumnByFieldName(FieldName);
        }

        public void SetColumnVisible(string FieldName, bool visible)
        {
            GridColumn column = ColumnByName(FieldName);
            if (column != null) column.Visible = visible;
        }

        /// <summary>Aligns the column's cells as its field is aligned.</summary>
        public void SyncFieldAlign(GridColumn column, MDField field)
        {
            if (column == null || field == null) return;
            // Only a Right field alignment maps to far; any other alignment shows near.
            // UseTextOptions makes the cell appearance apply it.
            column.AppearanceCell.TextOptions.HAlignment = field.Align == TFieldAlign.Right ? DevExpress.Utils.HorzAlignment.Far : DevExpress.Utils.HorzAlignment.Near;
            column.AppearanceCell.Options.UseTextOptions = true;
        }

        /// <summary>Focuses the row of the data source's index.</summary>
        public void LocateByRowHandle(int index)
        {
            // A negative index, as Locate gives for a missing row, leaves the focus unchanged.
            if (MainView != null && index >= 0)
                MainView.FocusedRowHandle = MainView.GetRowHandle(index);
        }

        public bool DoSeek(MDField field)
        {
            // Returns false without running anything when the field cannot seek or the grid has no
            // source; DoRelation follows the same rule.
            if (field == null || !field.CanSeek || BindSource == null) return false;
            field.Seek(this, BindSource);
            return true;
        }

        public bool DoRelation(MDField field)
        {
            if (field == null || !field.CanRelation || BindSource == null) return false;
            field.Relation(this, BindSource.Row);
            return true;
        }

        public void DoDoubleClick(MouseEventArgs e)
        {
            // These Do* methods let callers outside the class raise the grid's protected event
            // handlers, so handlers attached to the grid run.
            OnDoubleClick(e);
            OnMouseDoubleClick(e);
        }

        public void DoKeyDown(KeyEventArgs e)
        {
            OnKeyDown(e);
        }

        public void DoKeyUp(KeyEventArgs e)
        {
            OnKeyUp(e);
        }

        public void DoMouseWheel(MouseEventArgs e)
        {
            OnMouseWheel(e);
        }

        /// <summary>重置列: each column built for a control takes the control's title again and is shown.</summary>
        public void ModifyColumn()
        {
            if (MainView == null) return;
            // BeginUpdate batches the changes into one redraw, and finally makes sure EndUpdate
            // runs even if a step throws.
            MainView.BeginUpdate();
            try
            {
                foreach (GridColumn column in MainView.Columns)
                {
                    // Only columns whose recorded repository item is an IUnit with a control
                    // definition are reset. Other columns keep their caption and visibility.
                    IUnit unit = GetRepositoryItem(column) as IUnit;
                    if (unit == null || unit.EditWrapper == null || unit.EditWrapper.Define == null) continue;
                    column.Caption = unit.EditWrapper.Define.Control_Title;
                    column.Visible = true;
                }
            }
            finally { MainView.EndUpdate(); }
        }

        /// <summary>Runs a custom navigator button: Query opens the query of the grid's table.</summary>
        public void DoActionEx(MDNavigatorCustomButton button)
        {
            if (button.ExButtonType == ENavigatorButtonTypeEx.Query && Table != null)
                Table.OpQuery();
        }

        protected override DevExpress.XtraGrid.Registrator.InfoCollection CreateAvailableViews()
        {
            return new MDInfoCollection();
        }

        /// <summary>Registers the project's view kinds beside the standard ones; each registrator is made on first use.</summary>
        protected override void RegisterAvailableViewsCore(DevExpress.XtraGrid.Registrator.InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            collection.Add(new CreateMDBaseRegistrator(delegate { return new MDGridInfoRegistrator(); }, "MDGridView"));
            collection.Add(new CreateMDBaseRegistrator(delegate { return new MDBandedGridInfoRegistrator(); }, "MDBandedGridView"));
            collection.Add(new CreateMDBaseRegistrator(delegate { return new MDLayoutViewInfoRegistrator(); }, "MDLayoutView"));
        }

        protected override GridControlNavigator CreateEmbeddedNavigator()
        {
            return new MDGridNavigator(this);
        }

        #region IBatchEdit, IRecordMove
        /// <summary>批量修改: the grid view's rows may be edited together when the table may be edited.</summary>
        public bool CanBatch()
        {
            // A grid view with at least one row over an editable table is required.
            return MainView is GridView && Table != null && Table.AllowEdit && MainView.RowCount > 0;
        }

        public void DoBatch()
        {
            using (DataGridBatchEditForm form = new DataGridBatchEditForm((GridView)MainView))
                form.ShowDialog(FindForm());
        }

        /// <summary>记录移动: shown when set up (ShowRecMoveManager with its sequence field) on a table with one key.</summary>
        public bool CanRecMove()
        {
            return ShowRecMoveManager && !string.IsNullOrEmpty(RecMoveDependField) && MainView is GridView
                && Table != null && Table.AllowEdit && Table.PrimaryKey.Length == 1;
        }

        /// <summary>
        /// Call this only when CanRecMove is true. The form is given the sequence field and the
        /// name of the table's single key column.
        /// </summary>
        public void ExecuteRecMove()
        {
            using (DataGridRecMoveForm form = new DataGridRecMoveForm(this, RecMoveDependField, Table.PrimaryKey[0].ColumnName))
                form.ShowDialog(FindForm());
        }
        #endregion

        #region IEditBuild
        public object CreateEdit(IUnit unit)
        {
            ICreateColumn view = MainView as ICreateColumn;
            // When the unit is a DevExpress editor whose Properties implement IUnit, those
            // Properties take over its wrapper and the column is built from them. The result is
            // null when the main view cannot create columns.
            IUnit item = unit is DevExpress.XtraEditors.BaseEdit ? ((DevExpress.XtraEditors.BaseEdit)unit).Properties as IUnit : null;
            if (item != null) { item.EditWrapper = unit.EditWrapper; unit = item; } // a control's settings are its column's repository item
            return view == null ? null : view.CreateColumn(unit);
        }
        #endregion

        #region ISupportFormat
        [Browsable(false)]
        public bool CanSaveFormat
        {
            get { return MainView != null; }
        }

        /// <summary>Saves each column's place, width, visibility and sorting, one line per column.</summary>
        public void SaveFormatToStream(Stream stream)
        {
            // The writer is flushed but not disposed, which leaves the caller's stream open.
            StreamWriter writer = new StreamWriter(stream);
            foreach (GridColumn column in MainView.Columns)
                writer.WriteLine(string.Join("\t", new string[] { column.FieldName, column.Visible.ToString(), column.VisibleIndex.ToString(), column.Width.ToString(), ((int)column.SortOrder).ToString() }));
            writer.Flush();
        }

        public void LoadFormatToStream(Stream stream)
        {
            if (stream != null && MainView != null)
            {
                StreamReader reader = new StreamReader(stream);
                MainView.BeginUpdate();
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] parts = line.Split('\t');
                        // Lines without exactly five parts, or naming no existing column, are
                        // skipped. A value that fails to parse throws, and finally still ends the
                        // update.
                        GridColumn column = parts.Length == 5 ? ColumnByName(parts[0]) : null;
                        if (column == null) continue;
                        column.Visible = bool.Parse(parts[1]);
                        // The saved visible index is applied only to columns the line marks
                        // visible.
                        if (column.Visible) column.VisibleIndex = int.Parse(parts[2]);
                        column.Width = int.Parse(parts[3]);
                        column.SortOrder = (DevExpress.Data.ColumnSortOrder)int.Parse(parts[4]);
                    }
                }
                finally { MainView.EndUpdate(); }
            }
            // AfterLoadFormat is raised even when nothing was read, such as for a null stream or
            // no main view.
            if (afterLoadFormat != null)
                afterLoadFormat(this);
        }

        public event Action<IUnit> AfterLoadFormat
        {
            add { afterLoadFormat += value; }
            remove { afterLoadFormat -= value; }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (dataBind != null)
            {
                // A new delegate to the same method and target compares equal, so this removes the
                // handler added in the constructor.
                dataBind.BindChanged -= new EventHandler(DataBind_BindChanged);
                dataBind.Close();
                dataBind = null;
            }
            editWrapper = null;
            base.Dispose(disposing);
        }
    }

    /// <summary>表格列</summary>
    public class MDGridColumn : GridColumn
    {
        private bool canShowFooterMenu = true;

        /// <summary>可否显示合计栏菜单</summary>
        [DefaultValue(true)]
        public bool CanShowFooterMenu
        {
            get { return canShowFooterMenu; }
            set { canShowFooterMenu = value; }
        }

        /// <summary>编辑时是否显示金额合计</summary>
        [DefaultValue(false)]
        public bool IsShowCurrencyEditSum { get; set; }

        /// <summary>只读 (the column's read-only option)</summary>
        [DefaultValue(false)]
        public bool LsReadOnly
        {
            get { return OptionsColumn.ReadOnly; }
            set { OptionsColumn.ReadOnly = value; }
        }
    }

    /// <summary>表格的可见列; the column menu moves, clears and adds through it</summary>
    public class MDGridColumnReadOnlyCollection : GridColumnReadOnlyCollection, IGridColumnCollection
    {
        public MDGridColumnReadOnlyCollection(ColumnView view)
            : base(view)
        {
        }

        /// <summary>
        /// These forward to the base collection's protected members, so the column menu can
        /// reorder, clear and refill the columns.
        /// </summary>
        public void SetColumnIndex(GridColumn Column, int value)
        {
            base.MoveToVisibleIndex(Column, value);
        }

        public void ClearAll()
        {
            base.ClearCore();
        }

        public void AddColumn(GridColumn Column)
        {
            base.AddCore(Column);
        }
    }
}
