/*
 * Runs a configurable expression in response to one chosen event of its owner MDTable. EventType
 * selects the event. DoConnect first detaches every handler this class can attach and then, when
 * mounting, attaches only the handler that matches EventType. Each handler passes the owner table
 * and the event's argument object to Event.GetValue, either directly or through ExecuteExpress,
 * and discards the result. Activate wires the handler after base.Activate, and Deactivate unhooks
 * everything before base.Deactivate.
 */
using Welroren.MDA.Base;
using System;
using System.Data;
using System.Windows.Forms;

namespace Welroren.MDA.PlugIn
{
    public class MDTableEventPlugin : BasePlugin_Table
    {
        /// <summary>
        /// This is the expression that gets evaluated. It must be assigned before the selected
        /// event fires, because every handler calls it without a null check.
        /// </summary>
        private IExpr<bool, object> expression;
        /// <summary>
        /// Chooses which single event receives a handler. Only DoConnect reads it, so changing it
        /// while the plugin is active has no effect until DoConnect runs again.
        /// </summary>
        private MDTableEventType eventType;

        public IExpr<bool, object> Event
        {
            get { return this.expression; }
            set { this.expression = value; }
        }

        public MDTableEventType EventType
        {
            get { return this.eventType; }
            set { this.eventType = value; }
        }

        public MDTableEventPlugin(MDTable Owner)
            : base(Owner)
        {
        }

        protected override void Activate()
        {
            base.Activate();
            this.DoConnect(true);
        }

        protected override void Deactivate()
        {
            this.DoConnect(false);
            base.Deactivate();
        }

