/*
 * Makes a check-box column of a tree list toggle the focused node and, optionally, cascade the new
 * state up to its ancestors and down to its descendants. Activate hooks the tree's ShownEditor
 * only when the owner is a tree column edited by MDRepositoryItemCheckEdit, and takes the field
 * name from the owner's field definition. tree_ShownEditor applies the first toggle and stores it
 * in editValue. Later EditValueChanged events of that editor toggle again from the stored state,
 * except the first one raised after opening. SetParentColumnValue and SetChildrenColumnValue
 * perform the cascades recursively.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace Welroren.MDA.PlugIn
{
    public class TreeCheckBoxSelectedPlugin : BasePlugin_IPresentItem
    {


        /// <summary>
        /// When true, a node's new state is copied to all of its descendants.
        /// </summary>
        public bool IsChildChangIfParentChang { get; set; }

        /// <summary>
        /// When true, checking a node checks all of its ancestors, and unchecking climbs only while
        /// no sibling is still checked.
        /// </summary>
        public bool IsParentChangIfChildChang { get; set; }

        MDTreeList tree = null;

        CheckEdit activeEditor = null;
        TreeListNode focusedNode = null;
        bool editValue;
        bool isFirstClick = true;
        string fieldName = string.Empty;

        public TreeCheckBoxSelectedPlugin(IEditWrapper owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();

            if (Owner.EditItem is TreeListColumn && (Owner.EditItem as TreeListColumn).ColumnEdit is MDRepositoryItemCheckEdit)
            {
                fieldName = Owner.Define.Field.Field_Name;

                tree = Owner.ParentEdit as MDTreeList;
                
                tree.ShownEditor += new EventHandler(tree_ShownEditor);
            }
        }

        void tree_ShownEditor(object sender, EventArgs e)
        {
            isFirstClick = true;

            if (tree != null)
            {
                if (tree.FocusedColumn.FieldName != fieldName) return;

                if (activeEditor != null)
                    activeEditor.EditValueChanged -= new EventHandler(activeEditor_EditValueChanged);
                activeEditor = tree.ActiveEditor as CheckEdit;
                focusedNode = tree.FocusedNode;

                if (activeEditor == null) return;
                activeEditor.EditValueChanged += new EventHandler(activeEditor_EditValueChanged);

            }

             //如果选中值加上树父子处理

            bool value = TConvert.ToBoolean(activeEditor.EditValue);

            // The editor still shows the old value, so the node gets the opposite, and both
            // cascades run with that same new value.
            focusedNode[fieldName] = !value;

            if (IsParentChangIfChildChang)
                SetParentColumnValue(focusedNode, !value);

            if (IsChildChangIfParentChang)
                SetChildrenColumnValue(focusedNode, !value);


            editValue = !value;
        }

        void activeEditor_EditValueChanged(object sender, EventArgs e)
        {
            if (isFirstClick)
            {
                isFirstClick = false;
            }
            else
            {
                // Toggles from the stored state rather than the editor value; for example,
                // editValue true writes false and cascades false.
                bool value = editValue;
                //当前焦点上加上树父子处理

                focusedNode[fieldName] = !value;
                if (IsParentChangIfChildChang)
                    SetParentColumnValue(focusedNode, !value);

                if (IsChildChangIfParentChang)
                    SetChildrenColumnValue(focusedNode, !value);


                editValue = !editValue;
            }

        }

        /// <summary>
        /// 设置所有父节点的选择
        /// </summary>
        /// <param name="node">当前选中焦点的节点</param>
        /// <param name="value">指被选中假或真 被选中为真</param>
        private void SetParentColumnValue(TreeListNode node, bool value)
        {
            if (node != null && node.ParentNode != null)
            {
                // Checking climbs unconditionally: every ancestor up to the root is set to true,
                // and a value is written only where it differs.
                if (value == true)
                {
                    //选中父节点后设置它的选中状态
                    if (TConvert.ToBoolean(node.ParentNode[fieldName]) != value)
                        node.ParentNode[fieldName] = value;
                    SetParentColumnValue(node.ParentNode, value);

                }
                else
                {
                    //选中子节点后撤选父节点时，只能父节点下边的其它节点都未被选中撤销选中才有效
                    bool other = true;
                    // Unchecking stops at the first ancestor that still has another checked child;
                    // for example, unchecking one of two checked siblings leaves the parent
                    // checked and touches nothing above it.
                    foreach (TreeListNode selected in node.ParentNode.Nodes)
                    {
                        if (selected != node && TConvert.ToBoolean(selected[fieldName]))
                        {
                            other = false;
                            return;
                        }
                    }
                    if (other)
                    {
                        node.ParentNode[fieldName] = value;
                        SetParentColumnValue(node.ParentNode, value);
                    }

                }
            }
        }

        /// <summary>
        /// 设置所有子节点的选择
        /// </summary>
        /// <param name="node">当前选中焦点的节点</param>
        /// <param name="value">指被选中假或真 被选中为真</param>
        private void SetChildrenColumnValue(TreeListNode node, bool value)
        {
            // Depth-first: each child's subtree is set before the child itself, and only differing
            // values are written.
            if (node.Nodes != null && node.Nodes.Count > 0)
            {
                for (int i = 0; i < node.Nodes.Count; i++)
                {
                    SetChildrenColumnValue(node.Nodes[i], value);
                    if (TConvert.ToBoolean(node.Nodes[i][fieldName]) != value)
                        node.Nodes[i][fieldName] = value;
                }
            }
        }
        protected override void Deactivate()
        {
            // Only ShownEditor was hooked, so only that event is unhooked.
            if (tree != null)
                tree.ShownEditor -= new System.EventHandler(tree_ShownEditor);

            base.Deactivate();
        }
    }
}
