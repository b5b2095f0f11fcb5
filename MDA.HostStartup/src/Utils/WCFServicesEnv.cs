/*
 * Holds the process-wide service address, protocol and binding in static properties.
 * InitConnection must run before GetServiceURI, which throws while the address is unset, and
 * before SBinding is read. It picks a binding through GetChannelBinding and raises that binding's
 * send, open and receive timeouts to 30 minutes. Service addresses are formed as the base address,
 * a slash, and the service name.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 客户端与服务通信类型
    /// </summary>
    public static class WCFServicesEnv
    {
        /// <summary>
        /// 支持BasicHttpBinding、NetNamedPipeBinding、WSHttpBinding、NetTcpBinding
        /// </summary>
        public static void InitConnection(string serviceURL,MDProtocolType ptype)
        {
            // Calling again replaces all three values and builds a fresh binding.
            ServiceURL = serviceURL;
            CurrentProtocolType = ptype;
            SBinding=GetChannelBinding(CurrentProtocolType);
            // The 30-minute timeouts are set only on the stored binding; bindings obtained by
            // calling GetChannelBinding directly keep their defaults.
            SBinding.SendTimeout = new TimeSpan(0, 30, 0);
            SBinding.OpenTimeout = new TimeSpan(0, 30, 0);
            SBinding.ReceiveTimeout = new TimeSpan(0, 30, 0);
        }
        static MDProtocolType _CurrentProtocolType;
        public static MDProtocolType CurrentProtocolType { get { return _CurrentProtocolType; } private set { _CurrentProtocolType = value; } }
        /// <summary>
        /// 当前使用的连接类型
        /// </summary>
        static Binding _SBinding;
        public static Binding SBinding { get { return _SBinding; } private set { _SBinding = value; } }
        /// <summary>
        /// 当前使用Services所在机器的IP地址。
        /// </summary>
        static string _ServiceURL;
        public static string ServiceURL { get { return _ServiceURL; } private set { _ServiceURL = value; } }

        /// <summary>
        /// 获取服务路径
        /// </summary>
        /// <param name="ServiceName"></param>
        /// <returns></returns>
            public static string GetServiceURI(string ServiceName)
        {
            if (ServiceURL == null)
                throw new Exception("Service throws to lose, please re- register!");
            // The service name is appended after a single slash, with no encoding or trimming of
            // either part.
            string uri= ServiceURL + "/"+ServiceName;
            return uri;
        }
        /// <summary>
        /// 获取连接机制实例
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        public static Binding GetChannelBinding(MDProtocolType types)
        {
            Binding vBinding = null;
            switch (types)
            {
                // Both HTTP bindings raise the buffer-pool, message-size and reader-quota limits
                // to Int32.MaxValue so that large messages are accepted. The named pipe and TCP
                // bindings keep their default quotas and only set security to None.
                case MDProtocolType.WSHttpBinding:
                    vBinding = new WSHttpBinding();
                    WSHttpBinding binding = new WSHttpBinding();
                    binding.MaxBufferPoolSize = System.Int32.MaxValue;
                    binding.MaxReceivedMessageSize = System.Int32.MaxValue;
                    binding.ReaderQuotas.MaxArrayLength = System.Int32.MaxValue;
                    binding.ReaderQuotas.MaxBytesPerRead = System.Int32.MaxValue;
                    binding.ReaderQuotas.MaxDepth = System.Int32.MaxValue;
                    binding.ReaderQuotas.MaxStringContentLength = System.Int32.MaxValue;
                    vBinding = binding;
                    return vBinding;
                case MDProtocolType.NetNamedPipeBinding:
                    vBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                    return vBinding;
                case MDProtocolType.NetTcpBinding:
                    vBinding = new NetTcpBinding(SecurityMode.None);
                    return vBinding;
                case MDProtocolType.BasicHttpBinding:
                    vBinding = new BasicHttpBinding();
                    BasicHttpBinding bhbinding = new BasicHttpBinding();
                    bhbinding.MaxBufferPoolSize = System.Int32.MaxValue;
                    bhbinding.MaxReceivedMessageSize = System.Int32.MaxValue;
                    bhbinding.ReaderQuotas.MaxArrayLength = System.Int32.MaxValue;
                    bhbinding.ReaderQuotas.MaxBytesPerRead = System.Int32.MaxValue;
                    bhbinding.ReaderQuotas.MaxDepth = System.Int32.MaxValue;
                    bhbinding.ReaderQuotas.MaxStringContentLength = System.Int32.MaxValue;
                    vBinding = bhbinding;
                    return vBinding;
                default:
                    // Any other enum value throws, so InitConnection fails before storing a
                    // binding, although ServiceURL and CurrentProtocolType are already set by
                    // then.
                    throw new Exception("Error bound Services Agreement");
            }
        }
        }
}
