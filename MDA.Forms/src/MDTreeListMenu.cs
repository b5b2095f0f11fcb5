/*
 * Column context menu for MDTreeList. It keeps the standard DevExpress items and appends two more:
 * a designer entry that opens MDTreeListDesigner modally for the tree, and a reset entry that
 * calls the tree's ModifyColumn. The designer is owned by the tree's form when there is one, and
 * it is disposed after the dialog closes.
 */
using System;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Menu;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Design; 

namespace Welroren.MDA.Forms
{
    public class MDTreeListMenu : TreeListColumnMenu
    {
        /// <summary>构造</summary>
        /// <param name="treeList">TreeList</param>
        public MDTreeListMenu(MDTreeList treeList)
            : base(treeList)
        {
        }

        protected override void CreateItems()
        {
            base.CreateItems();
            // BeginGroup set to true starts a new group, separating the two added items from the
            // standard ones.
            this.Items.Add(CreateDesignerMenu("设计器", null, null, true, true));
            this.Items.Add(new DXMenuItem("重置列", new EventHandler(this.OnModifyColumn), null));
        }


        private DXMenuItem CreateDesignerMenu(string caption, System.Drawing.Image image, object tag, bool enabled, bool beginGroup)
        {
            DXMenuItem item = new DXMenuItem(caption);
            item.Enabled = enabled;
            item.Image = image;
            item.BeginGroup = beginGroup;
            item.Tag = tag;
            item.Click += new EventHandler(item_Click);
            return item;
        }
        private void item_Click(object sender, EventArgs e)
        {
            MDTreeListDesigner designer = new MDTreeListDesigner();
            if (this.TreeList == null) return;
            try
            {
                designer.ShowInTaskbar = false;
                designer.InitEditingObject(this.TreeList);
                // Adding the designer as an owned form keeps it above the tree's form; with no
                // form it opens unowned.
                if (this.TreeList.FindForm() != null)
                {
                    this.TreeList.FindForm().AddOwnedForm(designer);
                }
                designer.ShowDialog();
            }
            finally
            {
                designer.Dispose();
                designer = null;
            }
        }

        private void OnModifyColumn(object sender, EventArgs e)
        {
            // The cast relies on the constructor, which accepts only an MDTreeList.
            MDTreeList treeList = this.TreeList as MDTreeList;
            treeList.ModifyColumn();
        }
    }
}
