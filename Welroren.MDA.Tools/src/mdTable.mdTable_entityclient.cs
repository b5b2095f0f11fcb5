using Welroren.MDA.Base;
using Welroren.MDA.Base.Client;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

//命名空间: Welroren.MDA.Tools
namespace Welroren.MDA.Tools
{
	/// <summary>
	///业务对象：业务对象定义:基础信息
	/// </summary>
	public partial class mdTable_Edit_Base__EntityClient : PluginSocket_MDEntityClient
	{
	}

	/// <summary>
	/// 工厂类: 工厂类的名字以下划线加“F”开头
	/// </summary>
	public class F__195576 :BaseSocketFactory
	{
		/// <summary>
		/// 工厂类的名字以下划线加“F”开头
		/// </summary>
		public override object Create(ISocketDefine host)
		{
			object _o=new mdTable_Edit_Base__EntityClient();
			return _o;
		}
	}
}
