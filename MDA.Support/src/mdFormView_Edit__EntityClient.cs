/*
 * Attaches client-side behaviour to the entity named mdFormView_Edit when it loads its plugins.
 * The Assign function opens the mdFormatAssign form over the same query as this entity's master
 * table. Add gets a handler that only returns false. On the mdFormView table, two event handlers
 * keep a per-user preferred view. After a merge, each row's IsPrefer is set from the stored
 * mymda_formviewprefer rows; before an update, mymda_FormViewPrefer is rewritten from the ticked
 * row. F__16294 makes a new socket on each call.
 */
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace MDA.Support
{
	public class mdFormView_Edit__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName
		{
			get {return "mdFormView_Edit";}
		}

		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			// Each function is looked up by name and gets its handler only if the entity has it.
			MDFunctionClient obj = null;

			//mdFormView_Edit.Funcs.Assign
			obj = (MDFunctionClient)sender.Funcs["Assign"];
			if (obj != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor handler_0 = new Welroren.MDA.PlugIn.FuncClientExecutor(obj);
				handler_0.Owner = obj;
				handler_0.RunExpr = new EventExpr<bool, FunctionContext>(
					delegate(object src, FunctionContext e)
					{
						// The assign form is built and its data loaded, then its master table
						// takes this entity's query before opening, so it lists the same records.
						IBaseMDForm f = FormService.Create("mdFormatAssign");
						FormService.LoadData(f);
						f.Entity.MTable.QryInfo = Owner.MTable.QryInfo;
						f.Entity.Open();
						f.ShowForm(TFormStyle.Default);
						return false;
					}
				);
				handler_0.Options = Welroren.MDA.PlugIn.FuncExecutorOption.WithEnabledPropertyValue;
				 obj.AddPlugin(
					1, handler_0, PluginSocketReplaceCode.Replaceable
				);
			}
			//mdFormView_Edit.Funcs.Add
			obj = (MDFunctionClient)sender.Funcs["Add"];
			if (obj != null)
			{
				Welroren.MDA.PlugIn.FuncClientExecutor handler_1 = new Welroren.MDA.PlugIn.FuncClientExecutor(obj);
				handler_1.Owner = obj;
				handler_1.RunExpr = new EventExpr<bool, FunctionContext>(
					delegate(object src, FunctionContext e)
					{
						return false;
					}
				);
				handler_1.Options = Welroren.MDA.PlugIn.FuncExecutorOption.WithEnabledPropertyValue;
				 obj.AddPlugin(
					1, handler_1, PluginSocketReplaceCode.Replaceable
				);
			}

			MDTable tbl = null;
			//mdFormView_Edit.Tables.mdFormView.EventPlugins.T
			tbl = sender.GetTable("mdFormView");
			if (tbl != null)
			{
				Welroren.MDA.PlugIn.MDTableEventPlugin handler_2 = new Welroren.MDA.PlugIn.MDTableEventPlugin(tbl);
				handler_2.Owner = tbl;
				handler_2.Event = new EventExpr<bool, object>(
					delegate(object src, object e)
					{
						TMergingDataArgs args = e as TMergingDataArgs;
						// Within one merge, g maps a Form_ID to the user's preferred FormView_ID,
						// so each form with a preference is queried once.
						Dictionary<int, int> g = new Dictionary<int, int>();
						DBCacheService.SetStale("mymda_formviewprefer");
						foreach (DataRow dr in args.Table.Rows)
						{
							// Example: rows (form 7, view 3) and (form 7, view 5), with a stored
							// preference of view 5, cost one lookup for form 7 and get IsPrefer
							// false and true.
							int formID = TConvert.ToInt(dr["Form_ID"]);
							if (!g.ContainsKey(formID))
							{
								TWhereInfo info = new TWhereInfo();
								info.AddField("Form_ID", TWhereOperator.Equ, formID);
								info.AddField("User_ID", TWhereOperator.Equ, AppEnv.Current.UserID);

								DataTable pTbl = DataService.GetTable(
									"mymda_formviewprefer",
									"FormView_ID",
									info
								);

								// Only the first returned row counts. A form with no stored
								// preference is not put in g, and its rows keep IsPrefer as
								// merged.
								if (pTbl.Rows.Count > 0)
									g[formID] = TConvert.ToInt(pTbl.Rows[0][0]);
							}

							if (g.ContainsKey(formID))
								dr["IsPrefer"] = (g[formID] == TConvert.ToInt(dr["FormView_ID"]));
						}
						// Accepting the changes leaves the rows Unchanged, so the computed
						// IsPrefer values are not treated as edits.
						args.Table.AcceptChanges();
						return false;
					}
				);
				handler_2.EventType = Welroren.MDA.PlugIn.MDTableEventType.OnRecordsetMerging;
				 tbl.AddPlugin(
					2, handler_2, PluginSocketReplaceCode.Replaceable
				);
				Welroren.MDA.PlugIn.MDTableEventPlugin handler_3 = new Welroren.MDA.PlugIn.MDTableEventPlugin(tbl);
				handler_3.Owner = tbl;
				handler_3.Event = new EventExpr<bool, object>(
					delegate(object src, object e)
					{
						MemCacheService.Scavage(false, "mdFormView.Format__", true); // the forms load their views anew when they open again
						MDTable pTbl = Owner.GetTable("mymda_FormViewPrefer");
						// The preference rows read are the current user's within the master
						// table's fixed query.
						pTbl.Open(TWhereInfo.Merge(Owner.MTable.FixQryInfo, new TWhereInfo("User_ID", TWhereOperator.Equ, AppEnv.Current.UserID)));
						DataRow[] prefers = Owner.MTable.Select("IsPrefer = true");
						// With no view ticked, all of the user's preference rows in that range are
						// deleted.
						if (prefers.Length == 0)
						{
							foreach (DataRow dr in pTbl.Select())
								dr.Delete();
							return false;
						}
						if (TConvert.ToInt(prefers[0]["FormView_ID"]) < 0) // a view saved with its tick gets its id now, for the preferred row to name it
							prefers[0]["FormView_ID"] = Owner.MTable.GetNextID();
						// Only the first ticked view is stored, either in the existing first
						// preference row or in a new row, which is added only while it is still
						// detached.
						DataRow retDr = pTbl.Rows.Count > 0 ? pTbl.Rows[0] : pTbl.NewRow();
						retDr["Form_ID"] = prefers[0]["Form_ID"];
						retDr["User_ID"] = AppEnv.Current.UserID;
						retDr["FormView_ID"] = prefers[0]["FormView_ID"];
						if (retDr.RowState == DataRowState.Detached)
							pTbl.Rows.Add(retDr);
						return false;
					}
				);
				handler_3.EventType = Welroren.MDA.PlugIn.MDTableEventType.OnRecordsetUpdating;
				 tbl.AddPlugin(
					3, handler_3, PluginSocketReplaceCode.Replaceable
				);
			}
		}

		#region Notes
		/*
			备注： <c>Funcs</c>
				1. <c>Assign</c>

				2. <c>Add</c>

			备注： <c>Tables.mdFormView.EventPlugins</c>
				4. 合并后,如果有prefer，从prefer里构造isprefer字段True值
				5. on update the prefer rows are rewritten (mymda_FormViewPrefer: the view ticked IsPrefer, or none)
		*/	
		#endregion
	}

	/// <summary>
	/// Factory for the socket above; each Create returns a new instance.
	/// </summary>
	public class F__16294 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdFormView_Edit__EntityClient();
		}
	}
}
