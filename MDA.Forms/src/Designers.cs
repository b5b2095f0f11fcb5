using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// Shows the columns of a grid view or a tree list with the properties of the chosen one
    /// (the view's or tree's own properties when none is chosen); changes apply at once.
    /// </summary>
    public class MDColumnsDesigner : Form
    {
        private readonly ListBox columns = new ListBox();
        private readonly PropertyGrid properties = new PropertyGrid();
        private object owner;

        public MDColumnsDesigner()
        {
            Text = "设计器";
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            columns.Dock = DockStyle.Left;
            columns.Width = 200;
            properties.Dock = DockStyle.Fill;
            columns.SelectedIndexChanged += delegate { properties.SelectedObject = columns.SelectedItem ?? owner; };
            Controls.Add(properties);
            Controls.Add(columns);
        }

        protected void Init(object owner, IEnumerable items)
        {
            this.owner = owner;
            columns.Items.Clear();
            foreach (object item in items)
                columns.Items.Add(item);
            properties.SelectedObject = owner;
        }
    }

    /// <summary>表格视图设计器</summary>
    public class MDGridFrmDesigner : MDColumnsDesigner
    {
        public void InitGrid(GridControl grid, BaseView view)
        {
            ColumnView columnView = view as ColumnView;
            Init(view, columnView == null ? (IEnumerable)new object[0] : columnView.Columns);
        }
    }

    /// <summary>树状表设计器</summary>
    public class MDTreeListDesigner : MDColumnsDesigner
    {
        public void InitEditingObject(TreeList treeList)
        {
            Init(treeList, treeList.Columns);
        }
    }
}
