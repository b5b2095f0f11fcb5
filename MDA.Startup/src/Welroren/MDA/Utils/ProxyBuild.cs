/*
 * Builds WCF client proxies for named services. WCFServicesEnv holds one process-wide server
 * address, protocol and binding, all set by InitConnection. ProxyBuild's one-argument constructor
 * joins that address with a service name, so InitConnection must have run first or it throws. The
 * three-argument constructor builds its own binding from the given protocol and does not touch
 * that shared state. GetProxyService then creates a channel from the inner factory.
 */
using System;
using System.ServiceModel;
using Welroren.MDA.Base;

namespace Welroren.MDA.Utils
{
    public class ProxyBuild<TChannel> : ChannelFactory<TChannel>
    {
        /// <summary>
        /// Set by either constructor; every proxy is created from this factory.
        /// </summary>
        private ChannelFactory<TChannel>  channel;
        private string className;


        public ChannelFactory<TChannel> Channel
        {
            get { return channel; }
            private set { channel = value; }
        }

        

        public string ClassName
        {
            get { return className; }
            private set { className = value; }
        }
        /// <summary>
        /// Uses the shared binding, including the 30-minute timeouts that InitConnection put on it.
        /// Before any InitConnection it throws without building anything.
        /// </summary>
        public ProxyBuild(string serviceName)
        {
            if (WCFServicesEnv.ServiceURL == null)
                throw new Exception("Service throws to lose, please re- register!");
            Channel = new ChannelFactory<TChannel>(WCFServicesEnv.SBinding,WCFServicesEnv.GetServiceURI( serviceName ));
        }

        public ProxyBuild(string ServiceURL, MDProtocolType type,string serviceName)
        {
            try
            {
                // The address is ServiceURL, a slash and the service name. The binding is a fresh
                // one from GetChannelBinding, so it keeps that binding's default timeouts rather
                // than the 30-minute ones.
                Channel = new ChannelFactory<TChannel>(WCFServicesEnv.GetChannelBinding(type),ServiceURL+"/"+serviceName);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        
        public TChannel GetProxyService()
        {
            if (Channel != null)
            {
                if (Channel.State == CommunicationState.Closed)
                    Channel.Open();
            }
            // Each call makes a new channel from the same factory; callers dispose it, as LoginFrm
            // does with using.
            return Channel.CreateChannel();
        }

        public static TChannel GetProxyService(string AssemblyName, string className )
        {
            // className is used as the service name under the shared address.
            ProxyBuild<TChannel> proxy = new ProxyBuild<TChannel>(className);
            return proxy.GetProxyService();
        }
    }

    public static class WCFServicesEnv
    {
        public static MDProtocolType CurrentProtocolType { get; private set; }
       
        /// <summary>
        /// The address, protocol and binding are replaced together, so every later
        /// ProxyBuild(serviceName) goes to this server.
        /// </summary>
        public static void InitConnection(string serviceURL, MDProtocolType ptype)
        {
            WCFServicesEnv.ServiceURL = serviceURL;
            WCFServicesEnv.CurrentProtocolType = ptype;
            SBinding= GetChannelBinding( CurrentProtocolType);
            // Send, open and receive each allow up to 30 minutes.
            SBinding.SendTimeout=new TimeSpan(0,30,0);
            SBinding.OpenTimeout=new TimeSpan(0,30,0);
            SBinding.ReceiveTimeout=new TimeSpan(0,30,0);
        }

        
        public static System.ServiceModel.Channels.Binding SBinding { get; private set; }
        public static string ServiceURL { get; private set; }

        public static string GetServiceURI(string ServiceName)
        {
            if (ServiceURL == null) 
                throw new Exception("Service throws to lose, please re- register!");
	        // For a ServiceURL of base and the name LoginServer, this gives base/LoginServer.
	        string strServiceURI = ServiceURL+ "/" + ServiceName;
            return strServiceURI;
        }
        
        public static System.ServiceModel.Channels.Binding GetChannelBinding(MDProtocolType types)
        {
            System.ServiceModel.Channels.Binding binding = null;
            switch (types)
            {
                case MDProtocolType.WSHttpBinding:
                    binding = new WSHttpBinding();
                    // The HTTP bindings raise message size, buffer pool and reader quotas to
                    // Int32.MaxValue, so replies larger than the default limits are accepted.
                    binding = new WSHttpBinding()
                    {
                        MaxBufferPoolSize = 2147483647,
                        MaxReceivedMessageSize = 2147483647,
                        ReaderQuotas =
                        {
                            MaxArrayLength = Int32.MaxValue,
                            MaxBytesPerRead = Int32.MaxValue,
                            MaxDepth = Int32.MaxValue, 
                            MaxStringContentLength = Int32.MaxValue
                        }
                    };
                    break;
                case MDProtocolType.NetNamedPipeBinding:
                    // Named pipe and TCP are built with security off and keep their default size
                    // limits.
                    binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None) { };
                    break;
                case MDProtocolType.NetTcpBinding:
                    binding = new NetTcpBinding(SecurityMode.None) { };
                    break;
                case MDProtocolType.BasicHttpBinding:
                    binding = new BasicHttpBinding();
                    binding = new BasicHttpBinding()
                    {
                        MaxBufferPoolSize = 2147483647,
                        MaxReceivedMessageSize = 2147483647,
                        ReaderQuotas =
                        {
                            MaxArrayLength = Int32.MaxValue,
                            MaxBytesPerRead = Int32.MaxValue,
                            MaxDepth = Int32.MaxValue,
                            MaxStringContentLength = Int32.MaxValue
                        }
                    };
                    break;
                default:
                    // Any other protocol value throws.
                    throw new Exception("Error bound Services Agreement");
            }
            return binding;
        }
    }
}