        /// <summary>
        /// With IsMount false this only unhooks. With IsMount true it unhooks and then hooks one
        /// event, so repeated calls leave at most one of this plugin's handlers attached.
        /// </summary>
        private void DoConnect(bool IsMount)
        {
            // Every possible handler is detached, not just the one for the current EventType. This
            // also clears a handler left over from an earlier EventType value.
            base.Owner.FetchingData -= new EventHandler<EntityFetchContext>(Owner_FetchingData);
            base.Owner.FetchedData -= new EventHandler<EntityFetchContext>(this.Owner_FetchedData);
            base.Owner.DoFecthData -= new EventHandler<EntityFetchContext>(this.Owner_DoFecthData);
            base.Owner.PreApplyUpdating -= new EventHandler<EntityUpdateContext>(this.Owner_PreApplyUpdating);
            base.Owner.ApplyUpdated -= new EventHandler<EntityUpdateContext>(this.Table_ApplyUpdated);
            base.Owner.PostApplyUpdated -= new EventHandler<EntityUpdateContext>(this.Owner_PostApplyUpdated);
            base.Owner.ApplyUpdating -= new EventHandler<EntityUpdateContext>(this.Table_ApplyUpdating);
            base.Owner.BindAdding -= new EventHandler<TAddNewArgs>(this.Table_BindAdding);
            base.Owner.BindUsrAdding -= new EventHandler<TAddNewArgs>(this.Table_BindUsrAdding);
            base.Owner.BindCanceled -= new EventHandler<TRowArgs>(this.Table_BindCanceled);
            base.Owner.BindCanceling -= new EventHandler<TRowArgs>(this.Table_BindCanceling);
            base.Owner.BindDeleting -= new EventHandler<TRowEditArgs>(this.Table_BindDeleting);
            base.Owner.BindEditing -= new EventHandler<TRowEditArgs>(this.Table_BindEditing);
            base.Owner.BindNewRow -= new EventHandler<TRowArgs>(this.Table_BindNewRow);
            base.Owner.ClearErrorsed -= new EventHandler(this.Table_ClearErrorsed);
            base.Owner.ColumnChanged -= new DataColumnChangeEventHandler(this.Table_ColumnChanged);
            base.Owner.ColumnChanging -= new DataColumnChangeEventHandler(this.Table_ColumnChanging);
            base.Owner.DataBinded -= new EventHandler<TDataBindArgs>(this.Table_DataBinded);
            base.Owner.DataChanged -= new EventHandler<TDataChangedArgs>(this.Table_DataChanged);
            base.Owner.Deleted -= new EventHandler<TDataRowChangeArgs>(this.Table_Deleted);
            base.Owner.Deleting -= new EventHandler<TDataRowChangeArgs>(this.Table_Deleting);
            base.Owner.Disposed -= new EventHandler(this.Table_Disposed);
            base.Owner.FieldAlignChanged -= new EventHandler<TFieldPropertyChangeArgs>(this.Table_FieldAlignChanged);
            base.Owner.FieldUpdatableChanged -= new EventHandler<TFieldPropertyChangeArgs>(this.Table_FieldUpdatableChanged);
            base.Owner.GettingColor -= new EventHandler<TDataColorArgs>(this.Table_GettingColor);
            // GettingData and FetchingData both use the FetchingData event with different
            // handlers. Both handlers are removed from it, here and at the top of the list.
            base.Owner.FetchingData -= new EventHandler<EntityFetchContext>(this.Table_GettingData);
            base.Owner.Initialized -= new EventHandler(this.Table_Initialized);
            base.Owner.MergedData -= new EventHandler<TMergingDataArgs>(this.Table_MergedData);
            base.Owner.MergingData -= new EventHandler<TMergingDataArgs>(this.Table_MergingData);
            base.Owner.Opened -= new EventHandler(this.Table_Opened);
            base.Owner.Opening -= new EventHandler(this.Table_Opening);
            base.Owner.Posted -= new EventHandler<TDataRowChangeArgs>(this.Table_Posted);
            base.Owner.Posting -= new EventHandler<TDataRowChangeArgs>(this.Table_Posting);
            base.Owner.Rollbacked -= new EventHandler<TDataRowChangeArgs>(this.Table_Rollbacked);
            base.Owner.RowChanged -= new DataRowChangeEventHandler(this.Table_RowChanged);
            base.Owner.RowChanging -= new DataRowChangeEventHandler(this.Table_RowChanging);
            base.Owner.RowCoping -= new EventHandler<TRowCopyArgs>(this.Table_RowCoping);
            base.Owner.RowDeleted -= new DataRowChangeEventHandler(this.Table_RowDeleted);
            base.Owner.RowDeleting -= new DataRowChangeEventHandler(this.Table_RowDeleting);
            base.Owner.TableCleared -= new DataTableClearEventHandler(this.Table_TableCleared);
            base.Owner.TableClearing -= new DataTableClearEventHandler(this.Table_TableClearing);
            base.Owner.TableNewRow -= new DataTableNewRowEventHandler(this.Table_TableNewRow);
            base.Owner.UnDataBinded -= new EventHandler<TDataBindArgs>(this.Table_UnDataBinded);
            base.Owner.UpdatableChanged -= new EventHandler(this.Table_UpdatableChanged);
            // The two position events belong to the table's DefaultSource rather than to the table
            // itself, so they are unhooked from there.
            base.Owner.DefaultSource.PositionChanged -= new EventHandler(this.DefaultSource_PositionChanged);
            base.Owner.DefaultSource.PositionChanging -= new EventHandler<TPositionChangeArgs>(this.DefaultSource_PositionChanging);
            if (IsMount)
            {
                // Each case attaches one handler and returns. An EventType that matches no case
                // leaves the table with none of this plugin's handlers.
                switch (this.EventType)
                {
                    case MDTableEventType.FetchingData:
                        base.Owner.FetchingData += new EventHandler<EntityFetchContext>(this.Owner_FetchingData);
                        return;
                    case MDTableEventType.FetchedData:
                        base.Owner.FetchedData += new EventHandler<EntityFetchContext>(this.Owner_FetchedData);
                        return;
                    case MDTableEventType.DoFetchData:
                        // EventType.DoFetchData maps to the table event spelled DoFecthData.
                        base.Owner.DoFecthData += new EventHandler<EntityFetchContext>(this.Owner_DoFecthData);
                        return;
                    case MDTableEventType.PreApplyUpdating:
                        // Four update stages share EntityUpdateContext: PreApplyUpdating,
                        // ApplyUpdating, ApplyUpdated and PostApplyUpdated. The expression
                        // receives the same context type at each stage.
                        base.Owner.PreApplyUpdating += new EventHandler<EntityUpdateContext>(this.Owner_PreApplyUpdating);
                        return;
                    case MDTableEventType.ApplyUpdated:
                        base.Owner.ApplyUpdated += new EventHandler<EntityUpdateContext>(this.Table_ApplyUpdated);
                        return;
                    case MDTableEventType.ApplyUpdating:
                        base.Owner.ApplyUpdating += new EventHandler<EntityUpdateContext>(this.Table_ApplyUpdating);
                        return;
                    case MDTableEventType.PostApplyUpdated:
                        base.Owner.PostApplyUpdated += new EventHandler<EntityUpdateContext>(this.Owner_PostApplyUpdated);
                        return;
                    case MDTableEventType.BindAdding:
                        base.Owner.BindAdding += new EventHandler<TAddNewArgs>(this.Table_BindAdding);
                        return;
                    case MDTableEventType.BindUsrAdding:
                        base.Owner.BindUsrAdding += new EventHandler<TAddNewArgs>(this.Table_BindUsrAdding);
                        return;
                    case MDTableEventType.BindCanceled:
                        base.Owner.BindCanceled += new EventHandler<TRowArgs>(this.Table_BindCanceled);
                        return;
                    case MDTableEventType.BindCanceling:
                        base.Owner.BindCanceling += new EventHandler<TRowArgs>(this.Table_BindCanceling);
                        return;
                    case MDTableEventType.BindDeleting:
                        base.Owner.BindDeleting += new EventHandler<TRowEditArgs>(this.Table_BindDeleting);
                        return;
                    case MDTableEventType.BindEditing:
                        base.Owner.BindEditing += new EventHandler<TRowEditArgs>(this.Table_BindEditing);
                        return;
                    case MDTableEventType.BindNewRow:
                        base.Owner.BindNewRow += new EventHandler<TRowArgs>(this.Table_BindNewRow);
                        return;
                    case MDTableEventType.ClearErrorsed:
                        base.Owner.ClearErrorsed += new EventHandler(this.Table_ClearErrorsed);
                        return;
                    case MDTableEventType.ColumnChanged:
                        base.Owner.ColumnChanged += new DataColumnChangeEventHandler(this.Table_ColumnChanged);
                        return;
                    case MDTableEventType.ColumnChanging:
                        base.Owner.ColumnChanging += new DataColumnChangeEventHandler(this.Table_ColumnChanging);
                        return;
                    case MDTableEventType.DataBinded:
                        base.Owner.DataBinded += new EventHandler<TDataBindArgs>(this.Table_DataBinded);
                        return;
                    case MDTableEventType.DataChanged:
                        base.Owner.DataChanged += new EventHandler<TDataChangedArgs>(this.Table_DataChanged);
                        return;
                    case MDTableEventType.Deleted:
                        base.Owner.Deleted += new EventHandler<TDataRowChangeArgs>(this.Table_Deleted);
                        return;
                    case MDTableEventType.Deleting:
                        base.Owner.Deleting += new EventHandler<TDataRowChangeArgs>(this.Table_Deleting);
                        return;
                    case MDTableEventType.Disposed:
                        base.Owner.Disposed += new EventHandler(this.Table_Disposed);
                        return;
                    case MDTableEventType.FieldAlignChanged:
                        base.Owner.FieldAlignChanged += new EventHandler<TFieldPropertyChangeArgs>(this.Table_FieldAlignChanged);
                        return;
                    case MDTableEventType.FieldUpdatableChanged:
                        base.Owner.FieldUpdatableChanged += new EventHandler<TFieldPropertyChangeArgs>(this.Table_FieldUpdatableChanged);
                        return;
                    case MDTableEventType.GettingColor:
                        base.Owner.GettingColor += new EventHandler<TDataColorArgs>(this.Table_GettingColor);
                        return;
                    case MDTableEventType.GettingData:
                        // GettingData is not a separate event. It attaches Table_GettingData to
                        // FetchingData, so the expression runs at the same point as for
                        // FetchingData but goes through ExecuteExpress.
                        base.Owner.FetchingData += new EventHandler<EntityFetchContext>(this.Table_GettingData);
                        return;
                    case MDTableEventType.Initialized:
                        base.Owner.Initialized += new EventHandler(this.Table_Initialized);
                        return;
                    case MDTableEventType.MergedData:
                        base.Owner.MergedData += new EventHandler<TMergingDataArgs>(this.Table_MergedData);
                        return;
                    case MDTableEventType.MergingData:
                        base.Owner.MergingData += new EventHandler<TMergingDataArgs>(this.Table_MergingData);
                        return;
                    case MDTableEventType.Opened:
                        base.Owner.Opened += new EventHandler(this.Table_Opened);
                        return;
                    case MDTableEventType.Opening:
                        base.Owner.Opening += new EventHandler(this.Table_Opening);
                        return;
                    case MDTableEventType.Posted:
                        base.Owner.Posted += new EventHandler<TDataRowChangeArgs>(this.Table_Posted);
                        return;
                    case MDTableEventType.Posting:
                        base.Owner.Posting += new EventHandler<TDataRowChangeArgs>(this.Table_Posting);
                        return;
                    case MDTableEventType.Rollbacked:
                        base.Owner.Rollbacked += new EventHandler<TDataRowChangeArgs>(this.Table_Rollbacked);
                        return;
                    case MDTableEventType.RowChanged:
                        base.Owner.RowChanged += new DataRowChangeEventHandler(this.Table_RowChanged);
                        return;
                    case MDTableEventType.RowChanging:
                        base.Owner.RowChanging += new DataRowChangeEventHandler(this.Table_RowChanging);
                        return;
                    case MDTableEventType.RowCoping:
                        base.Owner.RowCoping += new EventHandler<TRowCopyArgs>(this.Table_RowCoping);
                        return;
                    case MDTableEventType.RowDeleted:
                        base.Owner.RowDeleted += new DataRowChangeEventHandler(this.Table_RowDeleted);
                        return;
                    case MDTableEventType.RowDeleting:
                        base.Owner.RowDeleting += new DataRowChangeEventHandler(this.Table_RowDeleting);
                        return;
                    case MDTableEventType.TableCleared:
                        base.Owner.TableCleared += new DataTableClearEventHandler(this.Table_TableCleared);
                        return;
                    case MDTableEventType.TableClearing:
                        base.Owner.TableClearing += new DataTableClearEventHandler(this.Table_TableClearing);
                        return;
                    case MDTableEventType.TableNewRow:
                        base.Owner.TableNewRow += new DataTableNewRowEventHandler(this.Table_TableNewRow);
                        return;
                    case MDTableEventType.UnDataBinded:
                        base.Owner.UnDataBinded += new EventHandler<TDataBindArgs>(this.Table_UnDataBinded);
                        return;
                    case MDTableEventType.UpdatableChanged:
                        base.Owner.UpdatableChanged += new EventHandler(this.Table_UpdatableChanged);
                        return;
                    case MDTableEventType.SourcePositionChanging:
                        // The position events attach to DefaultSource. The Changing handler
                        // receives TPositionChangeArgs, and the Changed handler receives plain
                        // EventArgs.
                        base.Owner.DefaultSource.PositionChanging += new EventHandler<TPositionChangeArgs>(this.DefaultSource_PositionChanging);
                        return;
                    case MDTableEventType.SourcePositionChanged:
                        base.Owner.DefaultSource.PositionChanged += new EventHandler(this.DefaultSource_PositionChanged);
                        return;
                }
            }
        }

