/*
 * Attaches confirmation prompts to the Deploy and Download functions and fills the mdDeploy table
 * with deployment status. Each function gets a FuncClient whose check is always false, whose
 * message is a fixed text, and whose option is WithConfirmMsg. The table gets a getter triggered
 * at TableNew that adds one row holding the design-mode flag and the database version from the
 * system options.
 */
using System.Data;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools
{
    public class mdDeploy__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    {
        public override string HostName
        {
            get { return "mdDeploy"; }
        }

        /// <summary>
        /// Each function or table is looked up by name, and a missing one is skipped without error.
        /// </summary>
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
        {
            #region Deploy
            MDFunctionClient fc = null;
            //插件定位
            fc = sender.Funcs["Deploy", true];
            if (fc != null)
            {
                var plugin = new FuncClient(fc);

                plugin.Owner = fc;

                // The check expression is the constant false for any record context.
                plugin.CheckExpr = new ConstExpr<bool, IRecContext>(false);

                // The fixed prompt warns that publishing affects other users and asks for
                // confirmation.
                plugin.MsgExpr = new ConstExpr<string, FunctionContext>("发布模型，将影响正在其他用户的使用。\r\n1）所有模型已经全部修改\r\n2）所有插件应经测设过\r\n3）已经设计状态已经测试通过\r\n请确认是否继续");

                plugin.Options = (FuncArgsHandleOption)FuncArgsHandleOption.WithConfirmMsg;

                fc.AddPlugin(1, plugin);
            }
            #endregion

            #region Download
            fc = null;
            //插件定位
            fc = sender.Funcs["Download", true];
            if (fc != null)
            {
                var plugin = new FuncClient(fc);

                plugin.Owner = fc;

                plugin.CheckExpr = new ConstExpr<bool, IRecContext>(false);

                plugin.MsgExpr = new ConstExpr<string, FunctionContext>("请确认是否下载发行程序到本地");

                plugin.Options = (FuncArgsHandleOption)FuncArgsHandleOption.WithConfirmMsg;

                fc.AddPlugin(1, plugin);
            }
            #endregion

            #region Data_Get
            MDTable tb = null;
            //插件定位
            tb = sender.GetTable("mdDeploy", true);
            if (tb != null)
            {
                var plugin = new TableClientDataGetter(tb);

                plugin.Owner = tb;

                // The getter is fired at the TableNew hook point.
                plugin.TrigPoint = TableClientDataGetterHookerPoint.TableNew;

                plugin.Getter = new EventExpr<bool, MDTable>(__DD70066);

                tb.AddPlugin(1, plugin);
            }
            #endregion

        }

        /// <summary>
        /// Always returns true. It does not clear the table first, so each call appends one more
        /// status row.
        /// </summary>
        private bool __DD70066(object sender, MDTable e)
        {

            DataRow row = e.NewRow(true);
            IRecContext ctx = new RecEventContext(row);
            // Takes the current design-mode flag from AppEnv.
            ctx["IsDesigning"].AsBool = AppEnv.IsDesigning;
            // Reads DBVersion from the mdSys section of the current options.
            ctx["DBVersion"].AsString = TOption.Current[SectionCode.mdSys, "DBVersion"].AsString;
            e.Rows.Add(row);

            e.AcceptChanges();
            return true;
        }
    }

    /// <summary>
    /// Factory that creates a new client on each call and ignores the host argument.
    /// </summary>
    public class F__16266 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new mdDeploy__EntityClient();
        }
    }
}
