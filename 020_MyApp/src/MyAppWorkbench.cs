using Welroren.MDA.PlugIn;
using Welroren.MDA.Base;

namespace MyApp
{
    /// <summary>
    /// 插座类 of MyApp's workbench (10900381, over the default workbench): its main-menu entries open MyApp's forms.
    /// </summary>
    public class MyAppWorkbench__Form : PluginSocket_IBaseMDForm
    {
        public override string HostName
        {
            get
            {
                return "MyAppWorkbench";
            }
        }

        /// <summary>
        /// 载入插座具体每个插头插件: the main menu's entries of MyApp and the forms they open
        /// </summary>
        protected override void OnLoadPlugins(IBaseMDForm sender)
        {
            string[,] entries = { { "Sample1", "Sample1" }, { "OrderBills", "OrderBills_Edit" }, { "Products", "Products_Edit" } };
            for (int i = 0; i < entries.GetLength(0); i++)
            {
                IBarItem command = sender.GetBarItem(entries[i, 0], true);
                if (command != null)
                {
                    OpenFormForCommand opener = new OpenFormForCommand(command);
                    opener.Owner = command;
                    opener.FormName = entries[i, 1];
                    command.AddPlugin(1, opener, PluginSocketReplaceCode.Replace);
                }
            }
        }
    }

    /// <summary>
    /// 插座工厂 of MyApp's workbench
    /// </summary>
    public class F__10900381 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new MyAppWorkbench__Form();
        }
    }
}
