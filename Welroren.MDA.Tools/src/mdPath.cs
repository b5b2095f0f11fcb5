/*
 * Wires the mdPath table so that Path_Name opens the mdPath.Edit form and the titles fill in as a
 * chain: Path_Title is assigned from Path_Name, and Short_Name from Path_Title. Both assignors
 * fire on new, edit and change with NoOverride set. Each getter returns its source field's current
 * string.
 */
namespace Welroren.MDA.Tools
{
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;

	public class mdPath__Table: Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get	
			{ 
				return "mdPath";
			}
		}
		
		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField _HostField = null;
			_HostField = sender.GetFieldByInterface(this.HostName, "Path_Name", true);
			if (_HostField != null)
			{
				OpenFormForField1 _P1 = new OpenFormForField1(_HostField); 
				_P1.Owner = _HostField;
				_P1.FormName = "mdPath.Edit";
				_P1.Options = FormOpenerOption.Warranty | FormOpenerOption.PopupFrom;
				_HostField.AddPlugin(1, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
			_HostField = sender.GetFieldByInterface(this.HostName, "Path_Title", true);
			if (_HostField != null)
			{
				ClientAssignor2_ForField _P1 = new ClientAssignor2_ForField(_HostField); 
				_P1.Owner = _HostField;
				// With Path_Name "Main", GetPathName returns "Main" for Path_Title, and Short_Name
				// then takes Path_Title's value through GetPathTitle.
				_P1.Expr = new EventExpr<object,IRecContext>(GetPathName, "Path_Name");
				_P1.TrigPoint = ClientTableHookerPoint.New | ClientTableHookerPoint.Edit | ClientTableHookerPoint.Change;
				_P1.TriggerFields = new string[1]{string.Empty};
				_P1.NoOverride = true;
				_P1.NoTrig = false;
				_P1.NoLookUp = false;
				_P1.NoModifyAssignedField = false;
				_P1.AJAXType = AJAXTypeCode.NoAJAX;
				_P1.DelayMilliseconds = 0;
				_HostField.AddPlugin(1, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
			_HostField = sender.GetFieldByInterface(this.HostName, "Short_Name", true);
			if (_HostField != null)
			{
				ClientAssignor2_ForField _P1 = new ClientAssignor2_ForField(_HostField); 
				_P1.Owner = _HostField;
				_P1.Expr = new EventExpr<object,IRecContext>(GetPathTitle, "Path_Title");
				_P1.TrigPoint = ClientTableHookerPoint.New | ClientTableHookerPoint.Edit | ClientTableHookerPoint.Change;
				_P1.TriggerFields = new string[1]{string.Empty};
				_P1.NoOverride = true;
				_P1.NoTrig = false;
				_P1.NoLookUp = false;
				_P1.NoModifyAssignedField = false;
				_P1.AJAXType = AJAXTypeCode.NoAJAX;
				_P1.DelayMilliseconds = 0;
				_HostField.AddPlugin(1, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
		}
		/// <summary>
		/// Each getter reads the same field named in its expression's field list, so the list and
		/// the getter must change together.
		/// </summary>
		private object GetPathName(object sender, IRecContext e)
		{
			return e["Path_Name"].AsString;
		}
		private object GetPathTitle(object sender, IRecContext e)
		{
			return e["Path_Title"].AsString;
		}
	} 
	/// <summary>
	/// Returns a new mdPath__Table on every call and does not use the host argument.
	/// </summary>
	public class F__2017222: Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdPath__Table();
		}
	}	
}
