/*
 * Holds a DataTable together with the name of the entity it belongs to and a filter condition
 * string. It is marked serializable and has no logic of its own: each property only reads and
 * writes its backing field.
 */
using System;
using System.Data;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class SerializTable
    {
        string _TableName;
        /// <summary>
        /// 表名（实体名）
        /// </summary>
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        string _WhereStr;
        /// <summary>
        /// 数据过滤条件
        /// </summary>
        public string WhereStr
        {
            get { return _WhereStr; }
            set { _WhereStr = value; }
        }
		DataTable _Table;
        /// <summary>
        /// 被序列化的表
        /// </summary>
		public DataTable Table
		{
            get { return _Table; }
            set { _Table = value; }
		}
    }
}
