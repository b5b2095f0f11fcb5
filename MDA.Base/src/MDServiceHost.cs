using System;
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 服务主机: 服务的终结点与行为取自服务程序配置文件中的 service 节(可不是当前程序的配置文件)
    /// </summary>
    public class MDServiceHost : ServiceHost
    {
        public MDServiceHost(Type serviceType, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
        }

        /// <summary>
        /// The service's configuration is not taken from the running program's own configuration: the caller loads
        /// it with LoadConfigurationSection from the configuration it opened (MDA.Host reads MDA.Service's).
        /// </summary>
        protected override void ApplyConfiguration()
        {
        }

        public new void LoadConfigurationSection(ServiceElement serviceSection)
        {
            base.LoadConfigurationSection(serviceSection);
        }
    }
}
