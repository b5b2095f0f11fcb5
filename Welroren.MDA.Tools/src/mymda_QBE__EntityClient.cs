/*
 * Manages saved query conditions for an entity by attaching custom executors to six mymda_QBE
 * functions. Open lists the stored rows visible to the current user and role for the calling
 * entity. AddNew stores the caller's dataset as XML in a new row, and Load turns the selected
 * row's XML back into a dataset handed out through "return_dataset". Save, RemoveAll and
 * RemoveCurrent persist or delete rows. The caller must set the EntityID, Open_Form and dataset
 * properties before these run.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Tools
{
	public class mymda_QBE__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName
		{ 
			get
			{
				return "mymda_QBE"; 
			}
		}

		protected override void OnLoadPlugins(MDEntityClient sender) 
		{
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["Open", true];
			if(aFunc != null) {
			FuncClientExecutor __124625 = new FuncClientExecutor(aFunc); //打开查询历史
			__124625.Owner = aFunc;
			__124625.RunExpr = new EventExpr<bool, FunctionContext>(__DD124625, "");
			__124625.Options = FuncExecutorOption.MDForm;
			aFunc.AddPlugin(1, __124625, PluginSocketReplaceCode.Insert);}
			}
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["Save", true];
			if(aFunc != null) {
			FuncClientExecutor __124631 = new FuncClientExecutor(aFunc); //Save
			__124631.Owner = aFunc;
			__124631.RunExpr = new EventExpr<bool, FunctionContext>(__DD124631, "");
			__124631.Options = FuncExecutorOption.rec;
			aFunc.AddPlugin(1, __124631, PluginSocketReplaceCode.Insert);}
			}
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["RemoveAll", true];
			if(aFunc != null) {
			FuncClientExecutor __124652 = new FuncClientExecutor(aFunc); //removeAll
			__124652.Owner = aFunc;
			__124652.RunExpr = new EventExpr<bool, FunctionContext>(__DD124652, "");
			__124652.Options = FuncExecutorOption.MDForm;
			aFunc.AddPlugin(1, __124652, PluginSocketReplaceCode.Insert);}
			}
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["RemoveCurrent", true];
			if(aFunc != null) {
			FuncClientExecutor __124658 = new FuncClientExecutor(aFunc); //removeCurrent
			__124658.Owner = aFunc;
			__124658.RunExpr = new EventExpr<bool, FunctionContext>(__DD124658, "");
			__124658.Options = FuncExecutorOption.rec;
			aFunc.AddPlugin(1, __124658, PluginSocketReplaceCode.Insert);}
			}
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["Load", true];
			if(aFunc != null) {
			FuncClientExecutor __124673 = new FuncClientExecutor(aFunc); //Load
			__124673.Owner = aFunc;
			__124673.RunExpr = new EventExpr<bool, FunctionContext>(__DD124673, "");
			__124673.Options = FuncExecutorOption.rec;
			aFunc.AddPlugin(1, __124673, PluginSocketReplaceCode.Insert);}
			}
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["AddNew", true];
			if(aFunc != null) {
			FuncClientExecutor __124679 = new FuncClientExecutor(aFunc); //AddNew
			__124679.Owner = aFunc;
			__124679.RunExpr = new EventExpr<bool, FunctionContext>(__DD124679, "");
			__124679.Options = FuncExecutorOption.rec;
			aFunc.AddPlugin(1, __124679, PluginSocketReplaceCode.Insert);}
			}
		}

		private bool __DD124625(object sender, Welroren.MDA.Base.FunctionContext e)
		{//客户端自定义表达式.所有者:mymda_QBE;方法名:Open
			// Without the EntityID property there is no calling entity to filter on, so TrigFalse
			// is called with a message.
			if (!base.Owner.Props.HasField("EntityID"))
			TUtility.TrigFalse("Can not open from here, it's a function form");
			int EntityID = (int)base.Owner.Props.GetValue("EntityID");
			string from = base.Owner.Props["Open_Form"].ToString();
			// Open_Form is "Save" or "Load" and sets the window title; any other value leaves the
			// title unchanged.
			if(from == "Save")  //Save time
			WorkbenchService.ActiveMDForm.AsForm.Text = "数据保存中...";
			if(from == "Load") //Load time
			WorkbenchService.ActiveMDForm.AsForm.Text = "加载查询条件...";
			TWhereInfo ResultInfo = new TWhereInfo();
			// With UserID 5, RoleID 3 and EntityID 12 this yields " User_id in (0,5) and Role_id
			// in (0,3) and a.Entity_id = 12 ", so rows stored with user or role 0 are shared with
			// everyone.
			ResultInfo.AddSql(string.Format(" User_id in (0,{0}) and Role_id in (0,{1}) and a.Entity_id = {2} ", AppEnv.Current.UserID, AppEnv.Current.RoleID, EntityID));
			// Setting FixQryInfo and then closing and reopening reloads the table with only the
			// matching rows.
			base.Owner.MTable.FixQryInfo = ResultInfo;
			base.Owner.MTable.Close();
			base.Owner.MTable.Open();
			base.Owner.MTable.AcceptChanges();
			return false;
		}

		private bool __DD124631(object sender, Welroren.MDA.Base.FunctionContext e)
		{//客户端自定义表达式.所有者:mymda_QBE;方法名:Save
			// Writes the pending additions and deletions, then closes the active form.
			base.Owner.SaveUpdates();
			WorkbenchService.ActiveMDForm.AsForm.Close();
			return false;
		}

		private bool __DD124652(object sender, Welroren.MDA.Base.FunctionContext e)
		{//客户端自定义表达式.所有者:mymda_QBE;方法名:removeAll
			// Select() with no filter copies the current rows into an array, so deleting rows
			// inside the loop does not alter what is being walked.
			foreach(DataRow aRow in ((DataTable)base.Owner.GetTable("mymda_QBE", true)).Select()) aRow.Delete();
			return false;
		}

		private bool __DD124658(object sender, Welroren.MDA.Base.FunctionContext e)
		{//客户端自定义表达式.所有者:mymda_QBE;方法名:removeCurrent
			RecEventContext CurrentRec = base.Owner.CurrentRecord("mymda_QBE", true);
			// Only marks the row as deleted in the local table; Save is the step that calls
			// SaveUpdates.
			CurrentRec.Row.Delete();
			return false;
		}

		private bool __DD124673(object sender, Welroren.MDA.Base.FunctionContext e)
		{//客户端自定义表达式.所有者:mymda_QBE;方法名:Load
			MDTable aTable = base.Owner.MTable;
			RecEventContext mymda_QBE = base.Owner.CurrentRecord("mymda_QBE", true);
			
			// Clone copies the caller's schema without data, so ReadXml fills an empty dataset
			// whose tables and column types match the original.
			DataSet newQBE = ((DataSet)base.Owner.Props.GetValue("dataset")).Clone();
			// QBEValue holds the XML that AddNew produced with GetXml.
			string xml = mymda_QBE.Row["QBEValue"].ToString();
			Stream aStream = new MemoryStream(Encoding.UTF8.GetBytes(xml));
			XmlReader aReader = XmlReader.Create(aStream);
			newQBE.ReadXml(aReader, XmlReadMode.Auto);
			
			base.Owner.Props.SetValue("return_dataset", newQBE);
			// Setting DialogResult to OK closes a modally shown form and tells the caller to read
			// return_dataset.
			WorkbenchService.ActiveMDForm.AsForm.DialogResult = DialogResult.OK;
			return false;
		}

		private bool __DD124679(object sender, Welroren.MDA.Base.FunctionContext e)
		{//客户端自定义表达式.所有者:mymda_QBE;方法名:AddNew
			string from = base.Owner.Props["Open_Form"].ToString();
			// A form opened for loading must not create new conditions, so AddNew throws.
			if(from == "Load") throw new Exception("加载查询条件中,无法增加!");
			DataSet aSet = (DataSet)base.Owner.Props.GetValue("dataset");
			int EntityID = (int)base.Owner.Props.GetValue("EntityID");
			// GetXml writes the data without a schema, which is why Load reads it into a clone of
			// the same dataset.
			string xml = aSet.GetXml();
			DataRow AddRow = base.Owner.Tables["mymda_QBE"].NewRow();
			// A new key is taken from IDServer for this entity's database, and the row is tagged
			// with the current role, user and entity so that Open's filter finds it.
			AddRow["QBE_ID"] = IDServer.GetNextID(base.Owner.Define.DB_ID);
			AddRow["QBEValue"] = xml;
			AddRow["Role_ID"] = AppEnv.Current.RoleID;
			AddRow["User_ID"] = AppEnv.Current.UserID;
			AddRow["UserRank_Code"] = 2;
			AddRow["Entity_ID"] = EntityID;
			// The row is only added to the local table here; it is written when Save calls
			// SaveUpdates.
			base.Owner.Tables["mymda_QBE"].Rows.Add(AddRow);
			return false;
		}
	}
}
