/*
 * Registers one plugin for the mdTable_List entity host. If the entity has a Path table, a
 * ClientTreePlugin is attached to it, with Table as the detail table and Path_Title as the name
 * field. The F__155361 factory creates instances of this socket class.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Base.Client;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;

//命名空间: Welroren.MDA.Tools
namespace Welroren.MDA.Tools
{
	/// <summary>
	/// 业务对象(客户端)
	///业务对象定义:常规
	/// </summary>
	public partial class mdTable_List__EntityClient : PluginSocket_MDEntityClient
	{
		/// <summary>
		/// 这个插座作用于哪个客户端实体对象
		/// </summary>
		public override string HostName
		{
			get { return "mdTable_List"; }
		}

		/// <summary>
		/// 加载本实体对象使用的所有客户端插件
		/// </summary>
		/// <param name="sender"></param>
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			#region 表 路径 插座
			{
				MDTable _sck_d1dadb688e3c5b = null;
				_sck_d1dadb688e3c5b = sender.GetTable("Path",  true);
				// Nothing is registered when GetTable returns null for Path.
				if (_sck_d1dadb688e3c5b != null)
				{
					#region 路径树客户端插件
					{
						ClientTreePlugin _sckt_8ac8c1d5cd6a4b = new ClientTreePlugin(_sck_d1dadb688e3c5b);
						_sckt_8ac8c1d5cd6a4b.Owner = _sck_d1dadb688e3c5b;
						_sckt_8ac8c1d5cd6a4b.DetailTable="Table";
						_sckt_8ac8c1d5cd6a4b.IsCreateTreeNo=true;
						_sckt_8ac8c1d5cd6a4b.NameField="Path_Title";
						//添加到插座中
						_sck_d1dadb688e3c5b.AddPlugin(1,_sckt_8ac8c1d5cd6a4b, PluginSocketReplaceCode.ReplaceType);
					}
					#endregion
				}
			}
			#endregion
		}
	}

	/// <summary>
	/// 工厂类: 工厂类的名字以下划线加“F”开头
	/// </summary>
	public class F__155361 : BaseSocketFactory 
	{
		/// <summary>
		/// 工厂类的名字以下划线加“F”开头
		/// </summary>
		public override object Create(ISocketDefine host)
		{
			// Each Create call returns a new socket instance, and the host argument is not used.
			object _o = new mdTable_List__EntityClient();
			return _o;
		}
	}
}
