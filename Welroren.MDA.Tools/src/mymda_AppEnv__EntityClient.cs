/*
 * Adds a permission check to the mymda_AppEnv entity and attaches an opener for the mdQueryTable
 * form to its "Searching" function. BeforeOpen passes the entity's ID, its definition, its main
 * table and its mdFunc table to the query form through its properties. AfterOpen reads the
 * WhereInfo and OrderInfo properties back from the query form. It then reloads the main table with
 * that filter and sort order.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
	public class mymda_AppEnv__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName
		{ 
			get
			{
				return "mymda_AppEnv"; 
			}
		}

		protected override void OnLoadPlugins(MDEntityClient sender) 
		{
			{
			if (sender != null) {
			PermissionVerifyClient __56157173 = new PermissionVerifyClient((MDEntityClient)sender);
			__56157173.Owner = sender;
			sender.AddPlugin(1, __56157173, PluginSocketReplaceCode.Insert);}
			}
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["Searching", true];
			if(aFunc != null) {
			OpenFormForFunc1 __51158908 = new OpenFormForFunc1(aFunc); //openForFunc
			__51158908.Owner = aFunc;
			__51158908.FormName = "mdQueryTable";
			__51158908.BeforeOpen = new EventExpr<bool, FormOpenPluginContext>(__DD108850, "");
			__51158908.AfterOpen = new EventExpr<bool, FormOpenPluginContext>(__DD108851, "");
			__51158908.OpenOptions = FormOpenerOption.rec;
			__51158908.Options = FuncExecutorOption.rec;
			aFunc.AddPlugin(1, __51158908, PluginSocketReplaceCode.Insert);}
			}
		}
		/// <summary>
		/// Fills the query form's Entity_ID, Entity_Table, MTable and mdFunc properties so the
		/// query form can build conditions against this entity's tables.
		/// </summary>
		private bool __DD108850(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
		{//客户端自定义表达式.所有者:mymda_AppEnv;方法名:BeforeOpen
			e.SecondForm.Entity.Props.SetValue("Entity_ID", base.Owner.Define.ID);
			MDTable aMDTable = e.FirstForm.Entity.MTable;
			MDTable mdFunc = e.FirstForm.Entity.GetTable("mdFunc", true);
			e.SecondForm.Entity.Props.SetValue("Entity_Table", base.Owner.Define);
			e.SecondForm.Entity.Props.SetValue("MTable", aMDTable);
			e.SecondForm.Entity.Props.SetValue("mdFunc", mdFunc);
			return true;
		}

		/// <summary>
		/// WhereInfo must hold a TWhereInfo and OrderInfo a TOrderByInfo, or the casts throw.
		/// </summary>
		private bool __DD108851(object sender, Welroren.MDA.Base.FormOpenPluginContext e)
		{//客户端自定义表达式.所有者:mymda_AppEnv;方法名:AfterOpen
			TWhereInfo aWhereInfo = (TWhereInfo)e.SecondForm.Entity.Props["WhereInfo"].Value;
			TOrderByInfo aOrderInfo = (TOrderByInfo)e.SecondForm.Entity.Props["OrderInfo"].Value;
			MDTable nptable = base.Owner.MTable;
			e.FirstForm.Entity.MTable.QryInfo = aWhereInfo;
			e.FirstForm.Entity.MTable.SortFields = aOrderInfo.ToStrs();
			// Closing and reopening makes the table reload with the new QryInfo and SortFields.
			e.FirstForm.Entity.MTable.Close();
			e.FirstForm.Entity.MTable.Open();
			return true;
		}
	}
}
