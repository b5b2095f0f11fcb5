/*
 * Holds the process-wide WCF client settings. InitConnection must run first: it stores the base
 * URL and protocol, and builds the shared binding through GetChannelBinding with thirty-minute
 * timeouts. GetServiceURI then joins that base URL with a service name, and throws if no URL has
 * been stored yet. SBinding stays null until InitConnection has run.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Welroren.MDA.Utils
{
    public static class WCFServicesEnv
    {
        public static MDProtocolType CurrentProtocolType { get; private set; }
        public static void InitConnection(string serviceURL, MDProtocolType ptype)
        {
            // Each call overwrites the previous URL, protocol and binding for every later caller.
            ServiceURL = serviceURL;
            CurrentProtocolType = ptype;
            SBinding = GetChannelBinding(CurrentProtocolType);
            //以下对Binding连接超时的属性进行重置
            SBinding.SendTimeout = new TimeSpan(0, 30, 0);
            SBinding.OpenTimeout = new TimeSpan(0, 30, 0);
            SBinding.ReceiveTimeout = new TimeSpan(0, 30, 0);
            //the server (Mono's HttpListener) closes a connection idle for 15 s, losing a call sent on it as it closes: the client closes its idle connections first
            ServicePointManager.MaxServicePointIdleTime = 10000;
        }
        public static System.ServiceModel.Channels.Binding SBinding { get; private set; }
        public static string ServiceURL { get; private set; }
        public static string GetServiceURI(string ServiceName)
        {
            if (ServiceURL == null)
                throw new Exception("Service throws to lose, please re- register!");
            // For example, base "svc" and name "Orders" give "svc/Orders"; a trailing slash on the
            // base is kept, which doubles the separator.
            var uri = ServiceURL + "/" + ServiceName;
            return uri;
        }
        public static Binding GetChannelBinding(MDProtocolType types)
        {
            Binding binding = null;
            switch (types)
            {
                case MDProtocolType.WSHttpBinding:
                    binding = new WSHttpBinding();
                    WSHttpBinding wbind = new System.ServiceModel.WSHttpBinding();
                    // 0x7fffffff is Int32.MaxValue, so buffer, message size and reader quotas are
                    // raised to their limits and large payloads are not rejected.
                    wbind.MaxBufferPoolSize = 0x7fffffff;
                    wbind.MaxReceivedMessageSize = 0x7fffffff;
                    wbind.ReaderQuotas.MaxArrayLength = 0x7fffffff;
                    wbind.ReaderQuotas.MaxBytesPerRead = 0x7fffffff;
                    wbind.ReaderQuotas.MaxDepth = 0x7fffffff;
                    wbind.ReaderQuotas.MaxStringContentLength = 0x7fffffff;
                    binding = wbind;
                    break;
                case MDProtocolType.NetNamedPipeBinding:
                    // The named-pipe and TCP bindings keep their default size quotas and run with
                    // security switched off.
                    binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                    break;
                case MDProtocolType.NetTcpBinding:
                    binding = new NetTcpBinding(SecurityMode.None);
                    break;
                case MDProtocolType.BasicHttpBinding:
                    binding = new BasicHttpBinding();
                    BasicHttpBinding pbind = new BasicHttpBinding();
                    // This sets the same Int32.MaxValue limits as the WSHttpBinding case.
                    pbind.MaxBufferPoolSize = 0x7fffffff;
                    pbind.MaxReceivedMessageSize = 0x7fffffff;
                    pbind.ReaderQuotas.MaxArrayLength = 0x7fffffff;
                    pbind.ReaderQuotas.MaxBytesPerRead = 0x7fffffff;
                    pbind.ReaderQuotas.MaxDepth = 0x7fffffff;
                    pbind.ReaderQuotas.MaxStringContentLength = 0x7fffffff;
                    binding = pbind;
                    break;
                default:
                    // Any protocol value without a case above throws here, so InitConnection fails
                    // before it stores a binding.
                    throw new Exception("Error bound Services Agreement");
            }
            return binding;
        }
    }
}
