// Part of the stand-in for the DevExpress WinForms controls (not the real suite): tree list nodes, node
// collections, node operations and the tree list's event arguments and hit information.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        bool expanded; internal object[] Data; internal int ListIndex = -1;
        internal TreeListNode(int id, TreeList tree, TreeListNode parent) { Id = id; TreeList = tree; ParentNode = parent; Nodes = new TreeListNodes(tree, this); }
        public int Id { get; }
        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public bool HasChildren => Nodes.Count > 0;
        public int StateImageIndex { get; set; } = -1;
        public bool Visible { get; set; } = true;
        public bool Expanded { get => expanded; set { if (expanded == value) return; expanded = value; TreeList?.OnNodesLayoutChanged(); } }
        public bool Checked { get => CheckState == System.Windows.Forms.CheckState.Checked; set => CheckState = value ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked; }
        public System.Windows.Forms.CheckState CheckState { get; set; }

        /// <summary>The value of a column (given as a TreeListColumn, a field name or a column index).</summary>
        public object this[object columnID] { get => GetValue(columnID); set => SetValue(columnID, value); }
        public object GetValue(object columnID) => TreeList?.GetNodeValueCore(this, columnID);
        public void SetValue(object columnID, object value) => TreeList?.SetNodeValueCore(this, columnID, value);
        public void ExpandAll() { Expanded = true; foreach (TreeListNode n in Nodes) n.ExpandAll(); }
        public void CollapseAll() { Expanded = false; foreach (TreeListNode n in Nodes) n.CollapseAll(); }
        public bool HasAsParent(TreeListNode node) { for (var p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true; return false; }
        internal void SetExpandedRaw(bool e) => expanded = e;
    }

    public class TreeListNodes : IEnumerable<TreeListNode>, IEnumerable
    {
        readonly List<TreeListNode> list = new List<TreeListNode>();
        internal TreeListNodes(TreeList tree, TreeListNode parent) { TreeList = tree; ParentNode = parent; }
        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public int Count => list.Count;
        public TreeListNode this[int index] => list[index];
        public TreeListNode FirstNode => list.Count > 0 ? list[0] : null;
        public int IndexOf(TreeListNode node) => list.IndexOf(node);
        internal void AddCore(TreeListNode n) => list.Add(n);
        internal void RemoveCore(TreeListNode n) => list.Remove(n);
        internal void ClearCore() => list.Clear();
        public IEnumerator<TreeListNode> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    /// <summary>Runs operations over the nodes of a tree list, depth first.</summary>
    public class TreeListNodesIterator
    {
        readonly TreeList tree;
        internal TreeListNodesIterator(TreeList tree) { this.tree = tree; }
        public void DoOperation(TreeListOperation operation) => DoOperation(tree.Nodes, operation);
        public void DoOperation(TreeListNodes nodes, TreeListOperation operation)
        {
            foreach (var n in nodes.ToList())
            {
                // A false answer only ends the loop over the current sibling list. If the
                // iteration is inside a nested call, the parent's loop goes on with the parent's
                // next sibling, so the walk does not stop as a whole. In DevExpress a false
                // CanContinueIteration ends the whole traversal.
                if (operation.CanContinueIteration(n) == false) return;
                operation.Execute(n);
                if (n.HasChildren && (operation.NeedsFullIteration || n.Expanded) && operation.NeedsVisitChildren(n)) DoOperation(n.Nodes, operation);
            }
        }
        public void DoOperation(Action<TreeListNode> action) => DoOperation(new TreeListOperationAccumulate(action));
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>An action run on each node by TreeListNodesIterator.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
        public virtual bool NeedsFullIteration => true;
        public virtual bool NeedsVisitChildren(TreeListNode node) => true;
        public virtual bool CanContinueIteration(TreeListNode node) => true;
    }
    public class TreeListOperationAccumulate : TreeListOperation
    {
        readonly Action<TreeListNode> action;
        public TreeListOperationAccumulate(Action<TreeListNode> action) { this.action = action; }
        public override void Execute(TreeListNode node) => action(node);
    }
}

namespace DevExpress.XtraTreeList
{
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
    }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public enum HitInfoType { None, Empty, Cell, Button, Column, ColumnEdge, ColumnPanel, RowIndicator, StateImage, SelectImage, NodeCheckBox, Row }

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public System.Drawing.Point MousePoint { get; internal set; }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>A cell of the tree list being drawn.</summary>
    public class CellInfo
    {
        public CellInfo(TreeListNode node, TreeListColumn column, System.Drawing.Rectangle bounds) { Node = node; Column = column; Bounds = bounds; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public System.Drawing.Rectangle Bounds { get; }
    }
}
