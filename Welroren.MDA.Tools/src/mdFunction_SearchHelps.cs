/*
 * Links the "mdFunction_SearchEntity" table to the "FunctionSearch" function of the entity hosted
 * as "mdFunction_SearchHelps". A field-change trigger on that table calls FunctionSearch when
 * Entity_ID changes. The function's executor then requeries the master table by the detail table's
 * current Entity_ID. Both plugins are registered independently, and either is skipped if its
 * lookup returns null. F__326227 creates the socket.
 */
namespace Welroren.MDA.Tools
{
    using System;
    using Welroren.MDA.Utils;
    using Welroren.MDA.Base;
    using Welroren.MDA.PlugIn;
    
    
    /// <summary>
    /// Plugin 插件设置插座
    /// </summary>
    public class mdFunction_SearchHelps__EntityClient : PluginSocket_MDEntityClient
    {
        
        public override string HostName
        {
            get
            {
                return "mdFunction_SearchHelps";
            }
        }
        
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            try{
                {
                    MDFunctionClient __rs_139411829 = null;
                    __rs_139411829 = sender.Funcs[ "FunctionSearch", true];
                    if( __rs_139411829 != null)
                    {
                        FuncClientExecutor __p_139411829 = new FuncClientExecutor( __rs_139411829);
                        __p_139411829.Owner = __rs_139411829;
                        __p_139411829.RunExpr = new EventExpr<Boolean, FunctionContext>( 
                                new ExprEvent<Boolean, FunctionContext>(
                                    __DD327924
                                 ), "")
                         as IExpr<Boolean, FunctionContext>;
                        __p_139411829.Options = (FuncExecutorOption)(32);
                        __rs_139411829.AddPlugin(1, __p_139411829, (PluginSocketReplaceCode)(1));
                    }
                }
                {
                    MDTable __rs_139411830 = null;
                    __rs_139411830 = sender.GetTable( @"mdFunction_SearchEntity", true);
                    if( __rs_139411830 != null)
                    {
                        // FuncName must match the function name registered in the block above,
                        // "FunctionSearch", for the trigger to reach that executor. Only the
                        // Entity_ID field is listed as a trigger.
                        FieldChangeTrigFunction __p_139411830 = new FieldChangeTrigFunction( __rs_139411830);
                        __p_139411830.Owner = __rs_139411830;
                        __p_139411830.FuncName = "FunctionSearch";
                        __p_139411830.TrigPoint = (ClientTableHookerPoint)(8);
                        __p_139411830.TriggerFields = new System.String[]{
                                "Entity_ID"};
                        __rs_139411830.AddPlugin(1, __p_139411830, (PluginSocketReplaceCode)(1));
                    }
                }
            }
            finally{
                
            }
        }
        
        /// <summary>
        /// Takes Entity_ID from the detail table's current record and builds a one-field equality
        /// filter on it. It sets that filter as the master table's QryInfo before calling ReQuery,
        /// so the requery runs with the new filter.
        /// </summary>
        private Boolean __DD327924(Object sender, FunctionContext e)
        {
            Int32 __lv_entityid_139411829 = base.Owner.DTable.CurrentRecord(true)["Entity_ID"].AsInt;
            TWhereInfo __lv_qryInfo_139411829 = new TWhereInfo();
            __lv_qryInfo_139411829.AddField( "Entity_id", TWhereOperator.woEqual, @__lv_entityid_139411829);
            base.Owner.MTable.QryInfo = __lv_qryInfo_139411829;
            base.Owner.MTable.ReQuery();
            return false;
        }
    }
    
    /// <summary>
    /// Extension 类厂
    /// </summary>
    public class F__326227 : BaseSocketFactory
    {
        
        /// <summary>
        /// Returns a new mdFunction_SearchHelps__EntityClient on each call; the host definition is
        /// not read.
        /// </summary>
        public override Object Create(ISocketDefine host)
        {
            return (Object) new mdFunction_SearchHelps__EntityClient();
        }
    }
}
