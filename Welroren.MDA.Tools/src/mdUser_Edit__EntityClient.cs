/*
 * Attaches two plugins to the mdUser_Edit entity's "InjectUser" function when the entity loads its
 * plugins. The first asks the user to confirm that developers should be added as users, and shows
 * a message afterwards. It works on the rows selected in the grid. The second opens the
 * mymda_User_Edit form located on the matching user number. Each block looks the function up again
 * and attaches nothing when the lookup returns null.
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
	public class mdUser_Edit__EntityClient : PluginSocket_MDEntityClient
	{
		public override string HostName
		{ 
			get
			{
				return "mdUser_Edit"; 
			}
		}

		protected override void OnLoadPlugins(MDEntityClient sender) 
		{
			{
			MDFunctionClient aFunc = null;  
			// The blocks are independent, so a missing InjectUser function simply skips both of
			// them.
			aFunc = sender.Funcs["InjectUser", true];
			if(aFunc != null) {
			FuncClient __93765298 = new FuncClient(aFunc); //注入人员
			__93765298.Owner = aFunc;
			__93765298.CheckExpr = new ConstExpr<bool, IRecContext>(false);
			__93765298.MsgExpr = new ConstExpr<string, FunctionContext>(@"请确认是否将开发人加入到用户中？ 如果有相同的人员编号将直接使用这个人员，密码将改为开发人员的密码");
			__93765298.Options = FuncArgsHandleOption.AskBefore | FuncArgsHandleOption.MessageAfter | FuncArgsHandleOption.GridSelectedRows;
			aFunc.AddPlugin(1, __93765298, PluginSocketReplaceCode.Insert);}
			}
			{
			MDFunctionClient aFunc = null;  
			aFunc = sender.Funcs["InjectUser", true];
			if(aFunc != null) {
			OpenFormForFunc1 __26803651 = new OpenFormForFunc1(aFunc); //openForFunc
			__26803651.Owner = aFunc;
			__26803651.FormName = "mymda_User_Edit";
			// The filter compares the User_No field with the @User_NO parameter, and the locate
			// option with NewForm false reuses an open form.
			__26803651.Where = new ConstExpr<string, IRecContext>(@"<User_No> = @User_NO");
			__26803651.OpenOptions = FormOpenerOption.locate;
			__26803651.Options = FuncExecutorOption.MDForm;
			__26803651.NewForm = false;
			aFunc.AddPlugin(30, __26803651, PluginSocketReplaceCode.Insert);}
			}
		}
	}
}
