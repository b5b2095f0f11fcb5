/*
 * Attaches a ClientTreePlugin to the "Path" table of the entity client hosted as "mdForm_List".
 * The plugin shows Path_Title as node names, with "Form" as the detail table and IsCreateTreeNo
 * switched on. If GetTable returns null, nothing is registered. F__167282 creates this socket on
 * demand.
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
    public class mdForm_List__EntityClient : PluginSocket_MDEntityClient
    {
        
        public override string HostName
        {
            get
            {
                return "mdForm_List";
            }
        }
        
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            {
                MDTable __rs_194762656 = null;
                // Unlike the other sockets here, this one attaches to a table rather than to a
                // named function.
                __rs_194762656 = sender.GetTable( @"Path", true);
                if( __rs_194762656 != null)
                {
                    ClientTreePlugin __p_194762656 = new ClientTreePlugin( __rs_194762656);
                    __p_194762656.Owner = __rs_194762656;
                    __p_194762656.DetailTable = "Form";
                    __p_194762656.IsCreateTreeNo = true;
                    __p_194762656.NameField = "Path_Title";
                    __rs_194762656.AddPlugin(1, __p_194762656, (PluginSocketReplaceCode)(1));
                }
            }
        }
    }
    
    /// <summary>
    /// Extension 类厂
    /// </summary>
    public class F__167282 : BaseSocketFactory
    {
        
        public override Object Create(ISocketDefine host)
        {
            return (Object) new mdForm_List__EntityClient();
        }
    }
}
