/*
 * Builds WCF client proxies for the contract TChannel through an inner ChannelFactory kept in
 * Channel. One constructor takes the binding and endpoint from the registered WCFServicesEnv
 * settings. The other takes an explicit base URL and a protocol type. GetProxyService reopens that
 * factory if it is Closed, then creates a channel from it.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Welroren.MDA.Utils
{
    public class ProxyBuild<TChannel> : ChannelFactory<TChannel>
    {
        /// <summary>
        /// 真正的WCF服务工厂
        /// </summary>
        ChannelFactory<TChannel> _Channel = null;
        public ChannelFactory<TChannel> Channel { get { return _Channel; } private set { _Channel = value; } }
        string _ClassName;
        public string ClassName { get { return _ClassName; } private set { _ClassName = value; } }
        /// <summary>
        /// 构造服务出来进行调用 ChannelFactory<TChannel> Channel
        /// </summary>
        /// <param name="serviceName"></param>
         public ProxyBuild(string serviceName)
        {
            // Construction fails at once when no service URL has been registered.
            if (WCFServicesEnv.ServiceURL == null)
                throw new Exception("Service throws to lose, please re- register!");
            Channel = new ChannelFactory<TChannel>(WCFServicesEnv.SBinding, WCFServicesEnv.GetServiceURI(serviceName));
        }
        public ProxyBuild(string ServiceURL, MDProtocolType type, string serviceName)
        {
            try
            {
                // The endpoint address is the base URL and the service name joined by a single
                // slash.
                Channel = new ChannelFactory<TChannel>(WCFServicesEnv.GetChannelBinding(type), ServiceURL + "/" + serviceName);
            }
            catch (Exception emsg)
            {
                throw emsg;
            }  
        }
        public TChannel GetProxyService()
        {
            if (Channel != null)
                if (Channel.State == CommunicationState.Closed)
                    Channel.Open();
            return Channel.CreateChannel();
        }
        public static TChannel GetProxyService(string AssemblyName,string className)
        {
            // Each call builds a new factory from the registered environment, with className as
            // the service name.
            return new ProxyBuild<TChannel>(className).GetProxyService();
        }
    }
}
