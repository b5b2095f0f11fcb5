/*
 * Lets a text box drive record lookup in the grid or tree bound to the same table: typing either
 * filters the rows already loaded or marks that a new database query is needed on the focused
 * column. Activate resolves the text box, table name, bind source and bound controls in that
 * order, then attaches key and text handlers, which Deactivate detaches. The _NeedAnotherQuery
 * flag is shared between the text and key handlers. While it is set, Down and Enter run the query
 * instead of moving or confirming, and with CatchKey the form's AcceptButton stays cleared until a
 * query finishes.
 */
using DevExpress.XtraGrid.Columns;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Welroren.MDA.Forms
{
    public class GridSeekHandler : Welroren.MDA.Base.BasePlugin_IPresentItem
    {

        public string TableName { get; set; }

        /// <summary>
        /// When true, a database query temporarily merges the seek condition with the table's
        /// existing QryInfo instead of replacing it.
        /// </summary>
        public Boolean MergeWhere { get; set; }
        /// <summary>
        /// When true, typing in the grid or tree jumps to the text box, and Enter in the text box
        /// confirms the dialog once no query is pending.
        /// </summary>
        public Boolean CatchKey { get; set; }

        /// <summary>
        /// The form's AcceptButton, captured in Activate only when CatchKey is set, and put back
        /// after each query.
        /// </summary>
        IButtonControl SaveAcceptButton;

        /// <summary>
        /// Set by every text change and cleared at the end of ExecQuery.
        /// </summary>
        private Boolean _NeedAnotherQuery=false;

        internal MDBaseTextBox TextBox { get; private set; }

        private MDGridControl Grid { get; set; }

        private MDTreeList Tree { get; set; }

        private Welroren.MDA.Base.TBindSource Source { get; set; }

        /// <summary>
        /// Default is resolved in Activate: a paged table gets False (server query), any other
        /// table gets True (local filter on every keystroke).
        /// </summary>
        public Welroren.MDA.Base.BoolWithDefault UseFilter { get; set; }

        public GridSeekHandler() { }
        public GridSeekHandler(Welroren.MDA.Base.IEditWrapper Owner)
            : base(Owner)
        {
        }

        public GridSeekHandler(Welroren.MDA.Base.IEditWrapper Owner, MDBaseTextBox TextBox, MDTreeList Tree)
            : base(Owner)
        {
            this.TextBox = TextBox;
            this.Tree = Tree;
            // Source comes from the tree's binding here, so Activate skips looking it up by table
            // name.
            this.Source = Tree.DataBind.BindSource;

            this.TableName = Source.Table.TableName;
        }

        protected override void Activate()
        {
            base.Activate();

            // The order matters: the text box must exist before handlers attach, TableName before
            // Source is looked up, and Source before the bound grid and tree are found.
            if (TextBox == null)
            {
                TextBox = base.Owner.EditItem as MDBaseTextBox;
                if (TextBox == null)
                    TextBox = (base.Owner.EditItem as MDLayoutControlItem).Control as MDBaseTextBox;
            }
            if (string.IsNullOrEmpty(TableName))
            {
                if (base.Owner.Define.Table != null)
                    TableName = base.Owner.Define.Table.ETable_Name;
                else TableName = base.Owner.Owner.Entity.MTable.TableName;
            }

            if (Source == null)
                Source = base.Owner.Owner.Entity.GetSource(this.TableName);
            TextBox.KeyDown += new KeyEventHandler(TextBox_KeyDown);
            TextBox.TextChanged += new EventHandler(QryEditor_TextChanged);

            // grid控件 
            if (Grid == null)
            {
                Grid = Source.Table.GetBindControl(typeof(MDGridControl)) as MDGridControl;
            }

            if (Tree == null)
            {
                Tree = Source.Table.GetBindControl(typeof(MDTreeList)) as MDTreeList;
            }

            // The AcceptButton is captured after base.Activate, so it reflects the form as it
            // stands at activation.
            if (CatchKey)
            {
                if (Grid != null) Grid.KeyDown += new KeyEventHandler(Grid_KeyDown);
                if (Tree != null) Tree.KeyDown += new KeyEventHandler(Grid_KeyDown);
                SaveAcceptButton = base.Owner.Owner.AsForm.AcceptButton;
            }

            if (UseFilter == Welroren.MDA.Base.BoolWithDefault.Default)
                UseFilter = Source.Table.IsPage() ? Welroren.MDA.Base.BoolWithDefault.False : Welroren.MDA.Base.BoolWithDefault.True;
        }

        void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.A is 65, so letters, numpad keys, function keys and any key held with Shift,
            // Ctrl or Alt (whose flags sit in high bits) pass, while arrows (37–40) and top-row
            // digits (48–57) stay with the control.
            if (e.KeyData >= System.Windows.Forms.Keys.A)
            {
                TextBox.Focus();
                e.Handled = true;
            }

        }
        protected override void Deactivate()
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method.
            TextBox.KeyDown -= new KeyEventHandler(TextBox_KeyDown);
            TextBox.TextChanged -= new EventHandler(QryEditor_TextChanged);

            if (CatchKey)
            {
                if (Grid != null) Grid.KeyDown -= new KeyEventHandler(Grid_KeyDown);
                if (Tree != null) Tree.KeyDown -= new KeyEventHandler(Grid_KeyDown);
            }
            base.Deactivate();
        }

        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Down:
                    // Pending text is queried first, so the user sees fresh rows before moving
                    // into them.
                    if (_NeedAnotherQuery)
                    {
                        ExecQuery();
                        e.Handled = true;
                    }
                    else
                    {
                        if (Tree != null) TControl.PreviewMoveKey(Tree, e);
                        else if (Grid != null) TControl.PreviewMoveKey(Grid, e);
                    }
                    break;
                case Keys.Return:
                    if (CatchKey)
                    {
                        if (_NeedAnotherQuery)
                        {
                            ExecQuery();
                            e.Handled = true;
                        }
                        else
                        {
                            // Setting DialogResult on a modal form closes it with OK.
                            base.Owner.Owner.AsForm.DialogResult = DialogResult.OK;
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        // Without CatchKey, Enter always runs the query.
                        ExecQuery();
                        e.Handled = true;
                    }
                    break;
                case Keys.F3:
                    ExecQuery();
                    e.Handled = true;
                    break;
                default:
                    if (Tree != null) TControl.PreviewMoveKey(Tree, e);
                    else if (Grid != null) TControl.PreviewMoveKey(Grid, e);
                    break;
            }
        }

        void QryEditor_TextChanged(object sender, EventArgs e)
        {
            // Clearing AcceptButton keeps Enter from triggering the form's default button while
            // the typed text has not been queried yet.
            if (CatchKey)
                this.Owner.Owner.AsForm.AcceptButton = null;
            _NeedAnotherQuery = true;

            if (UseFilter == Welroren.MDA.Base.BoolWithDefault.True)
                this.ExecQuery();
        }

        private void ExecQuery()
        {
            ExecQuery(UseFilter == Welroren.MDA.Base.BoolWithDefault.True, this.TextBox.Text);
        }

        private void ExecQuery(Boolean UseFilter, String value)
        {
            Welroren.MDA.Base.MDField field = GetQryField();

            // With no focused column, field is null and is passed on as-is.
            TWhereInfo info = Source.Table.GetRecordSeekWhere(null, field, value);
            // An empty condition becomes null, so it is stored as no condition at all.
            info = (info != null && !info.IsEmpty()) ? info : null;

            if (UseFilter)
            {
                Source.FilterInfo = info;
                // MoveFirst runs only when rows remain after filtering.
                if (Source.Count > 0)
                    Source.MoveFirst();
            }
            else
            {
                // If pending changes are not applied, the method returns early, so
                // _NeedAnotherQuery stays set and AcceptButton stays cleared.
                if (!Source.Table.Entity.CheckApplyUpdate())
                    return;

                if (!MergeWhere)
                {
                    Source.Table.QryInfo = info;
                    Source.Table.ReQuery();
                }
                else
                {
                    // The previous condition is restored in finally, even if ReQuery throws. Each
                    // merged query therefore starts again from the same base condition instead of
                    // piling up earlier seeks.
                    TWhereInfo lastInfo = Source.Table.QryInfo;
                    try
                    {
                        Source.Table.QryInfo = TWhereInfo.Merge(lastInfo, info);
                        Source.Table.ReQuery();
                    }
                    finally { Source.Table.QryInfo = lastInfo; }
                }

                // Reports how many rows the query loaded.
                HintService.HintInfo(string.Format("{0}记录", Source.Table.Rows.Count));
            }

            _NeedAnotherQuery = false;
            if (CatchKey)
                this.Owner.Owner.AsForm.AcceptButton = SaveAcceptButton;
        }

        private Welroren.MDA.Base.MDField GetQryField()
        {
            // If a tree is present it wins over the grid.
            if (Tree != null)
            {
                return GetTreeQryField(Tree, Source.Table);
            }
            else if (Grid != null)
            {
                return GetGridQryField(Grid, Source.Table);
            }
            else return null;
        }

        private Welroren.MDA.Base.MDField GetTreeQryField(MDTreeList grid, Welroren.MDA.Base.MDTable table)
        {
            if (grid.FocusedColumn != null)
                return table.Fields[grid.FocusedColumn.ColumnEditName];
            return null;
        }

        private static Welroren.MDA.Base.MDField GetGridQryField(MDGridControl grid, Welroren.MDA.Base.MDTable table)
        {
            if (grid.FocusedColumn != null)
                return table.Fields[grid.FocusedColumn.ColumnEditName];
            return null;
        }
    }
}
