// Stand-in for DevComponents DotNetBar's ButtonItem (not served): the menu item type of the report designer
// stand-in's menus, to which MDA.Report adds its own items. Each ButtonItem is shown as a ToolStripMenuItem; its sub
// items are the drop-down items, with a separator before an item that begins a group.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ButtonItem
    {
        public ButtonItem()
        {
            MenuItem.Click += (s, e) => RaiseClick();
            SubItems = new SubItemsCollection(this);
        }

        internal ButtonItem(string text, EventHandler click) : this()
        {
            Text = text;
            Click += click;
        }

        internal ToolStripMenuItem MenuItem { get; } = new ToolStripMenuItem();

        public string Text
        {
            get { return MenuItem.Text; }
            set { MenuItem.Text = value; }
        }

        public bool Visible
        {
            get { return MenuItem.Available; }
            set { MenuItem.Available = value; }
        }

        /// <summary>A separator stands before the item among its parent's sub items.</summary>
        public bool BeginGroup { get; set; }

        public SubItemsCollection SubItems { get; private set; }

        public event EventHandler Click;

        public void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class SubItemsCollection : Collection<ButtonItem>
    {
        private readonly ButtonItem owner;

        internal SubItemsCollection(ButtonItem owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, ButtonItem item)
        {
            base.InsertItem(index, item);
            ToolStripItemCollection items = owner.MenuItem.DropDownItems;
            items.Clear();
            foreach (ButtonItem sub in this)
            {
                if (sub.BeginGroup && items.Count > 0)
                    items.Add(new ToolStripSeparator());
                items.Add(sub.MenuItem);
            }
        }
    }
}
