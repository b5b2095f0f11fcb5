/*
 * Gives two fields of the Repository_Table_Edit table socket a plugin that opens another form in
 * the content area, filtered against the current record. Table_Name opens Repository_Table.Edit
 * keyed on Table_UID, and Define opens mdTable.Edit keyed on Table_Name. A field the lookup does
 * not return as an MDField gets no plugin.
 */
namespace Welroren.MDA.Tools
{
	public class Repository_Table_Edit__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get
			{
				return "Repository_Table_Edit";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			Welroren.MDA.Base.MDField field = null;
			field = sender.GetFieldByInterface(this.HostName, "Table_Name", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.OpenFormForField1 plugin1 = new Welroren.MDA.PlugIn.OpenFormForField1(field);
				plugin1.Owner = field;
				plugin1.FormName = @"Repository_Table.Edit";
				// The where text is a constant, and this code does not fill in the @Table_UID
				// token in it.
				plugin1.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Table_UID> = @Table_UID");
				plugin1.Options = Welroren.MDA.PlugIn.FormOpenerOption.OpenInContent;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(2, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
			field = sender.GetFieldByInterface(this.HostName, "Define", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.OpenFormForField1 plugin1 = new Welroren.MDA.PlugIn.OpenFormForField1(field);
				plugin1.Owner = field;
				plugin1.FormName = @"mdTable.Edit";
				// Same pattern as above, but this filter compares Table_Name rather than the
				// Table_UID used for the first field.
				plugin1.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Table_Name> = @Table_Name");
				plugin1.Options = Welroren.MDA.PlugIn.FormOpenerOption.OpenInContent;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
		}

	} // endof class Repository_Table_Edit__Table

	public class F__188514 : Welroren.MDA.Base.BaseSocketFactory
	{
		/// <summary>
		/// Returns a new socket on each call, and host is not used.
		/// </summary>
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new Repository_Table_Edit__Table();
		}
	}
} // endof namespace Welroren.MDA.Tools
