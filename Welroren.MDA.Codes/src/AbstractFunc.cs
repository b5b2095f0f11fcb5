/*
 * When a function client reaches this socket, a parameter collector built from that client is
 * attached to it as a plugin, and F__16 creates the socket.
 */
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
namespace Welroren.MDA.Codes
{
    #region MDFunctionClient Plugins   #FunClient_ 

    public class BaseAbstractFunc__MDFunctionClient : PluginSocket_MDFunctionClient
    {
        #region ISocket Members
        public override string HostName
        {
            get { return @"BaseAbstractFunc"; }
        }
        #endregion ISocket Members
        #region Plugins
        protected override void OnLoadPlugins(MDFunctionClient sender)
        {
            if (sender != null)
            {
                // 1. 拼参数
                Function_ParamsCollector paramter_ = Function_ParamsCollector.Build(sender);
                // Build may return null, and then nothing is added. Otherwise the collector is
                // owned by the client and its FieldNames are set to an empty array before it is
                // registered.
                if (paramter_ != null)
                {
                    paramter_.Owner = sender;
                    paramter_.FieldNames = new string[] { };
                    sender.AddPlugin(-99, paramter_, PluginSocketReplaceCode.Implement);
                }
            }
        }
        #endregion Plugins
    }

    public class F__16 : BaseSocketFactory
    {
        public override object Create(ISocketDefine host)
        {
            return new BaseAbstractFunc__MDFunctionClient();
        }
    }

    #endregion MDFunctionClient Plugins
}
