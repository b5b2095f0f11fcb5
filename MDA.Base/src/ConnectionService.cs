using System.Windows.Forms;

using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	/// <summary>
	/// 提供与当前应用程序域关联的 TConnection 对象
	/// </summary>
	public static class ConnectionService
	{
		/// <summary>
		/// 根据注册的数据库名， 获取与当前应用程序域关联的 TConnection 对象
		/// </summary>
		/// <param name="DBName">要创建的数据库连接的名字</param>
		/// <returns>与当前应用程序域关联的 TConnection 对象</returns>
		public static TConnection GetConnection(string DBName)
		{
			return DBDefine.GetConnection(DBDefine.GetByName(DBName, true));
		}

		/// <summary>
		/// 根据注册的数据库ID， 获取与当前应用程序域关联的 TConnection 对象
		/// </summary>
		/// <param name="DBID">要创建的数据库连接的ID</param>
		/// <returns>与当前应用程序域关联的 TConnection 对象</returns>
		public static TConnection GetConnection(int DBID)
		{
			return DBDefine.GetConnection(DBDefine.GetByID(DBID, true));
		}

		/// <summary>
		/// 创建指定数据库类型和数据库连接字符串对应的数据库连接
		/// </summary>
		/// <param name="dbtype">数据库连接类型</param>
		/// <param name="str">数据库连接字符串</param>
		/// <returns>对应的数据库连接 TConnection</returns>
		public static TConnection GetConnection(DatabaseType dbtype, string str)
		{
			return new TConnection(dbtype, str);
		}
	}
}
