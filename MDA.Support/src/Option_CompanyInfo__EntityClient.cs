/*
 * Edits company settings kept in an option table through a one-row in-memory table. After the
 * table opens, the row is filled from the current option values. Before updates are applied, the
 * delta is cut down to the saved fields that differ from the stored options. Field validation
 * flags required fields that changed to empty. After the update, the changed values are written
 * back into the option store. The four table handlers share one Option_CompanyInfo table in slots
 * 1 to 4, and the extend step refreshes the shared options.
 */
namespace MDA.Support 
{
    /// <summary>
    /// Option_CompanyInfo
    /// </summary>
    public class Option_CompanyInfo__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    { 
    	public override string HostName
    	{
    		get
    		{
    			return "Option_CompanyInfo";
    		}
    	}
    	
    	protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
    	{
    		#region EntityExtendTable1
    		if (sender != null)
    		{
    			var plugin1 = new Welroren.MDA.PlugIn.EntityExtendClient(sender);
    			plugin1.Owner = sender;
    			plugin1.Options = Welroren.MDA.PlugIn.EntityExtendOption.FromOptionTable;
    			plugin1.Extend = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.MDEntityClient>(__DD107902);
    			sender.AddPlugin(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    		#region TableEvent1
    		Welroren.MDA.Base.MDTable table1 = null;
    		table1 =sender.GetTable("Option_CompanyInfo", true);
    		if (table1 != null)
    		{
    			var plgin = new Welroren.MDA.PlugIn.MDTableEventPlugin(table1);
    			plgin.Owner = table1;
    			
    			plgin.Event = new Welroren.MDA.Base.EventExpr<bool, object>(__DD107620);
    			plgin.EventType = Welroren.MDA.PlugIn.MDTableEventType.AfterOpen;
    			table1.AddPlugin(1, plgin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    		#region TableEvent2
    		Welroren.MDA.Base.MDTable table2 = null;
    		table2 =sender.GetTable("Option_CompanyInfo", true);
    		if (table2 != null)
    		{
    			var plgin = new Welroren.MDA.PlugIn.MDTableEventPlugin(table2);
    			plgin.Owner = table2;
    			
    			plgin.Event = new Welroren.MDA.Base.EventExpr<bool, object>(__DD107811);
    			plgin.EventType = Welroren.MDA.PlugIn.MDTableEventType.BeforeApplyUpdate;
    			table2.AddPlugin(2, plgin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    		#region TableEvent3
    		Welroren.MDA.Base.MDTable table3 = null;
    		table3 =sender.GetTable("Option_CompanyInfo", true);
    		if (table3 != null)
    		{
    			var plgin = new Welroren.MDA.PlugIn.MDTableEventPlugin(table3);
    			plgin.Owner = table3;
    			
    			plgin.Event = new Welroren.MDA.Base.EventExpr<bool, object>(__DD107814);
    			plgin.EventType = Welroren.MDA.PlugIn.MDTableEventType.OnFieldValidate;
    			table3.AddPlugin(3, plgin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    		#region TableEvent4
    		Welroren.MDA.Base.MDTable table4 = null;
    		table4 =sender.GetTable("Option_CompanyInfo", true);
    		if (table4 != null)
    		{
    			var plgin = new Welroren.MDA.PlugIn.MDTableEventPlugin(table4);
    			plgin.Owner = table4;
    			
    			plgin.Event = new Welroren.MDA.Base.EventExpr<bool, object>(__DD107817);
    			plgin.EventType = Welroren.MDA.PlugIn.MDTableEventType.AfterApplyUpdate;
    			table4.AddPlugin(4, plgin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
    		}
    		#endregion
    	}
    	#region method Defines
    	private bool __DD107902(object sender, Welroren.MDA.Base.MDEntityClient e)
    	{
    		#region Code
    		
    		// Reloads the shared option state, so the handlers below compare against and write to
    		// current values.
    		Welroren.MDA.Base.TOption.Current.Refresh();
    		return false;
    		#endregion
    	}
    	private bool __DD107620(object sender, object e)
    	{
    		#region Code
    		System.EventArgs eventArgs = e as System.
    EventArgs;
    			Welroren.MDA.Base.MDTable table = sender as Welroren.MDA.Base.MDTable;
    			Welroren.MDA.Base.TOption option = 
    			Welroren.MDA.Base.AppEnv.Current.Option;
    			
    			// An option-backed table is switched to memory mode before activation, because its
    			// row is built from option values and not read from a query.
    			bool isOption = option.OptionTableExists(table.TableName);
    			if (isOption) table.IsMemoryTable = true;
    			table.Active = true;
    			if (isOption)
    			{
    				// Error blocking is turned off while the row is built, and finally restores
    				// the previous setting even if an assignment throws.
    				bool ablock = table.BlockOnError;
    				table.BlockOnError = false;
    				try
    				{
    					System.Data.DataRow row = table.NewRow(true);
    					foreach (Welroren.MDA.Base.MDField field in table.Fields)
    					{
    						// Every field is made nullable so that an option with no value can be
    						// stored as DBNull.
    						field.Nullable = true;
    						// Only fields marked IsNeedSave take a value; the rest stay null.
    						if (field.TDefine.IsNeedSave)
    						{
    							var objvalue = option.GetValue(field.TDefine).Value;
    							row[field.ColumnName] = objvalue == null?System.DBNull.Value:objvalue;
    						}
    					}
    					
    					
    					table.Rows.Add(row);
    				}
    				finally
    				{
    					table.BlockOnError = ablock;
    				}
    			}
    			// Accepting changes marks the filled row as unchanged, so just loading the
    			// settings leaves no pending update. ClearErrors drops any errors raised while
    			// filling.
    			table.DataSet.AcceptChanges();
    			table.ClearErrors();
    			return false;
    		#endregion
    	}
    	private bool __DD107811(object sender, object e)
    	{
    		#region Code
    		var context = e as Welroren.MDA.Base.EntityUpdateContext;
    			var option = Welroren.MDA.Base.AppEnv.Current.Option;
    			
    			var table = sender as Welroren.MDA.Base.MDTable;
    			var dynTable = context.Delta.Tables[table.TableName] as Welroren.MDA.Base.MDTable;
    			var dynRow = (dynTable.Rows.Count == 0)?null:dynTable.Rows[0];
    			// With no row in the delta, the table is removed from the delta entirely, so
    			// nothing is saved for it.
    			if ( dynRow == null) context.Delta.Tables.Remove(table.TableName);
    			else
    			{
    				// Fields are walked backwards because RemoveAt shifts the later indexes; a
    				// forward loop would skip the field after each removal.
    				for (var i = dynTable.Fields.Count - 1; i >= 0; i--)
    				{
    					var field = dynTable.Fields[i];
    					var optionField = table.TDefine.Fields[field.ColumnName];
    					// A field is kept only if it is saved and its new value differs from the
    					// stored option. For example, an unchanged phone field is removed while an
    					// edited name stays.
    					if (!(optionField.IsNeedSave && !Welroren.MDA.Utils.TUtility.Equal(option.GetValue(optionField).Value, dynRow[field])))
    						dynTable.Fields.RemoveAt(i);
    				}
    			}
    			return false;
    		#endregion
    	}
    	private bool __DD107814(object sender, object e)
    	{
    		#region Code
    		var context = e as Welroren.MDA.Base.TDataRowChangeArgs;
    			var option = Welroren.MDA.Base.AppEnv.Current.Option;
    			
    			var table = sender as Welroren.MDA.Base.MDTable;
    			var row = context.Row;
    			foreach (Welroren.MDA.Base.MDField field in table.Fields)
    			{
    				// The required check applies only to saved fields whose value differs from the
    				// stored option, so an unchanged empty value raises no error. The message says
    				// the value cannot be empty.
    				if (field.TDefine.IsNeedSave && ! Welroren.MDA.Utils.TUtility.Equal(option[table.TableName, field.ColumnName].Value ?? System.DBNull.Value,row[field]))
    					if (!field.TDefine.IsNullable && field.IsNull(row))
    						field.RaiseError(row, "值不能为空");
    			}
    			
    			return false;
    		#endregion
    	}
    	private bool __DD107817(object sender, object e)
    	{
    		#region Code
    		var context = e as Welroren.MDA.Base.EntityUpdateContext;
    			var option = Welroren.MDA.Base.AppEnv.Current.Option;
    			
    			
    			var table = sender as Welroren.MDA.Base.MDTable;
    			var dynTable = context.Delta.Tables[table.TableName] as Welroren.MDA.Base.MDTable;
    			// Unlike the before-update handler, this checks for null, because that handler may
    			// have removed the table from the delta.
    			var dynRow = (dynTable != null && dynTable.Rows.Count > 0)?dynTable.Rows[0]:null;
    			if ( dynRow != null)
    			{
    				try
    				{
    					// Writes are bracketed by BeginUpdates and EndUpdates, and finally ensures
    					// EndUpdates runs even when a write throws.
    					Welroren.MDA.Base.FieldValueHelper.Current.BeginUpdates();
    					foreach (Welroren.MDA.Base.MDField field in dynTable.Fields)
    					{
    						var optionField = table.TDefine.Fields[field.ColumnName];
    						// Uses the same test as before the update, so only saved fields that
    						// really changed are written back.
    						if (( optionField.IsNeedSave && ! Welroren.MDA.Utils.TUtility.Equal(option.GetValue(optionField).Value, dynRow[field])))
    						{
    							option[table.TableName, field.ColumnName].Value = dynRow[field];
    						}
    					}
    				}
    				finally
    				{
    					Welroren.MDA.Base.FieldValueHelper.Current.EndUpdates();
    				}
    			}
    		
    			return false;
    		#endregion
    	}
    	#endregion
    }
}
