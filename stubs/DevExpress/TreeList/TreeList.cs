// Part of the stand-in for the DevExpress WinForms controls (not the real suite): the tree list. Nodes come
// from the data source (KeyFieldName / ParentFieldName) or from AppendNode; the expanded nodes are shown as
// rows of a virtual-mode DataGridView (first column indented with expand box, check box and state image),
// with columns, focus (following the data source's CurrencyManager), check boxes and in-place editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsView
    {
        public bool ShowCheckBoxes { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
    }
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool AutoPopulateColumns { get; set; } = true;
        public bool DragNodes { get; set; }
        public bool ExpandNodesOnIncrementalSearch { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoChangeParent { get; set; } = true;
    }
    public class TreeListOptionsSelection { public bool MultiSelect { get; set; } public bool EnableAppearanceFocusedCell { get; set; } = true; }
    public class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } = true; }

    public class TreeListAppearanceCollection : BaseAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }

    public class TreeListMenuEventArgs : EventArgs
    {
        public TreeListMenuEventArgs(TreeListMenu menu, TreeListHitInfo hitInfo, Point point) { Menu = menu; HitInfo = hitInfo; Point = point; }
        public TreeListMenu Menu { get; set; }
        public TreeListHitInfo HitInfo { get; }
        public Point Point { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void TreeListMenuEventHandler(object sender, TreeListMenuEventArgs e);

    public class TreeList : UserControl, ISupportInitialize
    {
        object dataSource; string dataMember = "", keyFieldName = "ID", parentFieldName = "ParentID";
        IList list; PropertyDescriptorCollection props; CurrencyManager cm; IBindingList bindingList;
        int nextId, updateLock, focusLock; TreeListNode focusedNode; TreeListColumn focusedColumn; object editingItem;
        internal readonly List<TreeListNode> Visible = new List<TreeListNode>();
        readonly Dictionary<Type, RepositoryItem> defaultItems = new Dictionary<Type, RepositoryItem>();
        readonly TreeHost host;

        public TreeList()
        {
            Nodes = new TreeListNodes(this, null);
            Columns = new TreeListColumnCollection(this);
            RepositoryItems = new RepositoryItemCollection(this);
            NodesIterator = new TreeListNodesIterator(this);
            host = new TreeHost(this) { Dock = DockStyle.Fill };
            Controls.Add(host);
            Size = new Size(200, 200);
        }

        [DefaultValue(null), AttributeProvider(typeof(IListSource))]
        public object DataSource { get => dataSource; set { dataSource = value; BindData(); } }
        [DefaultValue("")] public string DataMember { get => dataMember; set { dataMember = value ?? ""; BindData(); } }
        [DefaultValue("ID")] public string KeyFieldName { get => keyFieldName; set { keyFieldName = value ?? ""; if (list != null) BuildNodes(); } }
        [DefaultValue("ParentID")] public string ParentFieldName { get => parentFieldName; set { parentFieldName = value ?? ""; if (list != null) BuildNodes(); } }
        /// <summary>
        /// This stub never reads RootValue: a node becomes a root whenever its parent value is
        /// null, DBNull, matches no key, or would form a cycle. The real TreeList uses RootValue to
        /// decide which records are root nodes.
        /// </summary>
        public object RootValue { get; set; } = 0;
        public TreeListNodes Nodes { get; }
        public TreeListColumnCollection Columns { get; }
        public RepositoryItemCollection RepositoryItems { get; }
        public TreeListNodesIterator NodesIterator { get; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public object StateImageList { get; set; }
        public object SelectImageList { get; set; }
        public List<TreeListNode> Selection { get; } = new List<TreeListNode>();
        public BaseEdit ActiveEditor { get; private set; }
        public bool EditingValueModified => ActiveEditor != null && ActiveEditor.IsModified;
        public IEnumerable<TreeListColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event NodeEventHandler AfterCheckNode;
        public event TreeListMenuEventHandler ShowTreeListMenu;

        public void BeginUpdate() => updateLock++;
        public void EndUpdate() { if (updateLock > 0) updateLock--; if (updateLock == 0) { host.SyncColumns(); OnNodesLayoutChanged(); } }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        internal void OnColumnsChanged() { if (updateLock == 0) { host.SyncColumns(); host.Invalidate(); } }
        internal void OnNodesLayoutChanged(bool resort = false)
        {
            if (updateLock > 0) return;
            if (resort) SortNodes(Nodes);
            Visible.Clear();
            AddVisible(Nodes);
            host.SyncRows();
        }
        void AddVisible(TreeListNodes nodes) { foreach (var n in nodes) if (n.Visible) { Visible.Add(n); if (n.Expanded) AddVisible(n.Nodes); } }

        // ---------------- data -----------------
        protected override void OnBindingContextChanged(EventArgs e) { base.OnBindingContextChanged(e); if (dataSource != null) BindData(); }
        bool binding;
        void BindData()
        {
            if (binding) return;
            binding = true;
            try { BindDataCore(); } finally { binding = false; }
        }
        void BindDataCore()
        {
            if (cm != null) cm.PositionChanged -= Cm_PositionChanged;
            if (bindingList != null) bindingList.ListChanged -= List_ListChanged;
            cm = null; bindingList = null; list = null; props = null;
            if (dataSource != null)
            {
                if (BindingContext != null) try { cm = BindingContext[dataSource, dataMember] as CurrencyManager; } catch (ArgumentException) { }
                list = cm?.List ?? ListBindingHelper.GetList(dataSource, dataMember) as IList;
                props = cm?.GetItemProperties() ?? ListBindingHelper.GetListItemProperties(dataSource, dataMember, null);
                bindingList = list as IBindingList;
                if (bindingList != null) bindingList.ListChanged += List_ListChanged;
                if (cm != null) cm.PositionChanged += Cm_PositionChanged;
                if (OptionsBehavior.AutoPopulateColumns && Columns.Count == 0) PopulateColumns();
            }
            BuildNodes();
        }
        public void PopulateColumns()
        {
            if (props == null) return;
            BeginUpdate();
            try
            {
                foreach (PropertyDescriptor p in props)
                {
                    if (typeof(IList).IsAssignableFrom(p.PropertyType) || Columns.ColumnByFieldName(p.Name) != null) continue;
                    if (string.Equals(p.Name, keyFieldName, StringComparison.OrdinalIgnoreCase) || string.Equals(p.Name, parentFieldName, StringComparison.OrdinalIgnoreCase)) continue;
                    Columns.AddVisible(p.Name, p.DisplayName);
                }
            }
            finally { EndUpdate(); }
        }
        public void RefreshDataSource() => BuildNodes();
        void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && !IsTreeField(e.PropertyDescriptor)) { host.Invalidate(); return; }
            BuildNodes();
        }
        bool IsTreeField(PropertyDescriptor pd) => pd == null || string.Equals(pd.Name, keyFieldName, StringComparison.OrdinalIgnoreCase) || string.Equals(pd.Name, parentFieldName, StringComparison.OrdinalIgnoreCase);
        void Cm_PositionChanged(object sender, EventArgs e) { if (focusLock == 0 && cm != null) { var n = FindNodeByListIndex(cm.Position); if (n != null) SetFocusedNode(n, false); } }

        object ListValue(int index, string field)
        {
            var pd = props?.Find(field, true);
            return pd == null || index < 0 || index >= list.Count ? null : pd.GetValue(list[index]);
        }

        /// <summary>Makes one node per list item; a node's parent is the node whose key equals its parent field.</summary>
        void BuildNodes()
        {
            if (list == null) { if (dataSource != null || nextId == 0) { Nodes.ClearCore(); Visible.Clear(); host.SyncRows(); } return; }
            var expanded = new HashSet<object>(); object focusedKey = null;
            NodesIterator.DoOperation(n => { if (n.Expanded) expanded.Add(KeyOf(n)); });
            if (focusedNode != null) focusedKey = KeyOf(focusedNode);
            CloseEditorCore(false);
            Nodes.ClearCore(); Selection.Clear(); nextId = 0;
            var byKey = new Dictionary<object, TreeListNode>();
            var all = new List<TreeListNode>();
            for (int i = 0; i < list.Count; i++)
            {
                var n = new TreeListNode(nextId++, this, null) { ListIndex = i };
                all.Add(n);
                object k = ListValue(i, keyFieldName);
                if (k != null && !(k is DBNull) && !byKey.ContainsKey(k)) byKey[k] = n;
            }
            foreach (var n in all)
            {
                object p = ListValue(n.ListIndex, parentFieldName);
                if (p != null && !(p is DBNull) && byKey.TryGetValue(p, out var parent) && parent != n && !IsAncestor(n, parent)) { n.ParentNode = parent; parent.Nodes.AddCore(n); }
                else Nodes.AddCore(n);
                if (expanded.Contains(KeyOf(n) ?? new object())) n.SetExpandedRaw(true);
            }
            SortNodes(Nodes);
            TreeListNode focus = focusedKey != null && byKey.TryGetValue(focusedKey, out var f) ? f : cm != null ? FindNodeByListIndex(cm.Position) : null;
            focusedNode = null;
            OnNodesLayoutChanged();
            SetFocusedNode(focus ?? Nodes.FirstNode, false);
        }
        static bool IsAncestor(TreeListNode node, TreeListNode candidateChild) { for (var p = candidateChild.ParentNode; p != null; p = p.ParentNode) if (p == node) return true; return false; }
        object KeyOf(TreeListNode n) => n.ListIndex >= 0 ? ListValue(n.ListIndex, keyFieldName) : n.Id;
        void SortNodes(TreeListNodes nodes)
        {
            var sortCol = Columns.FirstOrDefault(c => c.SortOrder != DevExpress.Data.ColumnSortOrder.None);
            if (sortCol == null) return;
            var sorted = nodes.OrderBy(n => n.GetValue(sortCol), Comparer<object>.Create(XtraGrid.Views.Base.ColumnView.CompareValues)).ToList();
            if (sortCol.SortOrder == DevExpress.Data.ColumnSortOrder.Descending) sorted.Reverse();
            nodes.ClearCore(); foreach (var n in sorted) { nodes.AddCore(n); SortNodes(n.Nodes); }
        }

        /// <summary>Adds an unbound node; nodeData holds the values of the columns (by column index).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var n = new TreeListNode(nextId++, this, parentNode);
            n.Data = nodeData as object[] ?? new object[0];
            (parentNode?.Nodes ?? Nodes).AddCore(n);
            OnNodesLayoutChanged();
            if (focusedNode == null) SetFocusedNode(n, false);
            return n;
        }
        public void DeleteNode(TreeListNode node)
        {
            if (node == null) return;
            if (node.ListIndex >= 0 && list != null) { if (cm != null) cm.RemoveAt(node.ListIndex); else list.RemoveAt(node.ListIndex); return; }
            (node.ParentNode?.Nodes ?? Nodes).RemoveCore(node);
            Selection.Remove(node);
            if (focusedNode == node || focusedNode != null && focusedNode.HasAsParent(node)) { focusedNode = null; SetFocusedNode(node.ParentNode ?? Nodes.FirstNode, false); }
            OnNodesLayoutChanged();
        }

        public TreeListNode FindNodeByKeyID(object key) { TreeListNode r = null; NodesIterator.DoOperation(n => { if (r == null && Equals(KeyOf(n), key)) r = n; }); return r; }
        TreeListNode FindNodeByListIndex(int index) { TreeListNode r = null; NodesIterator.DoOperation(n => { if (n.ListIndex == index) r = n; }); return r; }
        /// <summary>The list item shown by a node (a DataRowView for tables).</summary>
        public object GetDataRecordByNode(TreeListNode node) => node != null && node.ListIndex >= 0 && list != null && node.ListIndex < list.Count ? list[node.ListIndex] : null;

        internal TreeListColumn ResolveColumn(object id) => id is TreeListColumn c ? c : id is int i ? (i >= 0 && i < Columns.Count ? Columns[i] : null) : id is string s ? Columns.ColumnByFieldName(s) : null;
        internal object GetNodeValueCore(TreeListNode node, object columnID)
        {
            var col = ResolveColumn(columnID);
            if (node.ListIndex >= 0) return ListValue(node.ListIndex, col?.FieldName ?? columnID as string ?? "");
            int i = col?.AbsoluteIndex ?? (columnID is int x ? x : -1);
            return node.Data != null && i >= 0 && i < node.Data.Length ? node.Data[i] : null;
        }
        internal void SetNodeValueCore(TreeListNode node, object columnID, object value)
        {
            var col = ResolveColumn(columnID);
            if (node.ListIndex >= 0)
            {
                var pd = props?.Find(col?.FieldName ?? columnID as string ?? "", true);
                if (pd == null || pd.IsReadOnly) return;
                object item = list[node.ListIndex];
                if (item is IEditableObject eo && editingItem != item) { EndCurrentEdit(); eo.BeginEdit(); editingItem = item; }
                pd.SetValue(item, ConvertTo(value, pd.PropertyType, item is DataRowView));
                // a node other than the focused one (a value carried to a parent or a child) is posted at once
                if (node != focusedNode) EndCurrentEdit();
            }
            else
            {
                int i = col?.AbsoluteIndex ?? (columnID is int x ? x : -1);
                if (i < 0) return;
                if (node.Data == null || node.Data.Length <= i) { var d = new object[Math.Max(Columns.Count, i + 1)]; node.Data?.CopyTo(d, 0); node.Data = d; }
                node.Data[i] = value;
            }
            host.Invalidate();
        }
        static object ConvertTo(object value, Type t, bool dbNull)
        {
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            if (value == null || value is DBNull || value is string s && s.Length == 0 && u != typeof(string)) return dbNull ? DBNull.Value : null;
            if (u.IsInstanceOfType(value) || u == typeof(object)) return value;
            return value is IConvertible && typeof(IConvertible).IsAssignableFrom(u) ? Convert.ChangeType(value, u) : value;
        }
        void EndCurrentEdit()
        {
            if (editingItem is IEditableObject eo) { try { if (cm != null && cm.Current == editingItem) cm.EndCurrentEdit(); else eo.EndEdit(); } catch (Exception ex) { MessageBox.Show(ex.Message); } }
            editingItem = null;
        }
        public object GetNodeValue(TreeListNode node, string fieldName) => node?.GetValue(fieldName);
        public object GetNodeValue(TreeListNode node, TreeListColumn column) => node?.GetValue(column);
        internal Type GetColumnType(TreeListColumn c) => props?.Find(c.FieldName, true)?.PropertyType ?? (Nodes.Count > 0 && Nodes[0].GetValue(c) is object v ? v.GetType() : typeof(object));
        internal RepositoryItem GetDefaultRepositoryItem(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (!defaultItems.TryGetValue(t, out var r))
                defaultItems[t] = r = t == typeof(bool) ? new RepositoryItemCheckEdit() : t == typeof(DateTime) ? new RepositoryItemDateEdit() : (RepositoryItem)new RepositoryItemTextEdit();
            return r;
        }
        internal string GetDisplayText(TreeListNode node, TreeListColumn c)
        {
            object v = node.GetValue(c);
            return c.RealColumnEdit?.GetDisplayText(v) ?? Convert.ToString(v);
        }

        // ---------------- focus, expand, check -----------------
        public TreeListNode FocusedNode { get => focusedNode; set => SetFocusedNode(value, true); }
        public TreeListColumn FocusedColumn
        {
            get => focusedColumn;
            set { if (focusedColumn == value) return; CloseEditorCore(true); focusedColumn = value; host.SyncCurrentCell(); host.Invalidate(); }
        }
        internal void SetFocusedNode(TreeListNode node, bool syncCurrency)
        {
            if (node == focusedNode) return;
            if (!CloseEditorCore(true)) return;
            EndCurrentEdit();
            for (var p = node?.ParentNode; p != null; p = p.ParentNode) if (!p.Expanded) { p.SetExpandedRaw(true); OnNodesLayoutChanged(); }
            var old = focusedNode; focusedNode = node;
            if (syncCurrency && cm != null && node != null && node.ListIndex >= 0 && cm.Position != node.ListIndex) { focusLock++; try { cm.Position = node.ListIndex; } finally { focusLock--; } }
            if (focusedColumn == null) focusedColumn = VisibleColumns.FirstOrDefault();
            host.SyncCurrentCell();
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            host.Invalidate();
        }
        internal void ToggleExpand(TreeListNode n) { if (n.HasChildren) n.Expanded = !n.Expanded; }
        internal void ToggleCheck(TreeListNode n) { n.Checked = !n.Checked; AfterCheckNode?.Invoke(this, new NodeEventArgs(n)); host.Invalidate(); }
        public void ExpandAll() { BeginUpdate(); try { foreach (var n in Nodes) n.ExpandAll(); } finally { EndUpdate(); } }
        public void CollapseAll() { BeginUpdate(); try { foreach (var n in Nodes) n.CollapseAll(); } finally { EndUpdate(); } }
        public void MoveNext() { int i = Visible.IndexOf(focusedNode); if (i + 1 < Visible.Count) FocusedNode = Visible[i + 1]; }
        public void MovePrev() { int i = Visible.IndexOf(focusedNode); if (i > 0) FocusedNode = Visible[i - 1]; }
        public TreeListNode GetNodeByVisibleIndex(int index) => index >= 0 && index < Visible.Count ? Visible[index] : null;
        public int GetVisibleIndexByNode(TreeListNode node) => Visible.IndexOf(node);
        public TreeListHitInfo CalcHitInfo(Point pt) => host.CalcHitInfo(new Point(pt.X - host.Left, pt.Y - host.Top));

        // ---------------- editing -----------------
        /// <summary>Opens the focused column's editor (from its repository item) over the focused cell.</summary>
        public void ShowEditor()
        {
            var c = focusedColumn;
            if (ActiveEditor != null || c == null || focusedNode == null || !OptionsBehavior.Editable || !c.OptionsColumn.AllowEdit) return;
            var ri = c.RealColumnEdit ?? new RepositoryItemTextEdit();
            var ed = ri.CreateEditor();
            ed.InplaceType = true;
            if (c.OptionsColumn.ReadOnly) ed.Properties.ReadOnly = true;
            ed.Properties.LockEvents();
            try { ed.EditValue = focusedNode.GetValue(c); } finally { ed.Properties.UnLockEvents(); }
            ed.IsModified = false;
            ActiveEditor = ed;
            // a tick goes into the node's row at once (a pop-up's OK ends the rows' edits while its cell is still open)
            if (ed is CheckEdit) ed.EditValueChanged += (s, e) => { if (ActiveEditor == s) PostEditor(); };
            host.PlaceEditor(ed);
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }
        public void HideEditor()
        {
            var ed = ActiveEditor; if (ed == null) return;
            ActiveEditor = null;
            host.RemoveEditor(ed);
            HiddenEditor?.Invoke(this, EventArgs.Empty);
            ed.Dispose();
        }
        /// <summary>
        /// When the value cannot be converted or stored, this stub shows the exception message in a
        /// message box, keeps the editor open and returns false. The real TreeList raises its
        /// InvalidValueException event for this case instead.
        /// </summary>
        public bool PostEditor()
        {
            var ed = ActiveEditor;
            if (ed == null || !ed.IsModified || focusedNode == null) return true;
            try { focusedNode.SetValue(focusedColumn, ed.EditValue); ed.IsModified = false; return true; }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is OverflowException || ex is DataException) { MessageBox.Show(ex.Message); return false; }
        }
        public void CloseEditor() => CloseEditorCore(true);
        internal bool CloseEditorCore(bool post)
        {
            var ed = ActiveEditor;
            if (ed == null) return true;
            bool modified = ed.IsModified;
            if (post && !ed.DoValidate()) return false;
            ed.IsModified = modified;
            if (post && !PostEditor()) return false;
            HideEditor();
            return true;
        }

        internal void ShowColumnMenu(TreeListHitInfo hi, Point pt)
        {
            var e = new TreeListMenuEventArgs(hi.Column != null && OptionsMenu.EnableColumnMenu ? new TreeListColumnMenu(this) : null, hi, pt);
            ShowTreeListMenu?.Invoke(this, e);
            if (e.Allow && e.Menu != null) { e.Menu.Init(hi); e.Menu.Show(pt); }
        }
        internal void RaiseKeyDown(KeyEventArgs e) => OnKeyDown(e);
        internal void RaiseKeyUp(KeyEventArgs e) => OnKeyUp(e);
        internal void RaiseDoubleClick(EventArgs e) => OnDoubleClick(e);
        internal void RaiseClick(EventArgs e) => OnClick(e);
        internal void RaiseMouseUp(MouseEventArgs e) => OnMouseUp(e);

        internal AppearanceObject GetCellAppearance(TreeListNode n, TreeListColumn c, int visibleIndex)
        {
            bool focused = n == focusedNode, selected = focused || OptionsSelection.MultiSelect && Selection.Contains(n);
            var d = XtraGrid.Views.Grid.GridViewAppearances.Defaults; var a = Appearance;
            var src = new List<AppearanceObject>();
            if (focused && c == focusedColumn && OptionsSelection.EnableAppearanceFocusedCell) src.Add(a.FocusedCell);
            if (focused) src.Add(a.FocusedRow);
            if (selected) src.Add(a.SelectedRow);
            if (focused) src.Add(d.FocusedRow); else if (selected) src.Add(d.SelectedRow);
            if (OptionsView.EnableAppearanceEvenRow && visibleIndex % 2 == 0) src.Add(a.EvenRow);
            if (OptionsView.EnableAppearanceOddRow && visibleIndex % 2 == 1) src.Add(a.OddRow);
            src.Add(c.AppearanceCell); src.Add(a.Row);
            src.Add(d.Row);
            return XtraGrid.Views.Base.BaseViewPainter.Merge(src, Font);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing) { HideEditor(); if (bindingList != null) bindingList.ListChanged -= List_ListChanged; if (cm != null) cm.PositionChanged -= Cm_PositionChanged; }
            base.Dispose(disposing);
        }
    }

    /// <summary>The DataGridView showing the tree list's expanded nodes.</summary>
    [ToolboxItem(false)]
    internal class TreeHost : DataGridView
    {
        const int Indent = 16;
        readonly TreeList tree; int syncing; bool cellWasFocused;
        public TreeHost(TreeList tree)
        {
            this.tree = tree;
            VirtualMode = true; ReadOnly = true; EditMode = DataGridViewEditMode.EditProgrammatically;
            AllowUserToAddRows = AllowUserToDeleteRows = AllowUserToResizeRows = false;
            SelectionMode = DataGridViewSelectionMode.CellSelect; MultiSelect = false; StandardTab = true;
            RowHeadersWidth = 22; RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing; ColumnHeadersHeight = 22;
            BorderStyle = BorderStyle.None; BackgroundColor = SystemColors.Window; DoubleBuffered = true; RowTemplate.Height = 20;
        }
        TreeListColumn ColumnAt(int i) => i >= 0 && i < Columns.Count ? Columns[i].Tag as TreeListColumn : null;
        TreeListNode NodeAt(int r) => tree.GetNodeByVisibleIndex(r);

        internal void SyncColumns()
        {
            syncing++;
            try
            {
                var cols = tree.VisibleColumns.ToList();
                if (!Columns.Cast<DataGridViewColumn>().Select(c => c.Tag).SequenceEqual(cols))
                {
                    Columns.Clear();
                    foreach (var c in cols) Columns.Add(new DataGridViewTextBoxColumn { Tag = c, SortMode = DataGridViewColumnSortMode.Programmatic, Name = c.Name });
                }
                foreach (DataGridViewColumn dc in Columns)
                {
                    var c = (TreeListColumn)dc.Tag;
                    dc.HeaderText = c.Caption; dc.MinimumWidth = Math.Max(2, c.MinWidth);
                    dc.AutoSizeMode = tree.OptionsView.AutoWidth && !c.OptionsColumn.FixedWidth ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None;
                    if (dc.AutoSizeMode == DataGridViewAutoSizeColumnMode.Fill) dc.FillWeight = Math.Max(1, c.Width); else dc.Width = c.Width;
                }
                RowHeadersVisible = tree.OptionsView.ShowIndicator; ColumnHeadersVisible = tree.OptionsView.ShowColumns;
            }
            finally { syncing--; }
            SyncRows();
        }
        internal void SyncRows()
        {
            syncing++;
            try { XtraGrid.GridHost.SetRowCount(this, Columns.Count == 0 ? 0 : tree.Visible.Count); }
            finally { syncing--; }
            SyncCurrentCell(); Invalidate();
        }
        internal void SyncCurrentCell()
        {
            if (syncing > 0) return;
            int r = tree.GetVisibleIndexByNode(tree.FocusedNode);
            int c = Columns.Cast<DataGridViewColumn>().FirstOrDefault(d => d.Tag == tree.FocusedColumn)?.Index ?? (Columns.Count > 0 ? 0 : -1);
            syncing++;
            try { if (r < 0 || c < 0 || r >= RowCount) CurrentCell = null; else if (CurrentCell == null || CurrentCell.RowIndex != r || CurrentCell.ColumnIndex != c) CurrentCell = this[c, r]; }
            catch (InvalidOperationException) { }
            finally { syncing--; }
        }
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (syncing > 0 || CurrentCell == null) return;
            syncing++;
            try { tree.SetFocusedNode(NodeAt(CurrentCell.RowIndex), true); var c = ColumnAt(CurrentCell.ColumnIndex); if (c != null) tree.FocusedColumn = c; }
            finally { syncing--; }
        }
        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            var n = NodeAt(e.RowIndex); var c = ColumnAt(e.ColumnIndex);
            e.Value = n != null && c != null ? tree.GetDisplayText(n, c) : null;
        }

        Rectangle ExpandBox(Rectangle cell, TreeListNode n) => new Rectangle(cell.X + n.Level * Indent + 3, cell.Y + (cell.Height - 9) / 2, 9, 9);
        Rectangle CheckBox(Rectangle cell, TreeListNode n) => new Rectangle(cell.X + (n.Level + 1) * Indent + 2, cell.Y + (cell.Height - 13) / 2, 13, 13);
        int ContentOffset(TreeListNode n) => (n.Level + 1) * Indent + (tree.OptionsView.ShowCheckBoxes ? 17 : 0) + (n.StateImageIndex >= 0 && tree.StateImageList != null ? 18 : 0);

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            e.Handled = true;
            using (var cache = new GraphicsCache(e.Graphics))
            {
                var r = e.CellBounds;
                if (e.RowIndex < 0 || e.ColumnIndex < 0)
                {
                    var hp = XtraGrid.Views.Base.BaseViewPainter.Merge(new[] { e.ColumnIndex >= 0 ? ColumnAt(e.ColumnIndex).AppearanceHeader : null, tree.Appearance.HeaderPanel, XtraGrid.Views.Grid.GridViewAppearances.Defaults.HeaderPanel }, tree.Font);
                    if (e.RowIndex < 0 && e.ColumnIndex >= 0) new ObjectPainter().DrawObject(new HeaderObjectInfoArgs { Cache = cache, Bounds = r, Appearance = hp, Caption = ColumnAt(e.ColumnIndex).Caption, CaptionRect = Rectangle.Inflate(r, -3, 0) });
                    else
                    {
                        bool focused = e.RowIndex >= 0 && NodeAt(e.RowIndex) == tree.FocusedNode;
                        new ObjectPainter().DrawObject(new IndicatorObjectInfoArgs(r, hp, XtraGrid.Views.Grid.Drawing.GridPainter.Indicator, focused ? (tree.ActiveEditor != null ? 1 : 0) : -1, IndicatorKind.Row) { Cache = cache });
                        ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
                    }
                    return;
                }
                var n = NodeAt(e.RowIndex); var c = ColumnAt(e.ColumnIndex);
                if (n == null || c == null) return;
                var app = tree.GetCellAppearance(n, c, e.RowIndex);
                var content = r;
                if (e.ColumnIndex == 0)
                {
                    tree.Appearance.Row.FillRectangle(cache, r);
                    cache.Graphics.FillRectangle(cache.GetSolidBrush(BackgroundColor), new Rectangle(r.X, r.Y, ContentOffset(n), r.Height));
                    if (n.HasChildren)
                    {
                        var b = ExpandBox(r, n);
                        e.Graphics.FillRectangle(Brushes.White, b); e.Graphics.DrawRectangle(Pens.Gray, b);
                        e.Graphics.DrawLine(Pens.Black, b.X + 2, b.Y + 4, b.X + 6, b.Y + 4);
                        if (!n.Expanded) e.Graphics.DrawLine(Pens.Black, b.X + 4, b.Y + 2, b.X + 4, b.Y + 6);
                    }
                    if (tree.OptionsView.ShowCheckBoxes)
                        ControlPaint.DrawCheckBox(e.Graphics, CheckBox(r, n), n.CheckState == CheckState.Checked ? ButtonState.Checked : n.CheckState == CheckState.Indeterminate ? ButtonState.Checked | ButtonState.Inactive : ButtonState.Normal);
                    var img = ImageCollection.GetImageListImage(tree.StateImageList, n.StateImageIndex);
                    if (img != null) e.Graphics.DrawImage(img, r.X + ContentOffset(n) - 18, r.Y + (r.Height - 16) / 2, 16, 16);
                    int off = ContentOffset(n);
                    content = new Rectangle(r.X + off, r.Y, Math.Max(0, r.Width - off), r.Height);
                }
                var ri = c.RealColumnEdit ?? new RepositoryItemTextEdit();
                var info = ri.CreateViewInfo();
                info.EditValue = n.GetValue(c); info.SetDisplayText(tree.GetDisplayText(n, c)); info.Bounds = info.ClientRect = content;
                XtraGrid.Views.Base.BaseViewPainter.DrawEditValue(cache, info, content, app);
                if (tree.OptionsView.ShowHorzLines) e.Graphics.DrawLine(cache.GetPen(Color.FromArgb(216, 216, 216)), r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
                if (tree.OptionsView.ShowVertLines) e.Graphics.DrawLine(cache.GetPen(Color.FromArgb(216, 216, 216)), r.Right - 1, r.Top, r.Right - 1, r.Bottom);
            }
        }

        internal TreeListHitInfo CalcHitInfo(Point p)
        {
            var hi = new TreeListHitInfo { MousePoint = p };
            var t = HitTest(p.X, p.Y);
            hi.Column = ColumnAt(t.ColumnIndex);
            if (t.Type == DataGridViewHitTestType.ColumnHeader) hi.HitInfoType = HitInfoType.Column;
            else if (t.Type == DataGridViewHitTestType.RowHeader) { hi.HitInfoType = HitInfoType.RowIndicator; hi.Node = NodeAt(t.RowIndex); }
            else if (t.Type == DataGridViewHitTestType.Cell)
            {
                hi.Node = NodeAt(t.RowIndex); hi.HitInfoType = HitInfoType.Cell;
                if (t.ColumnIndex == 0 && hi.Node != null)
                {
                    var r = GetCellDisplayRectangle(0, t.RowIndex, false);
                    if (hi.Node.HasChildren && Rectangle.Inflate(ExpandBox(r, hi.Node), 3, 3).Contains(p)) hi.HitInfoType = HitInfoType.Button;
                    else if (tree.OptionsView.ShowCheckBoxes && CheckBox(r, hi.Node).Contains(p)) hi.HitInfoType = HitInfoType.NodeCheckBox;
                }
            }
            else hi.HitInfoType = p.Y < ColumnHeadersHeight && ColumnHeadersVisible ? HitInfoType.ColumnPanel : HitInfoType.Empty;
            return hi;
        }
        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                var hi = CalcHitInfo(PointToClient(Cursor.Position));
                cellWasFocused = hi.Node == tree.FocusedNode && hi.Column == tree.FocusedColumn;
                tree.CloseEditorCore(true);
                if (e.Button == MouseButtons.Left && hi.HitInfoType == HitInfoType.Button) { tree.ToggleExpand(hi.Node); return; }
                if (e.Button == MouseButtons.Left && hi.HitInfoType == HitInfoType.NodeCheckBox) { tree.ToggleCheck(hi.Node); return; }
                var n = NodeAt(e.RowIndex);
                if (tree.OptionsSelection.MultiSelect && n != null)
                {
                    // Multi-selection here knows only plain click, which resets the selection to
                    // the clicked node, and Ctrl+click, which toggles one node. Shift+click does
                    // not select a range of nodes here, as it does in the real TreeList.
                    if ((ModifierKeys & Keys.Control) == 0) tree.Selection.Clear();
                    if (tree.Selection.Contains(n)) tree.Selection.Remove(n); else tree.Selection.Add(n);
                }
            }
            base.OnCellMouseDown(e);
        }
        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            if (e.RowIndex < 0 && ColumnAt(e.ColumnIndex) is TreeListColumn c && c.OptionsColumn.AllowSort && Cursor.Current != Cursors.SizeWE)
            {
                foreach (var o in tree.Columns.Where(x => x != c)) o.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                c.SortOrder = c.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.Ascending;
            }
            else if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && ModifierKeys == Keys.None)
            {
                var hi = CalcHitInfo(PointToClient(Cursor.Position));
                if (hi.HitInfoType == HitInfoType.Cell && (cellWasFocused || ColumnAt(e.ColumnIndex)?.RealColumnEdit is RepositoryItemCheckEdit)) tree.ShowEditor();
                if (hi.HitInfoType == HitInfoType.Cell && ColumnAt(e.ColumnIndex)?.RealColumnEdit is RepositoryItemCheckEdit && tree.ActiveEditor is CheckEdit ce && !ce.Properties.ReadOnly) ce.Toggle(); // as in a grid
            }
        }
        protected override void OnCellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseDoubleClick(e);
            if (e.RowIndex >= 0 && tree.OptionsBehavior.AllowExpandOnDblClick && tree.ActiveEditor == null && NodeAt(e.RowIndex) is TreeListNode n) tree.ToggleExpand(n);
        }
        protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); tree.RaiseDoubleClick(e); }
        protected override void OnClick(EventArgs e) { base.OnClick(e); tree.RaiseClick(e); }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var p = new Point(e.X + Left, e.Y + Top);
            if (e.Button == MouseButtons.Right)
            {
                var hi = CalcHitInfo(e.Location);
                if (hi.HitInfoType == HitInfoType.Column) tree.ShowColumnMenu(hi, p);
                else tree.ContextMenuStrip?.Show(tree, p);
            }
            tree.RaiseMouseUp(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
        }
        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (syncing == 0 && e.Column.Tag is TreeListColumn c && e.Column.AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill) { syncing++; try { c.Width = e.Column.Width; } finally { syncing--; } }
        }
        protected override void OnScroll(ScrollEventArgs e) { tree.CloseEditorCore(true); base.OnScroll(e); }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            tree.RaiseKeyDown(e);
            if (e.Handled) return;
            var n = tree.FocusedNode;
            if (n != null && e.Modifiers == Keys.None)
            {
                if ((e.KeyCode == Keys.Right || e.KeyCode == Keys.Add) && n.HasChildren && !n.Expanded) { tree.ToggleExpand(n); e.Handled = true; }
                else if ((e.KeyCode == Keys.Left || e.KeyCode == Keys.Subtract) && n.Expanded) { tree.ToggleExpand(n); e.Handled = true; }
                else if (e.KeyCode == Keys.Left && n.ParentNode != null && CurrentCell?.ColumnIndex == 0) { tree.FocusedNode = n.ParentNode; e.Handled = true; }
                else if (e.KeyCode == Keys.Space && tree.OptionsView.ShowCheckBoxes) { tree.ToggleCheck(n); e.Handled = true; }
                else if (e.KeyCode == Keys.F2) { tree.ShowEditor(); e.Handled = true; }
            }
            if (!e.Handled) base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e) { tree.RaiseKeyUp(e); if (!e.Handled) base.OnKeyUp(e); }
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None && tree.ActiveEditor == null) { tree.ShowEditor(); return true; }
            return base.ProcessDataGridViewKey(e);
        }
        // Enter in the in-place editor is the editor's (its KeyDown posts the value and ends the edit), not DataGridView's dialog key
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter && tree.ActiveEditor != null) return false;
            return base.ProcessDialogKey(keyData);
        }

        internal void PlaceEditor(BaseEdit editor)
        {
            if (CurrentCell == null) SyncCurrentCell();
            if (CurrentCell == null) return;
            var r = GetCellDisplayRectangle(CurrentCell.ColumnIndex, CurrentCell.RowIndex, false);
            if (CurrentCell.ColumnIndex == 0 && tree.FocusedNode != null) { int off = ContentOffset(tree.FocusedNode); r = new Rectangle(r.X + off, r.Y, Math.Max(10, r.Width - off), r.Height); }
            editor.Bounds = r;
            Controls.Add(editor);
            editor.KeyDown += Editor_KeyDown;
            editor.Leave += Editor_Leave;
            editor.Focus();
        }
        internal void RemoveEditor(BaseEdit editor)
        {
            editor.KeyDown -= Editor_KeyDown; editor.Leave -= Editor_Leave;
            bool hadFocus = editor.ContainsFocus;
            Controls.Remove(editor);
            if (hadFocus && !IsDisposed) Focus();
            Invalidate();
        }
        void Editor_Leave(object sender, EventArgs e) => BeginInvoke((Action)(() => { if (tree.ActiveEditor == sender && !((Control)sender).ContainsFocus) tree.CloseEditorCore(true); }));
        void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Handled || e.Modifiers != Keys.None || sender is PopupBaseEdit pe && pe.IsPopupOpen) return;
            if (e.KeyCode == Keys.Escape) { tree.HideEditor(); e.Handled = true; }
            else if (e.KeyCode == Keys.Enter && !(sender is MemoEdit)) { tree.CloseEditorCore(true); e.Handled = true; }
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !(sender is MemoEdit))
            {
                if (!tree.CloseEditorCore(true)) return;
                if (e.KeyCode == Keys.Up) tree.MovePrev(); else tree.MoveNext();
                e.Handled = true;
            }
        }
    }
}
