/*
 * Sets up six fields of the mdTicket_Edit table socket. User_ID defaults on insert to the
 * session's Developer_ID, and CreateUser_ID gets the same value from a client assignor fired
 * before insert. ChildCount opens mdTicket.Tree, filtered to the ticket and the rows whose
 * Parent_ID is that ticket. Form_Name, Entity_Name and Table_Name each open an edit form filtered
 * on that field's own value. Any field the lookup does not return as an MDField is skipped, and
 * F__77691 builds the socket.
 */
namespace Welroren.MDA.Tools
{
	public class mdTicket_Edit__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get
			{
				return "mdTicket_Edit";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			Welroren.MDA.Base.MDField field = null;
			field = sender.GetFieldByInterface(this.HostName, "User_ID", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.TFieldDefaultValuePlugin plugin1 = new Welroren.MDA.PlugIn.TFieldDefaultValuePlugin(field);
				plugin1.Owner = field;
				// __DD208801 reads the session when the expression is evaluated, not when plugins
				// load, so it uses the session that is current at that moment.
				plugin1.Expression = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(__DD208801);
				plugin1.Options = Welroren.MDA.PlugIn.AssignorOption.OnInsert;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(3, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
			field = sender.GetFieldByInterface(this.HostName, "ChildCount", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.OpenFormForField1 plugin1 = new Welroren.MDA.PlugIn.OpenFormForField1(field);
				plugin1.Owner = field;
				plugin1.FormName = @"mdTicket.Tree";
				// Unlike the constant filters on the fields below, this filter is written for each
				// record by __DD208508.
				plugin1.Where = new Welroren.MDA.Base.EventTemplate<Welroren.MDA.Base.IRecContext>(__DD208508, "Ticket_ID");
				plugin1.Options = Welroren.MDA.PlugIn.FormOpenerOption.OpenInContent;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
			field = sender.GetFieldByInterface(this.HostName, "Form_Name", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.OpenFormForField1 plugin1 = new Welroren.MDA.PlugIn.OpenFormForField1(field);
				plugin1.Owner = field;
				plugin1.FormName = @"mdForm.Edit";
				// A constant filter, and this code does not substitute the @Form_Name token.
				plugin1.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Form_Name> = @Form_Name");
				plugin1.Options = Welroren.MDA.PlugIn.FormOpenerOption.OpenInContent;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(2, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
			field = sender.GetFieldByInterface(this.HostName, "Entity_Name", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.OpenFormForField1 plugin1 = new Welroren.MDA.PlugIn.OpenFormForField1(field);
				plugin1.Owner = field;
				plugin1.FormName = @"mdEntity.Edit";
				plugin1.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Entity_Name> = @Entity_Name");
				plugin1.Options = Welroren.MDA.PlugIn.FormOpenerOption.OpenInContent;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(2, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
			field = sender.GetFieldByInterface(this.HostName, "Table_Name", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.OpenFormForField1 plugin1 = new Welroren.MDA.PlugIn.OpenFormForField1(field);
				plugin1.Owner = field;
				plugin1.FormName = @"mdTable.Edit";
				plugin1.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Table_Name> = @Table_Name");
				plugin1.Options = Welroren.MDA.PlugIn.FormOpenerOption.OpenInContent;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(2, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
			field = sender.GetFieldByInterface(this.HostName, "CreateUser_ID", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				// CreateUser_ID is set through a client assignor rather than a default-value
				// plugin, but its expression __DD208418 returns the same Developer_ID as
				// __DD208801.
				Welroren.MDA.PlugIn.ClientAssignor2_ForField plugin1 = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(field);
				plugin1.Owner = field;
				plugin1.Expr = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(__DD208418);
				// Hooked at BeforeInsert, so the assignment belongs to the insert path, the same
				// event as the User_ID default above.
				plugin1.TrigPoint = Welroren.MDA.PlugIn.ClientTableHookerPoint.BeforeInsert;
				plugin1.TriggerFields = new string[] {string.Empty};
				plugin1.NoOverride = false;
				plugin1.NoTrig = false;
				plugin1.NoLookUp = false;
				plugin1.NoModifyAssignedField = false;
				plugin1.AJAXType = Welroren.MDA.Base.AJAXTypeCode.WholeRecordForm;
				plugin1.DelayMilliseconds = 0;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
		}

		private object __DD208801(object sender, Welroren.MDA.Base.IRecContext e)
		{
			return Welroren.MDA.Base.AppEnv.Current.Session.Developer_ID;
		}

		/// <summary>
		/// Writes a filter that matches the ticket itself or any row whose Parent_ID is that
		/// ticket. For Ticket_ID 42 the text is "(&lt;Ticket_ID&gt; = 42", a line break, then "or
		/// &lt;Parent_ID&gt; = 42)". The parentheses keep the two conditions grouped as one unit.
		/// </summary>
		private void __DD208508(object sender, Welroren.MDA.Base.IRecContext e, System.IO.TextWriter Response)
		{
			Response.Write(@"(<Ticket_ID> = ");
			// The ID is written through AsInt, so the filter holds a numeric literal rather than
			// quoted text.
			Response.Write(e["Ticket_ID"].AsInt);
			// WriteLine with an empty string writes only the writer's newline, which separates the
			// number from "or".
			Response.WriteLine(@"");
			Response.Write(@"or <Parent_ID> = ");
			Response.Write(e["Ticket_ID"].AsInt);
			Response.Write(@")");
		}

		private object __DD208418(object sender, Welroren.MDA.Base.IRecContext e)
		{
			return Welroren.MDA.Base.AppEnv.Current.Session.Developer_ID;
		}

	} // endof class mdTicket_Edit__Table

	public class F__77691 : Welroren.MDA.Base.BaseSocketFactory
	{
		/// <summary>
		/// Returns a new socket on each call, and host is ignored.
		/// </summary>
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdTicket_Edit__Table();
		}
	}
} // endof namespace Welroren.MDA.Tools
