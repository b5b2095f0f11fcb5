/*
 * Attaches two plugins to the Confirm function of the entity-add client. One refreshes cached
 * copies of the mdEntity, mdETable and mdFunction tables at priority 22 with the WhenDone option.
 * The other, at priority 30 with WhenRun, opens the mdEntity.Edit form in edit-modal mode,
 * filtered by Entity_ID, instead of a new form.
 */
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;

namespace Welroren.MDA.Tools
{
    public class mdEntity_Add__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
    {
        public override string HostName
        {
            get { return "mdEntity_Add"; }
        }

        protected override void OnLoadPlugins(Welroren.MDA.Base.MDEntityClient sender)
        {
            #region 名称： Confirm， 位置： Confirm
            MDFunctionClient fc = null;
            //插件定位
            fc = sender.Funcs["Confirm", true];
            if (fc != null)
            {
                var plugin = new TableCacheRefresh_Func(fc);

                plugin.Owner = fc;

                // These three tables are the ones whose cache is refreshed once Confirm is done.
                plugin.TableNames = new string[] {
				"mdEntity",
				"mdETable",
				"mdFunction"
			}

;

                plugin.Options = (FuncExecutorOption)FuncExecutorOption.WhenDone;

                fc.AddPlugin(22, plugin);
            }
            #endregion

            #region 名称： Confirm， 位置： Confirm
            fc = null;
            //插件定位
            fc = sender.Funcs["Confirm", true];
            if (fc != null)
            {
                var plugin = new OpenFormForFunc1(fc);

                plugin.Owner = fc;

                plugin.FormName = "mdEntity.Edit";

                // The where template compares the <Entity_ID> placeholder with the @Entity_ID
                // parameter, so the form shows only the entity just confirmed.
                plugin.Where = new ConstExpr<string, IRecContext>("<Entity_ID> = @Entity_ID");

                plugin.OpenOptions = (FormOpenerOption)FormOpenerOption.WithEditModal;

                plugin.Options = (FuncExecutorOption)FuncExecutorOption.WhenRun;

                // NewForm is set to false, unlike the duplicate client, which leaves it unset.
                plugin.NewForm = false;

                fc.AddPlugin(30, plugin);
            }
            #endregion

        }
    }

    /// <summary>
    /// Factory that returns a fresh client per call regardless of host.
    /// </summary>
    public class F__160834 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new mdEntity_Add__EntityClient();
        }
    }
}
