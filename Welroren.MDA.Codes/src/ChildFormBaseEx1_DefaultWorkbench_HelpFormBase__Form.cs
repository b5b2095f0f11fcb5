/*
 * Socket classes that attach plugins to the form hosts ChildFormBaseEx1, DefaultWorkbench and
 * HelpFormBase, with factories whose Create builds a new form class instance on each call. In
 * OnLoadPlugins, each form class looks up an editor or bar item by name and skips it when the
 * lookup returns null. It then builds a plugin owned by that item, sets its options and handlers,
 * and adds it with PluginSocketReplaceCode.Replace. The __DD methods are those handlers: bool
 * enable checks and commands, and Where templates that write filter text into Response.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Data;
using Welroren.MDA.Utils;
using Welroren.MDA.Forms;
using Welroren.MDA.Base.Logging;
using Welroren.MDA.Report;

namespace Welroren.MDA.Codes
{
	/// <summary>
	/// 对象 ChildFormBase_Form 工厂
	/// </summary>
	public class F__51 : BaseSocketFactory
	{
        /// <summary>
        /// 实现基类的同名方法
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public override object Create(ISocketDefine host)
        {
            // Returns a new ChildFormBase__Form on every call; host is not used.
            ChildFormBase__Form result;
            result = new ChildFormBase__Form();
            return result;
        }
	}

    /// <summary>
    /// 表单类 CodeForm.ThisForm
    /// </summary>
    public class ChildFormBaseEx1__Form : PluginSocket_IBaseMDForm
    {
        /// <summary>
        /// 实现基类方法，获取该类对应的窗体名。
        /// </summary>
        public override string HostName
        {
            get
            {
                return @"ChildFormBaseEx1";
            }
        }

        /// <summary>
        /// 实现基类方法，加载该类窗体对应的部分。
        /// </summary>
        protected override void OnLoadPlugins(IBaseMDForm sender)
        {
            IEditWrapper thisPlugInHost = null;
            // A null result means the form has no QuickSearchBox editor, and no plugin is added.
            thisPlugInHost = sender.EditWrappers["QuickSearchBox", true];
            if (thisPlugInHost != null)
            {
                GridSeekHandler plugIn = new GridSeekHandler(thisPlugInHost);
                plugIn.Owner = thisPlugInHost;
                // These three settings differ from the HelpFormBase txtQryBox plugin, which sets
                // MergeWhere and CatchKey to true and UseFilter to NONE.
                plugIn.MergeWhere = false;
                plugIn.CatchKey = false;
                plugIn.UseFilter = BoolWithDefault.False;
                thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
            }
        }

    }

	/// <summary>
	/// 对象 ChildFormBaseEx1_Form 工厂
	/// </summary>
    public class F__313306 : BaseSocketFactory
    {
        /// <summary>
        /// 实现基类的同名方法
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public override object Create(ISocketDefine host)
        {
            ChildFormBaseEx1__Form result;
            // Returns a new ChildFormBaseEx1__Form on every call; host is not used.
            result = new ChildFormBaseEx1__Form();
            return result;
        }
    }
    /// <summary>
	/// 表单类 CodeForm.ThisForm
	/// </summary>
	public class DefaultWorkbench__Form : PluginSocket_IBaseMDForm
	{
		/// <summary>
		/// 实现基类方法，获取该类对应的窗体名。
		/// </summary>
        public override string HostName
		{
			get
			{
                return @"DefaultWorkbench";
			}
		}

		/// <summary>
		/// 实现基类方法，加载该类窗体对应的部分。
		/// </summary>
        protected override void OnLoadPlugins(IBaseMDForm sender)
		{
			IBarItem thisPlugInHost = null;
            // Each bar item below follows the same pattern. An item without an IsEnable expression
            // gets only a command.
            thisPlugInHost = sender.GetBarItem("Calculator", true);
			if (thisPlugInHost != null)
			{
				MenuBarPlugIn plugIn = new MenuBarPlugIn(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				
				// The command launches Calc.exe from the system directory and reports true.
				plugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(__DD214961, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("SystemSensory ", true);
			if (thisPlugInHost != null)
			{
				MenuBarPlugIn plugIn = new MenuBarPlugIn(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				// Both handlers only return true, so the item stays enabled and its command has no
				// effect.
				plugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(__DD215125, "");
				plugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(__DD215126, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("SystemParameter ", true);
			if (thisPlugInHost != null)
			{
				MenuBarPlugIn plugIn = new MenuBarPlugIn(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				plugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(__DD214962, "");
				// The command opens the mdOption.Setting form through FormService.
				plugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(__DD214963, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("OpenHelpDoc", true);
			if (thisPlugInHost != null)
			{
				MenuBarPlugIn plugIn = new MenuBarPlugIn(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				// The command opens Help.chm from the install folder.
				plugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(__DD293869, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("OpenHelpOnline", true);
			if (thisPlugInHost != null)
			{
				MenuBarPlugIn plugIn = new MenuBarPlugIn(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				// The command asks the shell to open the online help page.
				plugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(__DD1001417, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("AllMinimize", true);
			if (thisPlugInHost != null)
			{
				MenuBarPlugIn plugIn = new MenuBarPlugIn(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				// Always enabled; the command minimises every MDI child of the main form.
				plugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(__DD215046, "");
				
				plugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(__DD215047, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("AboutSystem", true);
			if (thisPlugInHost != null)
			{
				OpenFormForCommand plugIn = new OpenFormForCommand(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				plugIn.FormName = "mdApp_About";
				// Opened as a modal form; its Where handler writes nothing to Response.
				plugIn.OpenOptions = FormOpenerOption.ModalForm;
				plugIn.Where = new EventTemplate<IRecContext>(__DD2022774, "");
				thisPlugInHost.AddPlugin(2, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("ChildWindows", true);
			if (thisPlugInHost != null)
			{
				MenuBarPlugIn plugIn = new MenuBarPlugIn(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				// Both the enable check and the command use the function on the active form's
				// entity whose id is this bar item's Function_ID.
				plugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(__DD332453, "");
				
				plugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(__DD332455, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("MyAccountInformation", true);
			if (thisPlugInHost != null)
			{
				OpenFormForCommand plugIn = new OpenFormForCommand(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				plugIn.FormName = "mymda_User_Self";
				// Opened for update, with __DD1000746 writing a filter on the current user's id.
				plugIn.OpenOptions = FormOpenerOption.Update;
				plugIn.Where = new EventTemplate<IRecContext>(__DD1000746, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("TestLink", true);
			if (thisPlugInHost != null)
			{
				MenuBarPlugIn plugIn = new MenuBarPlugIn(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				plugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(__DD214997, "");
				// Always enabled; the command calls CheckConnect on the client environment.
				plugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(__DD214998, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
			thisPlugInHost = sender.GetBarItem("AppExit", true);
			if (thisPlugInHost != null)
			{
				MenuBarPlugIn plugIn = new MenuBarPlugIn(thisPlugInHost);
				plugIn.Owner = thisPlugInHost;
				plugIn.IsEnable = new EventExpr<bool, IBaseMDForm>(__DD214995, "");
				// Always enabled; the command closes the workbench form.
				plugIn.CommandExpr = new EventExpr<bool, IBaseMDForm>(__DD214996, "");
				thisPlugInHost.AddPlugin(1, plugIn, PluginSocketReplaceCode.Replace);
			}
		}



		bool __DD214961(object sender, IBaseMDForm e)
		{
					// A system directory of C:\Windows\System32 gives
					// C:\Windows\System32\Calc.exe.
					string fileName = Environment.SystemDirectory+@"\Calc.exe";
					System.Diagnostics.Process.Start(fileName);
					return true;

		}



		bool __DD215125(object sender, IBaseMDForm e)
		{
					return true;

		}



		bool __DD215126(object sender, IBaseMDForm e)
		{
					return true;

		}



		bool __DD214962(object sender, IBaseMDForm e)
		{
					return true;

		}



		bool __DD214963(object sender, IBaseMDForm e)
		{
					FormService.Show(FormDefine.GetByName("mdOption.Setting", true));
			return true;

		}



		bool __DD293869(object sender, IBaseMDForm e)
		{
					// An install folder of D:\App gives D:\App\help\Help.chm; the using block
					// disposes only the Process object, not the program it started.
					string helpFile = System.IO.Path.Combine("help", "Help.chm");
        			string helpPath = System.IO.Path.Combine(PathService.InstallPath, helpFile);
        			System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(helpPath);
        			using (System.Diagnostics.Process p = new System.Diagnostics.Process())
        			{
        				p.StartInfo = psi;
        				p.Start();
        			}
			return true;

		}



		bool __DD1001417(object sender, IBaseMDForm e)
		{
					System.Diagnostics.Process.Start("http://www.help-site.example/help/help.html");
			return true;

		}



		bool __DD215046(object sender, IBaseMDForm e)
		{
					return true;

		}



		bool __DD215047(object sender, IBaseMDForm e)
		{
					// 取得当前MDI的子窗体
    				System.Windows.Forms.Form[] childForms = WorkbenchService.MainForm.MdiChildren;  
    				// Only the main form's MDI children change state; the main window itself is
    				// left as it is.
    				for (int i = 0; i < childForms.Length; i++)
    				{
            				childForms[i].WindowState = System.Windows.Forms.FormWindowState.Minimized;
    				}  
			return true;

		}



		/// <summary>
		/// Empty Where template: nothing is written to Response for the About form.
		/// </summary>
		void __DD2022774(object sender, IRecContext e, System.IO.TextWriter Response)
		{
		}



		bool __DD332453(object sender, IBaseMDForm e)
		{
					// Only a sender that is an IBarItem is checked; any other sender, no active
					// form or a Function_ID of 0 leaves the item enabled.
					IBarItem barItem = (IBarItem)((sender is IBarItem) ? sender : null);
			if (barItem != null)
			{
				IBaseMDForm formItem = WorkbenchService.ActiveMDForm;
				if (formItem != null)
				{
					MDEntityClient entity = formItem.Entity;
					if (barItem.Define.Function_ID != 0)
					{
						// The function's Enabled flag becomes the bar item's state.
						MDFunctionClient f = entity.Funcs[barItem.Define.Function_ID, true];
						return f.Enabled;
					}
				}
			}
			return true;

		}



		bool __DD332455(object sender, IBaseMDForm e)
		{
					// Same lookup as __DD332453; without an IBarItem sender, an active form or a
					// nonzero Function_ID the click does nothing but return true.
					IBarItem barItem = (IBarItem)((sender is IBarItem) ? sender : null);
			if (barItem != null)
			{
				IBaseMDForm formItem = WorkbenchService.ActiveMDForm;
				if (formItem != null)
				{
					MDEntityClient entity = formItem.Entity;
					if (barItem.Define.Function_ID != 0)
					{
						MDFunctionClient f = entity.Funcs[barItem.Define.Function_ID, true];
						// Runs the matched function, passing the function itself as the argument.
						f.Execute(f);
					}
				}
			}
			return true;

		}



		void __DD1000746(object sender, IRecContext e, System.IO.TextWriter Response)
		{
					// UserID 7 gives the filter text "<User_ID> = 7", which limits mymda_User_Self
					// to the current user's record.
					Response.Write("<User_ID> = " + AppEnv.Current.UserID);

		}



		bool __DD214997(object sender, IBaseMDForm e)
		{
					return true;

		}



		bool __DD214998(object sender, IBaseMDForm e)
		{
					// Calls CheckConnect on the current client environment and then reports true.
					Forms.AppEnvClient.Current.CheckConnect();
			return true;

		}



		bool __DD214995(object sender, IBaseMDForm e)
		{
					return true;

		}



		bool __DD214996(object sender, IBaseMDForm e)
		{
					// Closes the workbench's own form, then reports true.
					WorkbenchService.Workbench.AsForm.Close();
			return true;

		}


	}

	/// <summary>
	/// 对象 DefaultWorkbench_Form 工厂
	/// </summary>
    public class F__82 : BaseSocketFactory
	{
        /// <summary>
        /// 实现基类的同名方法
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public override object Create(ISocketDefine host)
        {
            DefaultWorkbench__Form result;
            // Returns a new DefaultWorkbench__Form on every call; host is not used.
            result = new DefaultWorkbench__Form();
            return result;
        }
	}

	/// <summary>
	/// 对象 HelpFormBase_Form 工厂
	/// </summary>
	public class F__52 : BaseSocketFactory
	{
        /// <summary>
        /// 实现基类的同名方法
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public override object Create(ISocketDefine host)
        {
            HelpFormBase__Form result;
            // Returns a new HelpFormBase__Form on every call; host is not used.
            result = new HelpFormBase__Form();
            return result;
        }
	}
	/// <summary>
	/// 表单类 CodeForm.ThisForm
	/// </summary>
	public class HelpFormBase__Form : PluginSocket_IBaseMDForm
	{
		/// <summary>
		/// 实现基类方法，获取该类对应的窗体名。
		/// </summary>
        public override string HostName
		{
			get
			{
                return @"HelpFormBase";
			}
		}

		/// <summary>
		/// 实现基类方法，加载该类窗体对应的部分。
		/// </summary>
        protected override void OnLoadPlugins(IBaseMDForm sender)
		{
			IEditWrapper thisPlugInHost = null;
			// A null result means the form has no txtQryBox editor, and no plugin is added.
			thisPlugInHost = sender.EditWrappers["txtQryBox", true];
			if (thisPlugInHost != null)
			{
                GridSeekHandler plugIn = new GridSeekHandler(thisPlugInHost);
                plugIn.Owner = thisPlugInHost;
                plugIn.MergeWhere = true;
                plugIn.CatchKey = true;
                plugIn.UseFilter = BoolWithDefault.NONE;
                // Added with 100 as its first argument, where the other hosts in this file pass 1
                // or 2.
                thisPlugInHost.AddPlugin(100, plugIn, PluginSocketReplaceCode.Replace);
			}
		}

	}
}
