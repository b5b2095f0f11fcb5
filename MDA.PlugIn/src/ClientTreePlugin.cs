/*
 * Configures a table plugin that turns off querying on its owner table. When a detail table name
 * is set, it also watches the owner's data-bind event so that a bound tree list draws its detail
 * rows from that table in the same DataSet. Activate attaches the handler and Deactivate detaches
 * it.
 */
#region

using System;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;

#endregion

namespace Welroren.MDA.PlugIn
{
    public class ClientTreePlugin : BasePlugin_Table
    {
        private bool _IsCreateTreeNo;
        private string _NameField;
        private string _DetailTable;

        public bool IsCreateTreeNo
        {
            get { return _IsCreateTreeNo; }
            set { _IsCreateTreeNo = value; }
        }


        public string NameField
        {
            get { return _NameField; }
            set { _NameField = value; }
        }


        public string DetailTable
        {
            get { return _DetailTable; }
            set { _DetailTable = value; }
        }


        public ClientTreePlugin(MDTable owner)
            : base(owner)
        {
        }

        protected override void Activate()
        {
            base.Activate();
            // The owner table is made non-queriable as soon as the plugin activates, whether or
            // not a detail table is configured.
            Owner.Queriable = false;

            if (!string.IsNullOrEmpty(DetailTable))
            {
                // Removing before adding keeps at most one subscription, so calling Activate twice
                // does not make the handler run twice per bind.
                Owner.DataBinded -= TreeTable_DataBinded;
                Owner.DataBinded += TreeTable_DataBinded;
            }
        }

        protected override void Deactivate()
        {
            if (!string.IsNullOrEmpty(DetailTable))
            {
                Owner.DataBinded -= TreeTable_DataBinded;
            }

            base.Deactivate();
        }

        private void TreeTable_DataBinded(object sender, TDataBindArgs e)
        {
            MDTreeList treeList = e.Control as MDTreeList;

            // Binding happens only when the bound control is an MDTreeList and the DataSet has a
            // table with the DetailTable name; any other control or a missing table leaves the
            // tree list's detail binding unchanged.
            if (treeList != null && Owner.DataSet.Tables.Contains(DetailTable))
                treeList.DetailDataBind.BindSource = (Owner.DataSet.Tables[DetailTable] as MDTable).DefaultSource;
        }
    }
}
