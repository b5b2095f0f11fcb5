/*
 * Attaches a reference-filter plugin to the IsPrefer field of the mymda_RecSaving_Edit table
 * socket. Its where text, from __DD336880, limits User_ID to the current user. F__329669 builds
 * the socket, and the plugin is skipped if the lookup finds no MDField.
 */
namespace Welroren.MDA.Tools
{
	public class mymda_RecSaving_Edit__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get
			{
				return "mymda_RecSaving_Edit";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			Welroren.MDA.Base.MDField field = null;
			field = sender.GetFieldByInterface(this.HostName, "IsPrefer", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.FieldSetRefWherePlugin plugin1 = new Welroren.MDA.PlugIn.FieldSetRefWherePlugin(field);
				plugin1.Owner = field;
				plugin1.Where = new Welroren.MDA.Base.EventTemplate<Welroren.MDA.Base.IRecContext>(__DD336880);
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(2, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
		}

		/// <summary>
		/// Builds the filter at evaluation time from AppEnv.Current.UserID. For user 7 it writes
		/// "&lt;User_ID&gt; = 7", with the ID unquoted.
		/// </summary>
		private void __DD336880(object sender, Welroren.MDA.Base.IRecContext e, System.IO.TextWriter Response)
		{
			Response.Write(@"<User_ID> = ");
			Response.Write(Welroren.MDA.Base.AppEnv.Current.UserID);
		}

	} // endof class mymda_RecSaving_Edit__Table

	public class F__329669 : Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mymda_RecSaving_Edit__Table();
		}
	}
} // endof namespace Welroren.MDA.Tools
