/*
 * A TreeList bound through an MDDataBind. When the bind changes, a single-column primary key
 * becomes the key field and the bind source becomes the data source, and rows are nested by their
 * Parent_id field. Columns come only from CreateEdit, one for each sub-control editor. Focusing a
 * node filters a second, detail bind to the keys of that node's subtree. The ITreeNodeEdit members
 * add, re-parent and delete rows through the bind source and the table's fields, and the
 * ISupportFormat members save and restore the column layout as tab-separated lines, raising
 * AfterLoadFormat after a load.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 树状资料表: shows the rows of the table its DataBind names as a tree by the table's key and
    /// ParentFieldName; the editors built for its sub-controls become its columns (CreateEdit).
    /// </summary>
    [ToolboxItem(true)]
    public class MDTreeList : TreeList, IUnit, IEditBuild, ISupportFormat, ITreeNodeEdit
    {
        private IEditWrapper editWrapper;
        private MDDataBind dataBind;
        private MDDataBind detailDataBind;
        /// <summary>
        /// This is the backing delegate of AfterLoadFormat, invoked at the end of
        /// LoadFormatToStream.
        /// </summary>
        private Action<IUnit> afterLoadFormat;
        private bool isShowContextMenu = true;

        public MDTreeList()
        {
            // Rows are nested by matching their Parent_id value to the key field, and SetAsRoot
            // and AddNode write to this same field.
            ParentFieldName = "Parent_id";
            // the columns are those of the metadata (CreateEdit), not every field of the data source
            OptionsBehavior.AutoPopulateColumns = false;
            // Both binds are created here, but only the main one is watched: its BindChanged
            // rebinds the tree, while the detail bind is only filtered when the focused node
            // changes.
            dataBind = new MDDataBind(this);
            dataBind.BindChanged += new EventHandler(DataBind_BindChanged);
            detailDataBind = new MDDataBind(this);
            FocusedNodeChanged += new FocusedNodeChangedEventHandler(MDTreeList_FocusedNodeChanged);
            ShowTreeListMenu += new TreeListMenuEventHandler(MDTreeList_ShowTreeListMenu);
        }

        public MDTreeList(IEditWrapper editWrapper)
            : this()
        {
            this.editWrapper = editWrapper;
        }

        private void DataBind_BindChanged(object sender, EventArgs e)
        {
            MDTable table = dataBind.Table;
            // With no table, or a key of more or fewer than one column, KeyFieldName keeps its
            // previous value, yet the data source is still replaced.
            if (table != null && table.PrimaryKey.Length == 1)
                KeyFieldName = table.PrimaryKey[0].ColumnName;
            DataSource = dataBind.BindSource;
        }

        /// <summary>The detail shows the rows of the focused node and of the nodes under it (by the tree's key field); a top node also
        /// those at the root (RootValue: a table added with no path).</summary>
        private void MDTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Nothing happens without a detail bind source, or when no node has focus.
            if (detailDataBind.BindSource == null || e.Node == null) return;
            // keys collects KeyFieldName values, executing first on the focused node and then on
            // the nodes under it through NodesIterator.
            MDTreeListOperation keys = new MDTreeListOperation(KeyFieldName);
            keys.Execute(e.Node);
            NodesIterator.DoOperation(e.Node.Nodes, keys);
            // For a top-level node, RootValue is also added, converted to an int, so it must be
            // convertible by Convert.ToInt32.
            if (e.Node.ParentNode == null) keys.Values.Add(Convert.ToInt32(RootValue));
            // An empty key list clears the filter. Otherwise keys 5, 7 and 9 with key field id
            // give the filter "id in (5,7,9)", set under this tree's Name.
            detailDataBind.BindSource.SetFilter(Name, keys.Values.Count == 0 ? null : KeyFieldName + " in (" + string.Join(",", keys.Values) + ")");
        }

        /// <summary>The tree entered becomes its form's current unit, which the form's commands act on.</summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Trees built without a wrapper, or whose wrapper has no owner form, do not become the
            // current unit.
            if (editWrapper != null && editWrapper.Owner != null)
                editWrapper.Owner.CurrentUnit = this;
        }

        private void MDTreeList_ShowTreeListMenu(object sender, TreeListMenuEventArgs e)
        {
            // With the context menu turned off no menu shows at all; otherwise only the column
            // menu is replaced by MDTreeListMenu, and other menus pass unchanged.
            if (!isShowContextMenu)
                e.Allow = false;
            else if (e.Menu is TreeListColumnMenu)
                e.Menu = new MDTreeListMenu(this);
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

        /// <summary>明细资料连接: the detail table that follows the focused node</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MDDataBind DetailDataBind
        {
            get { return detailDataBind; }
        }

        [Browsable(false)]
        public TBindSource TBindSource
        {
            // dataBind is null after Dispose, so this property returns null then instead of
            // throwing.
            get { return dataBind == null ? null : dataBind.BindSource; }
        }

        /// <summary>是否显示右键菜单</summary>
        [DefaultValue(true)]
        public bool IsShowContextMenu
        {
            get { return isShowContextMenu; }
            set { isShowContextMenu = value; }
        }

        /// <summary>The data row of the focused node.</summary>
        [Browsable(false)]
        public DataRow FocusedDataRow
        {
            get
            {
                object record = GetDataRecordByNode(FocusedNode);
                // A record bound through a view is unwrapped to its DataRow, a DataRow is returned
                // as is, and a record of any other type gives null.
                return record is DataRowView ? (record as DataRowView).Row : record as DataRow;
            }
        }

        /// <summary>重置列: each column built for a control takes the control's title again and is shown.</summary>
        public void ModifyColumn()
        {
            BeginUpdate();
            try
            {
                foreach (TreeListColumn column in Columns)
                {
                    IUnit unit = column.ColumnEdit as IUnit;
                    // A column whose editor is not an IUnit with a wrapper and a control
                    // definition is left as it is.
                    if (unit == null || unit.EditWrapper == null || unit.EditWrapper.Define == null) continue;
                    column.Caption = unit.EditWrapper.Define.Control_Title;
                    column.Visible = true;
                }
            }
            finally { EndUpdate(); }
        }

        #region ITreeNodeEdit
        [Browsable(false)]
        public EntityTableDefine ETableDefine
        {
            // Returns null until the data bind has a table.
            get { return dataBind.Table == null ? null : dataBind.Table.Define; }
        }

        /// <summary>The focused node is not at the root already.</summary>
        public bool CanSetAsRoot()
        {
            DataRow row = FocusedDataRow;
            // Returns false with no focused row, or when the parent is already RootValue or
            // DBNull; Equals compares values, so a boxed parent equal to RootValue counts as root.
            return row != null && !Equals(row[ParentFieldName], RootValue) && !(row[ParentFieldName] is DBNull);
        }

        /// <summary>设为根节点</summary>
        public void SetAsRoot()
        {
            DataRow row = FocusedDataRow;
            // The new parent is written through the table's field with the bind source, not by
            // assigning the row's cell directly.
            if (row != null) dataBind.Table.GetField(ParentFieldName).EditValue(TBindSource, row, RootValue);
        }

        /// <summary>增加同级节点: a new row under the focused node's parent.</summary>
        public void AddBrother()
        {
            DataRow row = FocusedDataRow;
            // With no focused row, the new node is placed at the root.
            AddNode(row == null ? RootValue : row[ParentFieldName]);
        }

        /// <summary>增加子节点: a new row under the focused node.</summary>
        public void AddChild()
        {
            DataRow row = FocusedDataRow;
            // The focused row's key becomes the new row's parent; with no focused row, the new
            // node goes to the root.
            AddNode(row == null ? RootValue : row[KeyFieldName]);
        }

        private void AddNode(object parent)
        {
            // Nothing is added without a bind source, or when AddNew returns null; otherwise the
            // new row is taken back as TBindSource.Row and given its parent.
            if (TBindSource == null || TBindSource.AddNew(true) == null) return;
            dataBind.Table.GetField(ParentFieldName).EditValue(TBindSource, TBindSource.Row, parent);
        }

        public void Delete()
        {
            // Delete acts only when a row is focused, and passes true to the bind source's Delete.
            if (TBindSource != null && FocusedDataRow != null)
                TBindSource.Delete(true);
        }
        #endregion

        #region IEditBuild
        /// <summary>Adds a column for the editor built for a sub-control.</summary>
        public object CreateEdit(IUnit unit)
        {
            ControlDefine define = unit.EditWrapper.Define;
            // The column binds to the definition's field name, or to an empty field name for a
            // control without a field, and takes the control's title as its caption.
            TreeListColumn column = Columns.AddVisible(define.Field == null ? "" : define.Field.Name, define.Control_Title);
            column.Name = define.Control_Name;
            column.ToolTip = define.ToolTip;
            RepositoryItem item = unit as RepositoryItem;
            if (item != null)
            {
                // The editor is registered in the tree's own repository and set as the column's
                // editor, and the column is returned as the built object.
                RepositoryItems.Add(item);
                column.ColumnEdit = item;
            }
            return column;
        }
        #endregion

        #region ISupportFormat
        [Browsable(false)]
        public bool CanSaveFormat
        {
            get { return true; }
        }

        /// <summary>Saves each column's width and visibility, one line per column.</summary>
        public void SaveFormatToStream(Stream stream)
        {
            // Each column is written as one tab-separated line of field name, Visible,
            // VisibleIndex and Width, for example Name, True, 0 and 120.
            StreamWriter writer = new StreamWriter(stream);
            foreach (TreeListColumn column in Columns)
                writer.WriteLine(string.Join("\t", new string[] { column.FieldName, column.Visible.ToString(), column.VisibleIndex.ToString(), column.Width.ToString() }));
            // The writer is flushed but not disposed, because disposing it would also close the
            // caller's stream.
            writer.Flush();
        }

        public void LoadFormatToStream(Stream stream)
        {
            // A null stream skips reading, but AfterLoadFormat is still raised.
            if (stream != null)
            {
                StreamReader reader = new StreamReader(stream);
                BeginUpdate();
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] parts = line.Split('\t');
                        // Lines without exactly four fields, and lines naming a field that no
                        // column has, are skipped; a malformed number or boolean throws from
                        // Parse, and EndUpdate still runs.
                        TreeListColumn column = parts.Length == 4 ? Columns.ColumnByFieldName(parts[0]) : null;
                        if (column == null) continue;
                        column.Visible = bool.Parse(parts[1]);
                        // The saved index is applied only to visible columns, because setting
                        // VisibleIndex on a hidden column would show it again; the width is
                        // applied in both cases.
                        if (column.Visible) column.VisibleIndex = int.Parse(parts[2]);
                        column.Width = int.Parse(parts[3]);
                    }
                }
                finally { EndUpdate(); }
            }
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
            // The handler is detached and the main bind closed before the base dispose, and
            // dataBind is set to null, which TBindSource checks for.
            if (dataBind != null)
            {
                dataBind.BindChanged -= new EventHandler(DataBind_BindChanged);
                dataBind.Close();
                dataBind = null;
            }
            editWrapper = null;
            base.Dispose(disposing);
        }
    }
}
