using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 新版SqlCommand操作类
    /// </summary>
    public class TSqlText
    {
        /// <summary>
        /// 参数集合
        /// </summary>
        private List<SqlParameter> FParams;
        public TSqlText()
        {
            FParams = new List<SqlParameter>();
        }

        /// <summary>
        /// 参数集合
        /// </summary>
        public List<SqlParameter> Params
        {
            get { return FParams; }
        }

        /// <summary>
        /// 简单sql语句
        /// </summary>
        public string CommandText;

        /// <summary>
        /// 快速添加参数
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <param name="dataType">数据类型</param>
        /// <param name="srcColumn">源列</param>
        /// <param name="srcVersion">源版本</param>
        /// <returns>新增的参数</returns>
        public SqlParameter AddParam(string paramName, SqlDbType dataType, string srcColumn, DataRowVersion srcVersion)
        {
            SqlParameter p = new SqlParameter(paramName, dataType);
            p.SourceColumn = srcColumn;
            p.SourceVersion = srcVersion;
            FParams.Add(p);
            return p;
        }

        /// <summary>
        /// 快速添加参数
        /// </summary>
        /// <param name="paramName">参数名</param>
        /// <param name="dataType">数据类型</param>
        /// <param name="srcColumn">源列</param>
        /// <returns>新增的参数</returns>
        public SqlParameter AddParam(string paramName, SqlDbType dataType, string srcColumn)
        {
            return AddParam(paramName, dataType, srcColumn, DataRowVersion.Current);
        }

        /// <summary>
        /// 填充参数
        /// </summary>
        /// <param name="cmd">命令对象</param>
        public void FillParam(SqlCommand cmd)
        {
            foreach (SqlParameter param in FParams)
                cmd.Parameters.Add(param);
        }
    }
}