        /// <summary>
        /// The fetch, update and position handlers call Event.GetValue directly. The effect is the
        /// same as going through ExecuteExpress.
        /// </summary>
        private void Owner_PreApplyUpdating(object sender, EntityUpdateContext e)
        {
            this.Event.GetValue(base.Owner, e);
        }

        private void Owner_PreApplyUpdating(object sender, EventArgs e)
        {
            this.Event.GetValue(base.Owner, e);
        }


        private void Owner_PostApplyUpdated(object sender, EntityUpdateContext e)
        {
            this.Event.GetValue(base.Owner, e);
        }

        /// <summary>
        /// Attached only when EventType is DoFetchData.
        /// </summary>
        private void Owner_DoFecthData(object sender, EntityFetchContext e)
        {
            this.Event.GetValue(base.Owner, e);
        }

        private void Owner_FetchedData(object sender, EntityFetchContext e)
        {
            this.Event.GetValue(base.Owner, e);
        }

        /// <summary>
        /// Shares the FetchingData event with Table_GettingData, but the switch attaches only one
        /// of the two at a time.
        /// </summary>
        private void Owner_FetchingData(object sender, EntityFetchContext e)
        {
            this.Event.GetValue(base.Owner, e);
        }

        private void DefaultSource_PositionChanged(object sender, EventArgs e)
        {
            this.Event.GetValue(base.Owner, e);
        }

