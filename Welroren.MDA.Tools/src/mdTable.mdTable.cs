/*
 * Registers the client-side plugins for the mdTable_Edit_Base entity host. When OnLoadPlugins
 * runs, each block looks up one named function, or the Table table, on the entity. Only if that
 * lookup returns an object does the block attach a configured plugin: a form opener, a
 * confirmation message, a parameter supplier, a row iterator, a model updater or a duplicate-name
 * checker. Several plugins point their expression properties at the private helpers further down.
 * Those helpers fill a new row in the second form's main table from a current record, pick a table
 * ID, or walk the rows of the bound source.
 */
using System.Data;
using System.Windows.Forms;

using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.Core;

namespace Welroren.MDA.Tools
{
	#region mdTable_Edit_Base__EntityClient

	/// <summary>
	/// 业务对象-基础-客户端插件
	/// </summary>
	public partial class mdTable_Edit_Base__EntityClient : PluginSocket_MDEntityClient
	{
		/// <summary>
		/// 宿主的名称
		/// </summary>
		public override string HostName
		{
			// A constant, so every plugin registered below is tied to the host named
			// mdTable_Edit_Base.
			get { return "mdTable_Edit_Base"; }
		}

		/// <summary>
		/// 加载本实体对象使用的所有客户端插件
		/// </summary>
		/// <param name="sender"></param>
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			#region 功能 Insert 的插件
			{
#pragma warning disable 219
				// Each block repeats one pattern: declare the socket, fetch it by name with true
				// as the second argument, and register a plugin only when the result is non-null.
				// A function the entity lacks therefore gets no plugin and raises no error here.
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Insert",true];
				if(_sck_019530ebd1df55!=null)
				{
					//打开对话框(名称:open2,类名:OpenFormForFunc1)
					OpenFormForFunc1 _sckt_d0166546 = new OpenFormForFunc1(_sck_019530ebd1df55);
					_sckt_d0166546.Owner = _sck_019530ebd1df55;
					// Insert opens the mdTable.Add form, and __DD168344 runs before it opens to
					// seed the new row with DB_ID.
					_sckt_d0166546.FormName="mdTable.Add";
					_sckt_d0166546.BeforeOpen=new EventExpr<bool,FormOpenPluginContext>(__DD168344);
					_sckt_d0166546.OpenOptions=FormOpenerOption.SetRelationRow;
					_sckt_d0166546.Options=FuncExecutorOption.SecondPhase;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(1,_sckt_d0166546, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 功能 Duplicate 的插件
			{
#pragma warning disable 219
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Duplicate",true];
				if(_sck_019530ebd1df55!=null)
				{
					//打开对话框(名称:open12,类名:OpenFormForFunc1)
					OpenFormForFunc1 _sckt_d2003405 = new OpenFormForFunc1(_sck_019530ebd1df55);
					_sckt_d2003405.Owner = _sck_019530ebd1df55;
					// Duplicate opens mdTable_Dup, and __DD2003405 pre-fills the copy's name,
					// source ID and path from the current record.
					_sckt_d2003405.FormName="mdTable_Dup";
					_sckt_d2003405.BeforeOpen=new EventExpr<bool,FormOpenPluginContext>(__DD2003405);
					_sckt_d2003405.OpenOptions=FormOpenerOption.SetRelationEntity;
					_sckt_d2003405.Options=FuncExecutorOption.SecondPhase;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(5,_sckt_d2003405, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 功能 Table_Test 的插件
			{
#pragma warning disable 219
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Table_Test",true];
				if(_sck_019530ebd1df55!=null)
				{
					//对象 巡视本业务对象的所有实体对象(名称:iterator6,类名:FuncClientExecutor)
					FuncClientExecutor _sckt_d159332 = new FuncClientExecutor(_sck_019530ebd1df55);
					_sckt_d159332.Owner = _sck_019530ebd1df55;
					// RunExpr points at __DD159332, which walks the bound rows of this function's
					// table and opens an entity client for each.
					_sckt_d159332.RunExpr=new EventExpr<bool,FunctionContext>(__DD159332);
					_sckt_d159332.Options=FuncExecutorOption.SecondPhase;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(3,_sckt_d159332, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 功能 Table_DB2Model 的插件
			{
#pragma warning disable 219
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Table_DB2Model",true];
				if(_sck_019530ebd1df55!=null)
				{
					//对话框 消息提示(名称:dlg5,类名:FuncClient)
					FuncClient _sckt_5723496 = new FuncClient(_sck_019530ebd1df55);
					_sckt_5723496.Owner = _sck_019530ebd1df55;
					// CheckExpr is a constant false and MsgExpr a constant prompt. Table_DB2Model
					// and Table_UpdateIndex use this same setup and differ only in the message
					// text.
					_sckt_5723496.CheckExpr=new ConstExpr<bool,IRecContext>(false);
					_sckt_5723496.MsgExpr=new ConstExpr<string,FunctionContext>("确定导入数据吗？");
					_sckt_5723496.Options=FuncArgsHandleOption.Resolve|FuncArgsHandleOption.Exclude2Phase|FuncArgsHandleOption.Strict3;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(1,_sckt_5723496, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 功能 Table_Edit 的插件
			{
#pragma warning disable 219
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Table_Edit",true];
				if(_sck_019530ebd1df55!=null)
				{
					//打开对话框(名称:open8,类名:OpenFormForFunc1)
					OpenFormForFunc1 _sckt_d3255590 = new OpenFormForFunc1(_sck_019530ebd1df55);
					_sckt_d3255590.Owner = _sck_019530ebd1df55;
					_sckt_d3255590.FormName="mdTable.Edit";
					// Where restricts the Edit form to rows whose Table_ID matches the @Table_ID
					// parameter.
					_sckt_d3255590.Where=new ConstExpr<string,IRecContext>("<Table_ID>= @Table_ID");
					_sckt_d3255590.OpenOptions=FormOpenerOption.SetRelationEntity;
					_sckt_d3255590.Options=FuncExecutorOption.SecondPhase;
					// NewForm is set to false only in this block; the other openers leave it at
					// its default.
					_sckt_d3255590.NewForm=false;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(1,_sckt_d3255590, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 功能 Table_UpdateIndex 的插件
			{
#pragma warning disable 219
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Table_UpdateIndex",true];
				if(_sck_019530ebd1df55!=null)
				{
					//对话框 消息提示(名称:dlg7,类名:FuncClient)
					FuncClient _sckt_7344936 = new FuncClient(_sck_019530ebd1df55);
					_sckt_7344936.Owner = _sck_019530ebd1df55;
					_sckt_7344936.CheckExpr=new ConstExpr<bool,IRecContext>(false);
					_sckt_7344936.MsgExpr=new ConstExpr<string,FunctionContext>("请确认是否继续？");
					_sckt_7344936.Options=FuncArgsHandleOption.Resolve|FuncArgsHandleOption.Exclude2Phase|FuncArgsHandleOption.Strict3;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(1,_sckt_7344936, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 功能 Table_FieldSet 的插件
			{
#pragma warning disable 219
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Table_FieldSet",true];
				if(_sck_019530ebd1df55!=null)
				{
					//参数 ParamClient(名称:param7,类名:FuncParamClient)
					FuncParamClient _sckt_d213151 = new FuncParamClient(_sck_019530ebd1df55);
					_sckt_d213151.Owner = _sck_019530ebd1df55;
					_sckt_d213151.Options=FuncExecutorOption.SecondPhase;
					// The OrgTable_ID parameter takes the value returned by __DD213151, which is a
					// Table_ID chosen through CommonBox.SelectID.
					_sckt_d213151.ParamName="OrgTable_ID";
					_sckt_d213151.ParamValue=new EventExpr<object,FunctionContext>(__DD213151);
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(3,_sckt_d213151, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 功能 Table_Index 的插件
			{
#pragma warning disable 219
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Table_Index",true];
				if(_sck_019530ebd1df55!=null)
				{
					//打开对话框(名称:open26,类名:OpenFormForFunc1)
					OpenFormForFunc1 _sckt_d3721879 = new OpenFormForFunc1(_sck_019530ebd1df55);
					_sckt_d3721879.Owner = _sck_019530ebd1df55;
					_sckt_d3721879.FormName="mdIndex_Box";
					// Opens the index box filtered to indexes whose Table_ID equals the @Table_ID
					// parameter.
					_sckt_d3721879.Where=new ConstExpr<string,IRecContext>("<Table_ID> = @Table_ID");
					_sckt_d3721879.OpenOptions=FormOpenerOption.SetRelationRow;
					_sckt_d3721879.Options=FuncExecutorOption.SecondPhase;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(1,_sckt_d3721879, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 功能 Table_FormQuery 的插件
			{
#pragma warning disable 219
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Table_FormQuery",true];
				if(_sck_019530ebd1df55!=null)
				{
					//打开对话框(名称:open27,类名:OpenFormForFunc1)
					OpenFormForFunc1 _sckt_d3753228 = new OpenFormForFunc1(_sck_019530ebd1df55);
					_sckt_d3753228.Owner = _sck_019530ebd1df55;
					_sckt_d3753228.FormName="mdForm.Edit";
					// BeforeOpen is a constant true, so no row is seeded. The Where clause selects
					// forms whose Entity_ID appears in an mdETable row linked to @Table_ID.
					_sckt_d3753228.BeforeOpen=new ConstExpr<bool,FormOpenPluginContext>(true);
					_sckt_d3753228.Where=new ConstExpr<string,IRecContext>("<Entity_ID> in (select r1.Entity_ID from mdETable r1 where r1.Table_ID = @Table_ID)");
					_sckt_d3753228.OpenOptions=FormOpenerOption.SetRelationTable;
					_sckt_d3753228.Options=FuncExecutorOption.SecondPhase;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(1,_sckt_d3753228, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 功能 Table_CreateEntity 的插件
			{
#pragma warning disable 219
				MDFunctionClient _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.Funcs["Table_CreateEntity",true];
				if(_sck_019530ebd1df55!=null)
				{
					//打开对话框(名称:open30,类名:OpenFormForFunc1)
					OpenFormForFunc1 _sckt_d3303389 = new OpenFormForFunc1(_sck_019530ebd1df55);
					_sckt_d3303389.Owner = _sck_019530ebd1df55;
					_sckt_d3303389.FormName="mdEntity.Add";
					// Table_CreateEntity opens mdEntity.Add, and __DD303389 copies the current
					// Table_ID into the new entity row.
					_sckt_d3303389.BeforeOpen=new EventExpr<bool,FormOpenPluginContext>(__DD303389);
					_sckt_d3303389.OpenOptions=FormOpenerOption.SetRelationRow;
					_sckt_d3303389.Options=FuncExecutorOption.SecondPhase;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(1,_sckt_d3303389, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 表 主表 的插件
			{
#pragma warning disable 219
				MDTable _sck_019530ebd1df55=null;
#pragma warning restore 219
				// Two separate blocks fetch the same Table socket. This one adds a
				// ModelUpdatorClient with 4 as the first AddPlugin argument, and the next adds the
				// duplicate checker with 5.
				_sck_019530ebd1df55=sender.GetTable("Table",true);
				if(_sck_019530ebd1df55!=null)
				{
					//自动更新模型插件(名称:serRt4,类名:ModelUpdatorClient)
					ModelUpdatorClient _sckt_c991738 = new ModelUpdatorClient(_sck_019530ebd1df55);
					_sckt_c991738.Owner = _sck_019530ebd1df55;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(4,_sckt_c991738, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
			#region 表 主表 的插件
			{
#pragma warning disable 219
				MDTable _sck_019530ebd1df55=null;
#pragma warning restore 219
				_sck_019530ebd1df55=sender.GetTable("Table",true);
				if(_sck_019530ebd1df55!=null)
				{
					//验证重复-表客户端(名称:cli1,类名:ClientDupChecker_ForTable)
					ClientDupChecker_ForTable _sckt_6552407 = new ClientDupChecker_ForTable(_sck_019530ebd1df55);
					_sckt_6552407.Owner = _sck_019530ebd1df55;
					// Only Table_Name is compared, so two rows may share any other field value but
					// not that name.
					_sckt_6552407.Fields=new string[]{"Table_Name"};
					_sckt_6552407.Msg=new ConstExpr<string,IRecContext>("业务对象名 不能重复");
					_sckt_6552407.IsWarning=false;
					//添加到插座中
					_sck_019530ebd1df55.AddPlugin(5,_sckt_6552407, PluginSocketReplaceCode.ReplaceType);
				}
			}
			#endregion
		}
#region Helper

		#region open2 的相关代码

		/// <summary>
		/// 在打开表单前设置关系表的字段值2
		/// </summary>
		/// <param name="sender">事件的发送者</param>
		/// <param name="e">事件的参数，类型FormOpenPluginContext</param>
		/// <returns>打开状态：False-中止；True-继续</returns>
		private bool __DD168344(object sender,FormOpenPluginContext e)
		{
			//设置操作是否成功，True-成功；False-失败
			e.FunctionContext.IsDone=true;

			#region 设置关系字段的值：前台和后台都需要执行
			{
				//三次打开的表单实例
				//		e.FirstForm		//第一次: 当前对象的表单
				//		e.SecondForm	//第二次：相关对象的表单
				//		e.ThirdForm		//第三次：关系操作的表单
				
				// 定义新记录
				DataRow _dr_530_1 = e.SecondForm.Entity.MTable.NewRow(true);
				

			#region 设置关系行

			{
				// IsDone is set to true before anything else. CurrentRecord(false) may return
				// null; the null check then leaves DB_ID unset, but the new row is still added
				// below.
				RecEventContext _rec_531_1=e.FirstForm.Entity.MTable.CurrentRecord(false);
				if(_rec_531_1!=null)
				{
					_dr_530_1["DB_ID"] = ((BaseRecContext)_rec_531_1)["DB_ID"].Value;
				}
			}
			#endregion

			// The row is added to its table only after the relation field is set. As a result the
			// second form opens holding one new row whose DB_ID comes from the first form's
			// current record.
			_dr_530_1.Table.Rows.Add(_dr_530_1);
			}
			#endregion

			return true;
		}
		#endregion

		#region open12 的相关代码

		/// <summary>
		/// 在打开表单前设置关系表的字段值12
		/// </summary>
		/// <param name="sender">事件的发送者</param>
		/// <param name="e">事件的参数，类型FormOpenPluginContext</param>
		/// <returns>打开状态：False-中止；True-继续</returns>
		private bool __DD2003405(object sender,FormOpenPluginContext e)
		{
			//设置操作是否成功，True-成功；False-失败
			e.FunctionContext.IsDone=true;

			#region 设置关系字段的值：前台和后台都需要执行
			{
				//三次打开的表单实例
				//		e.FirstForm		//第一次: 当前对象的表单
				//		e.SecondForm	//第二次：相关对象的表单
				//		e.ThirdForm		//第三次：关系操作的表单
				
				//设置关系字段的值
				// 定义新记录
				IBaseMDForm _sf_535_1 = e.SecondForm;
				// NewRow(true) creates the row on the second form's main table. The source record
				// is taken from this.Owner's main table with CurrentRecord(true), not from
				// e.FirstForm.
				DataRow _dr_535_1 = _sf_535_1.Entity.MTable.NewRow(true);
				

			#region 设置关系行

			{
				RecEventContext _rec_536_1=this.Owner.MTable.CurrentRecord(true);
			// For example, a current Table_Name of Orders gives Orders_Copy. FromTable_ID keeps
			// the ID of the table being copied, and Path_ID places the copy under the same path.
			_dr_535_1["Table_Name"] = ((BaseRecContext)_rec_536_1)["Table_Name"].AsString + "_Copy";
			_dr_535_1["FromTable_ID"] = ((BaseRecContext)_rec_536_1)["Table_ID"].Value;
			_dr_535_1["Path_ID"] = ((BaseRecContext)_rec_536_1)["Path_ID"].Value;
			}
			#endregion

			_dr_535_1.Table.Rows.Add(_dr_535_1);
			}
			#endregion

			return true;
		}
		#endregion

		#region iterator6 的相关代码

		/// <summary>
		/// 对象 巡视本业务对象的所有实体对象6
		/// </summary>
		private bool __DD159332(object sender, FunctionContext e)
		{
	        // The table name comes from the ETable in the function's definition, and both the
	        // MDTable and its TBindSource are looked up under that name.
	        string TableName = e.FuncClient.Define.ETable.Name;
            MDTable _Table = this.Owner.GetTable(TableName);
            TBindSource _Source = this.Owner.GetSource(TableName);
            // Iteration starts at the source's current Position, not at zero, and moves Position
            // onto each row. With Position 2 and Count 5 it visits rows 2, 3 and 4 and leaves
            // Position at 4.
            for(int i = _Source.Position; i < _Source.Count; i ++)
            {
                _Source.Position = i;
                DataRow _CurRow = _Source.Row;
                HintService.HintInfo(string.Format("开始处理{0}:", _Table.GetRowTitle(_CurRow)));
                // For each row, Table_ID is converted to int and its TableDefine loaded. An
                // EntityDefine is built from that, then a fresh MDEntityClient loads it and opens.
                // The hints before and after bracket that work with the row's title.
                TableDefine _tabDef = TableDefine.GetByID(TConvert.ToInt(_CurRow["Table_ID"]), true);
                EntityDefine _entDef = EntityDefine.Build(_tabDef);
                MDEntityClient _entClient = new MDEntityClient();
                _entClient.LoadDefine(_entDef);
                _entClient.Open();
                HintService.HintInfo(string.Format("完成处理{0}:", _Table.GetRowTitle(_CurRow)));
            }
	        // The result is false on every run, including when Count is at or below Position and
	        // the loop body never executes.
	        return false;    
		}



		#endregion

		#region param7 的相关代码

		/// <summary>
		/// 参数 ParamClient(型号)7
		/// </summary>
		private object __DD213151(object sender, FunctionContext e)
		{
			// Returns whatever CommonBox.SelectID yields for mdTable keyed by Table_ID. That value
			// becomes the OrgTable_ID parameter.
			return CommonBox.SelectID("mdTable", null, "Table_ID");
		}

		#endregion

		#region open30 的相关代码

		/// <summary>
		/// 在打开表单前设置关系表的字段值13
		/// </summary>
		/// <param name="sender">事件的发送者</param>
		/// <param name="e">事件的参数，类型FormOpenPluginContext</param>
		/// <returns>打开状态：False-中止；True-继续</returns>
		private bool __DD303389(object sender,FormOpenPluginContext e)
		{
			#region 设置关系字段的值：前台和后台都需要执行
			{
				//三次打开的表单实例
				//		e.FirstForm		//第一次: 当前对象的表单
				//		e.SecondForm	//第二次：相关对象的表单
				//		e.ThirdForm		//第三次：关系操作的表单
				
				//设置关系字段的值
				// 定义新记录
				IBaseMDForm _sf_539_13 = e.SecondForm;
				// Unlike the other two seeding helpers, this one never sets
				// e.FunctionContext.IsDone.
				DataRow _dr_539_13 = _sf_539_13.Entity.MTable.NewRow(true);
				

			#region 设置关系行

			{
				// When the first form has no current record, the new row is still added but
				// without a Table_ID.
				RecEventContext _rec_540_13=e.FirstForm.Entity.MTable.CurrentRecord(false);
				if(_rec_540_13!=null)
				{
					// Table_ID is copied with AsInt, while the other helpers copy raw Value.
					_dr_539_13["Table_ID"] = ((BaseRecContext)_rec_540_13)["Table_ID"].AsInt;
				}
			}
			#endregion

			_dr_539_13.Table.Rows.Add(_dr_539_13);
			}
			#endregion

			return true;
		}
		#endregion

#endregion
	}
	#endregion

}
