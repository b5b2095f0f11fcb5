/*
 * Attaches plugins to the entity client whose host name is mdProvider, and a factory creates that
 * client. OnLoadPlugins configures the Test1 and Test functions and the mdProvider table by name,
 * adding a plugin only where the lookup returns non-null.
 */
using DevExpress.XtraTreeList;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Forms;

namespace Welroren.MDA.Tools
{
    public class mdProvider__EntityClient : PluginSocket_MDEntityClient
    {
        #region Base framework

        public override string HostName
        {
            get { return "mdProvider"; }
        }
        /// <summary>
        /// Each of the three lookups is null-checked, so a missing function or table only leaves
        /// that plugin off.
        /// </summary>
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient func = null;
            func = sender.Funcs["Test1"];
            if (func != null)
            {
                    FuncClient functionClient = new FuncClient(func);
                    functionClient.Owner = func;
                    functionClient.CheckExpr = new ConstExpr<bool, IRecContext>(false);
                    // The message is the constant "continue", which is never empty, and the
                    // options include RaiseExceptionIfMsgIsNotEmpty, but SkipDataContext is not
                    // set here.
                    functionClient.MsgExpr = new ConstExpr<string, FunctionContext>("continue");
                    functionClient.Options = FuncArgsHandleOption.SkipParamHandle | FuncArgsHandleOption.RaiseException | FuncArgsHandleOption.ReturnValueParamAssign | FuncArgsHandleOption.RaiseExceptionIfMsgIsNotEmpty;
                    func.AddPlugin(1, functionClient, PluginSocketReplaceCode.Append);
            }

            
            func = sender.Funcs["Test"];
            if (func != null)
            {
                //*FuncParamCollector_Test_ModelName
                FuncParamCollector paramCollector = new FuncParamCollector(func);
                paramCollector.Owner = func;
                // The parameter collects field values from fields that are not primary keys, with
                // an in-and-out direction for source input.
                paramCollector.ParamType = FunctionParamType.FieldValue;
                paramCollector.FieldSelector = FieldSelectType.NotPK;
                paramCollector.FieldNames = new string[] { "" };
                paramCollector.ParamDirection = ParamDirection.InAndOutForSourceInput;
                paramCollector.Options = FuncExecutorOption.NotVirtualCall;
                func.AddPlugin(2, paramCollector, PluginSocketReplaceCode.Append);
            }

            
            MDTable tb = null;
            //*ModelUpdator_Provider
            tb = sender.GetTable("mdProvider");
            if (tb != null)
            {
                ModelUpdatorClient client = new ModelUpdatorClient(tb);
                client.Owner = tb;
                tb.AddPlugin(1, client, PluginSocketReplaceCode.Append);
            }
        }

        #endregion// Base frameword

        #region Plugin_Declaration

        #endregion//Plugin_Declaration
    }

    public class F__91059 : BaseSocketFactory
    {
        /// <summary>
        /// Returns a new mdProvider__EntityClient on every call and does not use host.
        /// </summary>
        public override object Create(ISocketDefine host)
        {
            return new mdProvider__EntityClient();
        }
    }
}
