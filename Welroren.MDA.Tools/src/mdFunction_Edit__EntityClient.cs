/*
 * Gives the "CopyPlugins" function of the "mdFunction_Edit" entity two plugins. One is a parameter
 * plugin that fills ToOwner_ID by letting the user pick a function ID. The other is an executor
 * that reopens the master table filtered to that ID. The executor reads ToOwner_ID from the
 * function context, so it relies on the parameter plugin having supplied it. The function is
 * looked up separately for each plugin, and the two are registered with the numbers 2 and 21.
 */
namespace Welroren.MDA.Tools
{
    using System;
    using Welroren.MDA.Utils;
    using Welroren.MDA.Base;
    using Welroren.MDA.Forms;
    using Welroren.MDA.PlugIn;
    
    
    /// <summary>
    /// Plugin 插件设置插座
    /// </summary>
    public class mdFunction_Edit__EntityClient : PluginSocket_MDEntityClient
    {
        
        public override string HostName
        {
            get
            {
                return "mdFunction_Edit";
            }
        }
        
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            try{
                {
                    MDFunctionClient __rs_139411851 = null;
                    __rs_139411851 = sender.Funcs[ "CopyPlugins", true];
                    if( __rs_139411851 != null)
                    {
                        // The value for the ToOwner_ID parameter comes from __DD61185.
                        FuncParamClient __p_139411851 = new FuncParamClient( __rs_139411851);
                        __p_139411851.Owner = __rs_139411851;
                        __p_139411851.Options = (FuncExecutorOption)(8);
                        __p_139411851.ParamName = @"ToOwner_ID";
                        __p_139411851.ParamValue = new EventExpr<Object, FunctionContext>( 
                                new ExprEvent<Object, FunctionContext>(
                                    __DD61185
                                 ), "")
                         as IExpr<Object, FunctionContext>;
                        __rs_139411851.AddPlugin(2, __p_139411851, (PluginSocketReplaceCode)(1));
                    }
                }
                {
                    MDFunctionClient __rs_89190303 = null;
                    __rs_89190303 = sender.Funcs[ "CopyPlugins", true];
                    if( __rs_89190303 != null)
                    {
                        FuncClientExecutor __p_89190303 = new FuncClientExecutor( __rs_89190303);
                        __p_89190303.Owner = __rs_89190303;
                        // This EventExpr is built with "ToOwner_ID" as its second argument, where
                        // every other handler in these sockets passes an empty string.
                        __p_89190303.RunExpr = new EventExpr<Boolean, FunctionContext>( 
                                new ExprEvent<Boolean, FunctionContext>(
                                    __DD61190
                                 ), "ToOwner_ID")
                         as IExpr<Boolean, FunctionContext>;
                        __p_89190303.Options = (FuncExecutorOption)(32);
                        __rs_89190303.AddPlugin(21, __p_89190303, (PluginSocketReplaceCode)(1));
                    }
                }
            }
            finally{
                
            }
        }
        
        /// <summary>
        /// Opens a selection box on "mdFunc_Main" with an empty where-info and returns the chosen
        /// Function_ID. A result of 0 means nothing was chosen and becomes null; picking function
        /// 42 returns the boxed 42.
        /// </summary>
        private Object __DD61185(Object sender, FunctionContext e)
        {
            TWhereInfo __lv_qryInfo_139411851 = new TWhereInfo();
            Int32 __lv_functionID_139411851 = CommonBox.SelectID(@"mdFunc_Main", __lv_qryInfo_139411851, "Function_ID");
            if (__lv_functionID_139411851 == 0) {
                return null;
            }
            else {
                return __lv_functionID_139411851;
            }
        }
        
        /// <summary>
        /// Builds an equality filter Function_ID = ToOwner_ID (read as an int from the context),
        /// assigns it as the master table's QryInfo, and only then calls Open so the table is
        /// opened with that filter.
        /// </summary>
        private Boolean __DD61190(Object sender, FunctionContext e)
        {
            TWhereInfo __lv_where_89190303 = new TWhereInfo();
            __lv_where_89190303.AddField( "Function_ID", TWhereOperator.woEqual, @e["ToOwner_ID"].AsInt);
            base.Owner.MTable.QryInfo = __lv_where_89190303;
            base.Owner.MTable.Open();
            return false;
        }
    }
    
    /// <summary>
    /// Extension 类厂
    /// </summary>
    public class F__16295 : BaseSocketFactory
    {
        
        /// <summary>
        /// Returns a new mdFunction_Edit__EntityClient on each call, ignoring the host.
        /// </summary>
        public override Object Create(ISocketDefine host)
        {
            return (Object) new mdFunction_Edit__EntityClient();
        }
    }
}