        /// <summary>
        /// TPositionChangeArgs reaches the expression as the same object the DefaultSource raised,
        /// so the expression sees whatever the raiser put on it.
        /// </summary>
        private void DefaultSource_PositionChanging(object sender, TPositionChangeArgs e)
        {
            this.Event.GetValue(base.Owner, e);
        }


        /// <summary>
        /// This is the common path for most handlers. It passes the owner table and the unchanged
        /// event argument to the expression and ignores what GetValue returns. The argument is the
        /// same object the raiser holds, so any change the expression makes to it is visible to the
        /// code that raised the event.
        /// </summary>
        private void ExecuteExpress(EventArgs e)
        {
            this.Event.GetValue(base.Owner, e);
        }

        /// <summary>
        /// Plain EventArgs carries no data, so here the expression can only inspect the owner
        /// table.
        /// </summary>
        private void Table_UpdatableChanged(object sender, EventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Receives the same TDataBindArgs type as DataBinded.
        /// </summary>
        private void Table_UnDataBinded(object sender, TDataBindArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// DataTableNewRowEventArgs exposes the row just created as e.Row.
        /// </summary>
        private void Table_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// DataTableClearEventArgs carries the affected table along with its TableName and
        /// TableNamespace.
        /// </summary>
        private void Table_TableClearing(object sender, DataTableClearEventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Uses the same DataTableClearEventArgs type as TableClearing.
        /// </summary>
        private void Table_TableCleared(object sender, DataTableClearEventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// DataRowChangeEventArgs gives e.Row and e.Action, so the expression can tell which
        /// DataRowAction is being reported.
        /// </summary>
        private void Table_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// If e.Row is already in the Deleted state, ADO.NET throws on reading its current values,
        /// so only the Original version can be read.
        /// </summary>
        private void Table_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// TRowCopyArgs is passed through unchanged.
        /// </summary>
        private void Table_RowCoping(object sender, TRowCopyArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Unlike the add, edit and delete binding handlers, the row events have no cancel check,
        /// so the expression runs on every occurrence.
        /// </summary>
        private void Table_RowChanging(object sender, DataRowChangeEventArgs e)
        {            
            this.ExecuteExpress(e);
        }

        private void Table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Rollbacked, Posting, Posted, Deleting and Deleted all receive TDataRowChangeArgs, whose
        /// Row gives the affected row. This is a different type from the DataRowChangeEventArgs
        /// used by RowChanged and RowDeleted.
        /// </summary>
        private void Table_Rollbacked(object sender, TDataRowChangeArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Posting has no cancel check here, so the expression runs whatever state the argument is
        /// in.
        /// </summary>
        private void Table_Posting(object sender, TDataRowChangeArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Posted is also the event that the field-level default value plugin uses to save a
        /// preferred value; both can be attached to the same table.
        /// </summary>
        private void Table_Posted(object sender, TDataRowChangeArgs e)
        {            
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Opening and Opened supply plain EventArgs, so the expression works from the owner table
        /// alone.
        /// </summary>
        private void Table_Opening(object sender, EventArgs e)
        {
            this.ExecuteExpress(e);
        }

        private void Table_Opened(object sender, EventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// MergingData and MergedData share TMergingDataArgs.
        /// </summary>
        private void Table_MergingData(object sender, TMergingDataArgs e)
        {
            this.ExecuteExpress(e);
        }

        private void Table_MergedData(object sender, TMergingDataArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Plain EventArgs again, so the table is the only input.
        /// </summary>
        private void Table_Initialized(object sender, EventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// This is reached from the FetchingData event when EventType is GettingData. Unlike
        /// Owner_FetchingData, it routes through ExecuteExpress.
        /// </summary>
        private void Table_GettingData(object sender, EntityFetchContext e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// TDataColorArgs is the same object the GettingColor raiser reads afterwards, so anything
        /// the expression sets on it reaches that raiser.
        /// </summary>
        private void Table_GettingColor(object sender, TDataColorArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// FieldUpdatableChanged and FieldAlignChanged share TFieldPropertyChangeArgs.
        /// </summary>
        private void Table_FieldUpdatableChanged(object sender, TFieldPropertyChangeArgs e)
        {
            this.ExecuteExpress(e);
        }

        private void Table_FieldAlignChanged(object sender, TFieldPropertyChangeArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Attached only when EventType is Disposed.
        /// </summary>
        private void Table_Disposed(object sender, EventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Deleting and Deleted are table-level events with TDataRowChangeArgs, separate from the
        /// ADO.NET-style RowDeleting and RowDeleted.
        /// </summary>
        private void Table_Deleting(object sender, TDataRowChangeArgs e)
        {
            this.ExecuteExpress(e);
        }

        private void Table_Deleted(object sender, TDataRowChangeArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// TDataChangedArgs is passed through unchanged.
        /// </summary>
        private void Table_DataChanged(object sender, TDataChangedArgs e)

        {
            this.ExecuteExpress(e);
        }

        private void Table_DataBinded(object sender, TDataBindArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// DataColumnChangeEventArgs carries Column, Row and ProposedValue. ProposedValue has a
        /// setter, so the expression can change it on the object it receives.
        /// </summary>
        private void Table_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// Receives the same argument type as ColumnChanging. Column and Row identify the cell
        /// involved.
        /// </summary>
        private void Table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// ClearErrorsed supplies plain EventArgs.
        /// </summary>
        private void Table_ClearErrorsed(object sender, EventArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// TRowArgs exposes the bound row as e.Row. The field-level default value plugin fills
        /// values on this same event.
        /// </summary>
        private void Table_BindNewRow(object sender, TRowArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// If e.Cancel is already true when this handler runs, the expression is skipped, so a
        /// cancelled edit does not trigger it.
        /// </summary>
        private void Table_BindEditing(object sender, TRowEditArgs e)
        {
            if (e.Cancel)
                return;
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// A delete that is already cancelled is passed over in the same way as an edit.
        /// </summary>
        private void Table_BindDeleting(object sender, TRowEditArgs e)
        {
            if (e.Cancel)
                return;
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// There is no cancel check here, so the expression runs each time this event fires.
        /// </summary>
        private void Table_BindCanceling(object sender, TRowArgs e)
        {
            this.ExecuteExpress(e);
        }

        private void Table_BindCanceled(object sender, TRowArgs e)
        {
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// An add already cancelled on arrival is skipped, as with editing and deleting.
        /// </summary>
        private void Table_BindAdding(object sender, TAddNewArgs e)
        {
            if (e.Cancel)
                return;
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// This applies the same cancel check to the user-initiated add event, which shares the
        /// TAddNewArgs type.
        /// </summary>
        private void Table_BindUsrAdding(object sender, TAddNewArgs e)
        {
            if (e.Cancel)
                return;
            this.ExecuteExpress(e);
        }

        /// <summary>
        /// The update handlers have no cancel check, so the expression receives each
        /// EntityUpdateContext.
        /// </summary>
        private void Table_ApplyUpdating(object sender, EntityUpdateContext e)
        {
            this.ExecuteExpress(e);
        }

        private void Table_ApplyUpdated(object sender, EntityUpdateContext e)
        {
            this.ExecuteExpress(e);
        }
    }
}
