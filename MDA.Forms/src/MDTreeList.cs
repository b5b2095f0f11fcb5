/*
 * Builds MDTreeList controls from edit wrapper definitions and provides small helper types for
 * tree lists. The builder takes a native tree list from the owner or creates a new one. It then
 * binds the list to the owner's entity and table, picks the parent-key field, and builds each
 * sub-control definition into it between BeginUpdate and EndUpdate. MDTreeListOperation collects
 * the non-zero integer values of one column across the nodes. The two event-args classes carry a
 * cancel flag with a parent row, and a hit info with a done flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms {
    public class MDTreeListBuilder : BaseEditBuilder {

        public override object Build(IEditWrapper editWrapper) {
            if (editWrapper.Define == null || editWrapper.Owner == null)
                return null;
            // Without a table in the definition, no bind string and no parent field are set.
            TBindSource bindSource = editWrapper.Define.Table == null ? null : editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);
            MDTreeList treeList;
            if (editWrapper.Define.IsNative) {
                // A native tree list already belongs to the owner, so it is looked up by control
                // name and given this wrapper instead of being constructed.
                treeList = editWrapper.Owner.GetNativeUnit(editWrapper.Define.Control_Name) as MDTreeList;
                treeList.EditWrapper = editWrapper;
            }
            else
                treeList = new MDTreeList(editWrapper);
            treeList.DataBind.Entity = editWrapper.Owner.Entity;
            if (editWrapper.Define.Table != null)
                treeList.DataBind.BindString = editWrapper.Define.Table.Name.ToUpper();
            treeList.Name = editWrapper.Define.Control_Name;
            if (editWrapper.Define.Table != null) {
                // The parent field is resolved in order: first the field mapped to "Parent_ID"
                // through the ISupportTree interface, then a field named "Parent_id". If neither
                // exists, building fails with an exception naming the table.
                FieldDefine fieldDefine = editWrapper.Define.Table.Table.GetFieldByInterface("ISupportTree", "Parent_ID", false);
                if (fieldDefine != null)
                    treeList.ParentFieldName = fieldDefine.Field_Name;
                else {
                    FieldDefine defineTmp = editWrapper.Define.Table.Table.Fields["Parent_id"];
                    if (defineTmp != null)
                        treeList.ParentFieldName = defineTmp.Field_Name;
                    else
                        throw new Exception(string.Format("表 {0} 中没有生成Tree需要的的父子关系字段Parent_id,请在表 {0} 中添加字段Parent_id或实现接口ISupportTree", editWrapper.Define.Table.Table.Table_Name));
                }
            }

            // Sub-controls are built into the tree list between BeginUpdate and EndUpdate.
            treeList.BeginUpdate();
            foreach (ControlDefine define in editWrapper.Define.SubControls)
                EditWrapperService.Build(define, editWrapper.Owner, treeList);
            treeList.EndUpdate();
            // Native tree lists are never handed to the parent edit; they are returned as they
            // are.
            if (editWrapper.ParentEdit != null && !editWrapper.Define.IsNative) {
                object ret = editWrapper.ParentEdit.CreateEdit(treeList);
                editWrapper.EditItem = treeList;
                return ret;
            }
            else {
                editWrapper.EditItem = treeList;
                return treeList;
            }
        }
    }


    public class TTreeListNewNodeEventArgs : System.EventArgs {

        /// <summary>
        /// Cancel starts false. The parameterless constructor leaves ParentRow null.
        /// </summary>
        private bool _Cancel = false;
        private DataRow _ParentRow = null;

        public TTreeListNewNodeEventArgs() {
        }

        public TTreeListNewNodeEventArgs(DataRow parentRow) {
            _ParentRow = parentRow;
        }

        public bool Cancel {
            get { return _Cancel; }
            set { _Cancel = value; }
        }

        public DataRow ParentRow {
            get { return _ParentRow; }
        }
    }

    public class MDTreeListOperation : TreeListOperation {
        private string fieldName = string.Empty;
        /// <summary>
        /// Filled by Execute and exposed through Values; it is never cleared, so reusing an
        /// instance keeps adding values.
        /// </summary>
        private List<int> list = null;

        public MDTreeListOperation(string fieldName) {
            this.fieldName = fieldName;
            list = new List<int>();
        }

        public List<int> Values {
            get {
                return list;
            }
        }
        public override void Execute(TreeListNode node) {
            // Values converting to 0 are skipped, and duplicates are kept. For example, nodes
            // holding 5, 0 and 5 give [5, 5].
            int item = TConvert.ToInt(node[fieldName]);
            if (item != 0)
                Values.Add(item);
        }
        /// <summary>
        /// NeedsFullIteration together with NeedsVisitChildren returning true makes the iterator
        /// continue through all nodes and descend into every node's children.
        /// </summary>
        public override bool NeedsFullIteration {
            get {
                return true;
            }
        }
        public override bool NeedsVisitChildren(TreeListNode node) {
            return true;
        }
    }


    public class TreeListHitArgs : System.EventArgs {
        private TreeListHitInfo hitInfo = null;
        private bool isDone = false;

        public TreeListHitArgs(TreeListHitInfo hitInfo) {
            this.hitInfo = hitInfo;
        }
        public TreeListHitInfo HitInfo {
            get { return hitInfo; }
        }
        /// <summary>
        /// Starts false.
        /// </summary>
        public bool IsDone {
            get { return isDone; }
            set {
                if (isDone != value)
                    isDone = value;
            }
        }
    }
}
