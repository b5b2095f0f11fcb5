/*
 * Wires standard record, query, report and form commands onto the bar items of a form whose socket
 * host is "ChildFormBase". When plugins load, each named bar item that the form returns gets one
 * of two plugins. A MenuBarPlugIn pairs an IsEnable expression with a CommandExpr. An
 * OpenFormForCommand opens a named second form after its BeforeOpen expression prepares it. Every
 * plugin is added at the bubble phase, and most expressions look up WorkbenchService.ActiveUnit
 * each time they run, so one bar item follows whichever unit is active; units implementing
 * IMoveCommand or IEditCommand supply their own navigation and edit logic, while other units fall
 * back to their BindSource.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Codes {

    /// <summary>
    /// 表单Form插件套接字
    /// </summary>
    public class ChildFormBase__Form : PluginSocket_IBaseMDForm {
        /// <summary>
        /// Fixed host name reported by this socket; the same string is returned on every read.
        /// </summary>
        public override string HostName
        {
          get
          {
            return "ChildFormBase";
          }
        }
        /// <summary>
        /// 装载过程 
        /// </summary>
        protected override void OnLoadPlugins(IBaseMDForm sender)
        {
          // One variable is reused for every lookup below, and each block first checks for null. A
          // form that lacks a given item gets no plugin for it, and the remaining items are still
          // wired.
          IBarItem barItem = null;
          barItem = sender.GetBarItem("RecordNextPage", true);
          if (barItem != null)
          {
            // The plugin is built for the bar item and also receives it as Owner. Its IsEnable
            // expression decides whether the item is usable, and its CommandExpr runs when the
            // item is triggered.
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // The table comes from the active unit's BindSource; a missing unit or BindSource
                // leaves it null and disables the item. A table qualifies only when it is paged
                // (IsPage), its entity has no unsaved changes and the BindSource is not in edit
                // mode, so pending edits keep this item off.
                MDTable table = null;
                if(WorkbenchService.ActiveUnit != null && WorkbenchService.ActiveUnit.EditWrapper.BindSource != null)
                   table = WorkbenchService.ActiveUnit.EditWrapper.BindSource.Table;
                if(table == null)
                  return false;
                return table != null
                    && table.IsPage()
                    && !table.Entity.HasChanges()
                    && !WorkbenchService.ActiveUnit.EditWrapper.BindSource.IsEdit();
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                MDTable table = null;
                if(WorkbenchService.ActiveUnit != null && WorkbenchService.ActiveUnit.EditWrapper.BindSource != null)
                  table = WorkbenchService.ActiveUnit.EditWrapper.BindSource.Table;
                // Fetches the next page only when a table was found; the command returns true
                // whether or not anything was fetched.
                if(table != null)
                  table.FetchNext();
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("Refresh", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Enabled for a queryable table whose entity has no unsaved changes and whose
                // BindSource is not editing. The nested conditional yields null for a missing unit
                // or BindSource. The short-circuit on unit and table keeps the later
                // BindSource.IsEdit call from running on null.
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                return unit != null
                  && table != null
                  && table.Queriable 
                  && !table.Entity.HasChanges()
                  && !unit.EditWrapper.BindSource.IsEdit();
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                if(table != null)
                {
                  // The cache entry for the entity's Define is marked stale first, so the reload
                  // below happens only after that Define has been marked stale in DBCacheService;
                  // keep this order if the steps change.
                  DBCacheService.SetStale(table.Entity.Define);
                  table.Entity.Refresh();
                }
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("CancelAll", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Enabled only while there is something to discard, that is, while the entity
                // reports unsaved changes or the BindSource is in edit mode.
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                return unit != null
                  && table != null
                  && (table.Entity.HasChanges() || unit.EditWrapper.BindSource.IsEdit());
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                 //自定义的窗体
                if(unit is IEditCommand)
                  (unit as IEditCommand).DropModify();
                // Runs after DropModify when the unit is an IEditCommand, so a custom unit with a
                // bound table has both its own changes and the entity's updates discarded. A null
                // unit fails the type test and gives a null table, so the command then does
                // nothing.
                if (table != null)
                {
                  table.Entity.CancelUpdate();
                }
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("RecordFetchAll", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                MDTable table = null;
                if(WorkbenchService.ActiveUnit != null && WorkbenchService.ActiveUnit.EditWrapper.BindSource != null)
                   table = WorkbenchService.ActiveUnit.EditWrapper.BindSource.Table;
                if(table == null)
                  return false;
                // Uses the next-page rule plus the extra condition that PageEof is false, so a
                // paged table that reports PageEof disables fetch-all.
                return table != null
                    && table.IsPage()
                    && !table.PageEof
                    && !table.Entity.HasChanges()
                    && !WorkbenchService.ActiveUnit.EditWrapper.BindSource.IsEdit();
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                MDTable table = null;
                if(WorkbenchService.ActiveUnit != null && WorkbenchService.ActiveUnit.EditWrapper.BindSource != null)
                  table = WorkbenchService.ActiveUnit.EditWrapper.BindSource.Table;
                // FetchAll runs only when a table exists; otherwise the command just returns true.
                if(table != null)
                  table.FetchAll();
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("RequeryData", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                // No separate unit check is needed here. The table is non-null only when both the
                // unit and its BindSource were non-null, so the BindSource.IsEdit call is reached
                // only with both set. Requires a queryable table with no unsaved changes and no
                // edit in progress.
                return table != null
                  && table.Queriable 
                  && !table.Entity.HasChanges()
                  && !unit.EditWrapper.BindSource.IsEdit();
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                if(table != null)
                {
                  // Marks the Define's cache stale, then re-runs the table's query through
                  // OpQuery, unlike the Refresh item, which calls Entity.Refresh.
                  DBCacheService.SetStale(table.Entity.Define);
                  table.OpQuery();
                }
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("CancelRecord", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                // Same enable rule as cancel-all: unsaved entity changes or an active edit.
                return unit != null
                  && table != null
                  && (table.Entity.HasChanges() || unit.EditWrapper.BindSource.IsEdit());
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                // Unlike cancel-all, this calls OpCancelRecord on the table and does not consult
                // IEditCommand.
                if(table != null)
                  table.OpCancelRecord();
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("RefreshCurrentRecord", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                // Uses the same rule as saving or cancelling, so a record with no changes and no
                // edit in progress cannot be refreshed through this item.
                return unit != null
                  && table != null
                  && (table.Entity.HasChanges() || unit.EditWrapper.BindSource.IsEdit());
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                if (table != null)
                {
                  // Marks the Define stale, then calls MDTable.Refresh in rmCurRecord mode rather
                  // than the entity-wide Entity.Refresh used by the Refresh item.
                  DBCacheService.SetStale(table.Entity.Define);
                  table.Refresh(TRefreshMode.rmCurRecord);
                }
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("RecordFirst", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Navigation items ask an IMoveCommand unit for its own rule; other units use
                // BindSource.Position. For first and previous, the fallback is Position > 0: at
                // position 3 the item is enabled, at position 0 it is disabled. No active unit
                // means the item is disabled.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit == null)
                   return false;
                bool res = false;
                if(unit is IMoveCommand)
                  res = (unit as IMoveCommand).FirstEnabled();
                else
                  res = unit.EditWrapper.BindSource != null && unit.EditWrapper.BindSource.Position > 0;
                return res;
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // An IMoveCommand unit moves itself. Otherwise the BindSource goes to the first
                // row by writing 0 to UsrPosition, not Position.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit is IMoveCommand)
                  (unit as IMoveCommand).FirstRecord();
                else if(unit.EditWrapper.BindSource != null)
                   unit.EditWrapper.BindSource.UsrPosition = 0;
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }


          barItem = sender.GetBarItem("Queries", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            // Enablement is left to QueryService. The sender is cast with as, so a sender that is
            // not an IBarItem reaches QueryEnable as null.
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) => QueryService.QueryEnable(s as IBarItem),
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Runs the query against WorkbenchService.ActiveMDForm, the form active when the
                // item is clicked, not this socket's Owner.
                QueryService.Query(WorkbenchService.ActiveMDForm);
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }

          barItem = sender.GetBarItem("Export", true);
          if (barItem != null)
          {
            // Export opens the form named "mdDataExporter" instead of running a command, and the
            // plugin takes the bar item as Owner in the same way the menu plugins do.
            OpenFormForCommand openingFormForCommand = new OpenFormForCommand(barItem);
            openingFormForCommand.Owner = barItem;
            openingFormForCommand.FormName = "mdDataExporter";
            openingFormForCommand.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(
              (s, e) =>
              {
                // Before the exporter opens, Owner's entity is packed as the input parameter
                // "ExportEntity". It is then passed to the "LoadEntity" function of the exporter
                // form's entity, and the expression returns true after that call.
                FunctionClientContext _funcContext = new FunctionClientContext();
                _funcContext.Add("ExportEntity", ParamDirection.In, Owner.Entity);
                e.SecondForm.Entity.ExecuteFunction("LoadEntity", _funcContext);
                return true;
              },
              ""
            );
            // openOptions
            openingFormForCommand.OpenOptions = FormOpenerOption.AutoExposure;
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, openingFormForCommand);
          }
          barItem = sender.GetBarItem("RecordPrevious", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Same fallback as RecordFirst: an IMoveCommand unit answers PreviousEnabled;
                // otherwise the BindSource must exist and be past position 0.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit == null)
                   return false;
                bool res = false;
                if(unit is IMoveCommand)
                  res = (unit as IMoveCommand).PreviousEnabled();
                else
                  res = unit.EditWrapper.BindSource != null && unit.EditWrapper.BindSource.Position > 0;
                return res;
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Steps back one row, so from position 2 UsrPosition becomes 1. The fallback
                // enable rule is false at position 0.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit is IMoveCommand)
                  (unit as IMoveCommand).PreviousRecord();
                else if(unit.EditWrapper.BindSource != null)
                   unit.EditWrapper.BindSource.UsrPosition -= 1;
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("RecordNext", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Next and last share the fallback Position < Count - 1. With Count 5, positions 0
                // to 3 enable the item and position 4 disables it. With Count 0 the bound is -1,
                // so any position of -1 or more disables it.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit == null)
                   return false;
                bool res = false;
                if(unit is IMoveCommand)
                  res = (unit as IMoveCommand).NextEnabled();
                else
                  res = unit.EditWrapper.BindSource != null && unit.EditWrapper.BindSource.Position < unit.EditWrapper.BindSource.Count - 1;
                return res;
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Advances one row by adding 1 to UsrPosition, for example from 3 to 4 when Count
                // is 5.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit is IMoveCommand)
                  (unit as IMoveCommand).NextRecord();
                else if(unit.EditWrapper.BindSource != null)
                  unit.EditWrapper.BindSource.UsrPosition += 1;
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("RecordLast", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Shares the RecordNext fallback, so the item is off when the BindSource is
                // already on its last row (Position equal to Count - 1).
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit == null)
                   return false;
                bool res = false;
                if(unit is IMoveCommand)
                  res = (unit as IMoveCommand).LastEnabled();
                else
                  res = unit.EditWrapper.BindSource != null && unit.EditWrapper.BindSource.Position < unit.EditWrapper.BindSource.Count - 1;
                return res;
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Jumps to index Count - 1, so with 5 rows UsrPosition becomes 4.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit is IMoveCommand)
                (unit as IMoveCommand).LastRecord();
                else if(unit.EditWrapper.BindSource != null)
                unit.EditWrapper.BindSource.UsrPosition = unit.EditWrapper.BindSource.Count - 1;
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("RecordPageDown", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Uses the same rule as next-page: a paged table, no unsaved changes and no edit
                // in progress.
                MDTable table = null;
                if(WorkbenchService.ActiveUnit != null && WorkbenchService.ActiveUnit.EditWrapper.BindSource != null)
                   table = WorkbenchService.ActiveUnit.EditWrapper.BindSource.Table;
                if(table == null)
                  return false;
                return table != null
                    && table.IsPage()
                    && !table.Entity.HasChanges()
                    && !WorkbenchService.ActiveUnit.EditWrapper.BindSource.IsEdit();
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                MDTable table = null;
                if(WorkbenchService.ActiveUnit != null && WorkbenchService.ActiveUnit.EditWrapper.BindSource != null)
                  table = WorkbenchService.ActiveUnit.EditWrapper.BindSource.Table;
                // Also calls FetchNext, so page-down and next-page perform the same action.
                if(table != null)
                  table.FetchNext();
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("ReportPreview", true);
          if (barItem != null)
          {
            // Report preview and print use a ConstExpr of true, so they are enabled without
            // evaluating any unit or table state.
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            // isEnable
            menuBarPlugIn.IsEnable = new ConstExpr<bool, IBaseMDForm>( 
              true
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Passes this socket's Owner, not WorkbenchService.ActiveMDForm as Queries and
                // FormClose use.
                Report.ReportService.Preview(Owner);
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("ReportPrint", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            // isEnable
            menuBarPlugIn.IsEnable = new ConstExpr<bool, IBaseMDForm>( 
              true
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Prints for Owner in the same way as the preview command.
                Report.ReportService.Print(Owner);
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("ReportDesign", true);
          if (barItem != null)
          {
            // Report design opens "mdReportFmt_Prefer". Before it opens, the list is narrowed to
            // the formats assigned to the session's roles for this form.
            OpenFormForCommand openingFormForCommand = new OpenFormForCommand(barItem);
            openingFormForCommand.Owner = barItem;
            openingFormForCommand.FormName = "mdReportFmt_Prefer";
            openingFormForCommand.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(
              (s, e) =>
              {
                IBaseMDForm _ownerForm = Owner;
                IBaseMDForm _secondForm = e.SecondForm;
                // Reads ReportFmt_ID from mymda_ReportFmtAssign for rows whose Role_ID is among
                // AppEnv.Current.Session.RoleIDs. The first column of each row is converted with
                // TConvert.ToInt. A format assigned to two of the session's roles is added twice,
                // which only repeats a value in the later In list.
                System.Collections.Generic.List<int> reportFmtIDs = new System.Collections.Generic.List<int>();
                TWhereInfo _whereInfo = new TWhereInfo();
                _whereInfo.AddField("Role_ID", TWhereOperator.In, AppEnv.Current.Session.RoleIDs);
                System.Data.DataTable csvTable = Welroren.MDA.Base.DataService.GetTable("mymda_ReportFmtAssign", "ReportFmt_ID", _whereInfo);
                foreach (System.Data.DataRow row in csvTable.Rows)
                  reportFmtIDs.Add(Welroren.MDA.Utils.TConvert.ToInt(row[0]));
                // The fixed filter matches the owner form's Define.ID together with any of the
                // collected format IDs. It is set on the second form's master table as FixQryInfo.
                TWhereInfo whereInfo = new TWhereInfo();
                whereInfo.AddField("Form_ID", TWhereOperator.Equals, _ownerForm.Define.ID);
                whereInfo.AddField("ReportFmt_ID", TWhereOperator.In, reportFmtIDs);

                // Only the filter is assigned here; unlike the report manager block, this
                // expression does not open the entity itself.
                _secondForm.Entity.MTable.FixQryInfo = whereInfo;
                return true;
              },
              ""
            );
            // openOptions
            openingFormForCommand.OpenOptions = FormOpenerOption.AutoExposure;
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, openingFormForCommand);
          }
          barItem = sender.GetBarItem("ReportManager", true);
          if (barItem != null)
          {
            // Report manager opens "mdReportFmt_Box", filters it by Owner's Form_ID and passes
            // Owner to the opened form.
            OpenFormForCommand openingFormForCommand = new OpenFormForCommand(barItem);
            openingFormForCommand.Owner = barItem;
            openingFormForCommand.FormName = "mdReportFmt_Box";
            openingFormForCommand.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(
              (s, e) =>
              {
                TWhereInfo whereInfo = new TWhereInfo();
                // Filters on Owner.Define.Form_ID, while the report design block filters Form_ID
                // on Owner.Define.ID.
                whereInfo.AddField("Form_ID", TWhereOperator.Equals, Owner.Define.Form_ID);
                e.SecondForm.Entity.MTable.FixQryInfo = whereInfo;
                // Stores Owner in the second entity's properties under "OwnerForm", then opens the
                // entity. The filter is assigned first, so it is in place when Open runs.
                e.SecondForm.Entity.Props.SetValue("OwnerForm", Owner);
                e.SecondForm.Entity.Open();
                return true;
              },
              ""
            );
            // openOptions
            openingFormForCommand.OpenOptions = FormOpenerOption.AutoExposure;
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, openingFormForCommand);
          }
          barItem = sender.GetBarItem("RecordInsert", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Insert asks an IEditCommand unit via AddEnable. Otherwise both the BindSource
                // and its Table must allow new rows, so either one refusing disables the item.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit == null)
                   return false;
                bool res = false;
                if(unit is IEditCommand)
                   res = (unit as IEditCommand).AddEnable();
                else
                  res = unit.EditWrapper.BindSource != null && unit.EditWrapper.BindSource.AllowNew
                     && unit.EditWrapper.BindSource.Table != null && unit.EditWrapper.BindSource.Table.AllowNew;
                return res;
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // An IEditCommand unit adds the record itself; otherwise AddNew(true) is called on
                // the BindSource.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit is IEditCommand)
                    (unit as IEditCommand).AddRecord();
                else if(unit.EditWrapper.BindSource != null)
                  unit.EditWrapper.BindSource.AddNew(true);
                
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("RecordCopy", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Copy has no IEditCommand branch and depends only on the bound table's AllowNew.
                // It is disabled when there is no unit, BindSource or table, and unlike insert it
                // does not consult BindSource.AllowNew.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit == null)
                   return false;
                bool res = false;
                if(unit.EditWrapper.BindSource != null 
                   && unit.EditWrapper.BindSource.Table != null)
                  res = unit.EditWrapper.BindSource.Table.AllowNew;
                return res;
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Copies through BindSource.CopyRow only when a BindSource exists.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit.EditWrapper.BindSource != null)
                  unit.EditWrapper.BindSource.CopyRow();
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }

          barItem = sender.GetBarItem("RecordSave", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Save is enabled only with unsaved entity changes or an edit in progress, the
                // same test the cancel items use.
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                return unit != null
                  && table != null
                  && (table.Entity.HasChanges() || unit.EditWrapper.BindSource.IsEdit());
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                // Applies the entity's updates with ApplyUpdate(true); no IEditCommand path is
                // taken here.
                if(table != null)
                  table.Entity.ApplyUpdate(true);
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("RecordDelete", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Delete asks an IEditCommand unit via DeleteEnable. Otherwise it needs a
                // BindSource that allows removal, a table that allows delete and at least one row,
                // so an empty source (Count 0) disables the item.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit == null)
                   return false;
                bool res = false;
                if(unit is IEditCommand)
                   res = (unit as IEditCommand).DeleteEnable();
                else
                  res = unit.EditWrapper.BindSource != null && unit.EditWrapper.BindSource.AllowRemove
                     && unit.EditWrapper.BindSource.Table != null && unit.EditWrapper.BindSource.Table.AllowDelete
                     && unit.EditWrapper.BindSource.Count > 0;
                return res;
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // An IEditCommand unit deletes its own record; otherwise Delete(true) runs on the
                // BindSource.
                IUnit unit = WorkbenchService.ActiveUnit;
                if(unit is IEditCommand)
                    (unit as IEditCommand).DeleteRecord();
                else if(unit.EditWrapper.BindSource != null)
                  unit.EditWrapper.BindSource.Delete(true);
                
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("Refreshes", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Same rule as the Refresh item, including the explicit unit check.
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                return unit != null
                  && table != null
                  && table.Queriable 
                  && !table.Entity.HasChanges()
                  && !unit.EditWrapper.BindSource.IsEdit();
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                if(table != null)
                {
                  // Marks the Define stale and re-queries through OpQuery, the same action as
                  // RequeryData.
                  DBCacheService.SetStale(table.Entity.Define);
                  table.OpQuery();
                }
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("Cancels", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Same enable rule as cancel-all: unsaved entity changes or an edit in progress.
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                return unit != null
                  && table != null
                  && (table.Entity.HasChanges() || unit.EditWrapper.BindSource.IsEdit());
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Same two-step cancel as cancel-all: DropModify on an IEditCommand unit, then
                // CancelUpdate on the entity when a table exists.
                IUnit unit = WorkbenchService.ActiveUnit;
                MDTable table = unit == null ? null : unit.EditWrapper.BindSource == null ? null : unit.EditWrapper.BindSource.Table;
                if(unit is IEditCommand)
                  (unit as IEditCommand).DropModify();
                if (table != null)
                {
                  table.Entity.CancelUpdate();
                }
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
          barItem = sender.GetBarItem("FormClose", true);
          if (barItem != null)
          {
            MenuBarPlugIn menuBarPlugIn = new MenuBarPlugIn(barItem);
            menuBarPlugIn.Owner = barItem;
            // isEnable
            menuBarPlugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Always enabled, written as an EventExpr that returns true instead of the
                // ConstExpr the report items use.
                return true;
              },
              ""
            );
            // commandExpr
            menuBarPlugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(
              (s, e) =>
              {
                // Closes WorkbenchService.ActiveMDForm, the form active at click time, rather than
                // calling through Owner.
                WorkbenchService.ActiveMDForm.CloseForm();
                return true;
              },
              ""
            );
            (barItem as ISupportPlugin<IBarItem>).AddPlugin((int)BaseShareObject.EventPropagationPhase.atBubble, menuBarPlugIn);
          }
        }
    }
}
