using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 数据库接口记录上下文
    /// </summary>
    public interface IRecContext 
    {
        /// <summary>
        /// 返回记录上层对象，若返回 Null则 表名 = TableName
        /// </summary>
        IRecContext Parent
        {
            get;
        }

        /// <summary>
        /// 返回实际值
        /// </summary>
        Object GetFieldValue(RecField Field);


        void SetFieldValue(RecField Field, Object value);

        /// <summary>
        /// 某一表名在记录中的记录数
        /// </summary>
        Int32 GetTableCount(String table_name);


        /// <summary>
        /// 当前可用子名称集合
        /// </summary>
        List<String> ChildNames
        {
            get;
        }

        /// <summary>
        /// 根据某个表名的当前可读记录集合
        /// </summary>
        /// <param name="tableName">注意，如果是0可用返回 empty,其他错误条件报错</param>
        RecContextList Children(String tableName);

        /// <summary>
        /// 获取子记录上下文在指定表中的第0条
        /// 假如把整个 rec当成一个根节点的树则，

        /// 假如该ChildRec自身是RecContext则  依次搜索         Self自身==>向下的tableName
        /// 假如该ChildRec自身是RecContext[]则 因该至少有1条 因此返回 Fist

        /// </summary>
        IRecContext GetRec(String tableName);

        /// <summary>
        /// 实体表名
        /// </summary>
        String TableName
        {
            get;
        }

        void AddDetails(String tableName, IRecContext rec);

        void AddDetails(String tableName, RecContextList list);

        void AddDetails(String Name, System.Data.DataView recs);

        /// <summary>
        /// 表定义
        /// </summary>
        TableDefine TDefine
        {
            get;
        }

        RecField this[FieldDefine Field] { get; }

        RecField this[String fieldName] { get; }

        RecField this[Int32 index] { get; }

        RecField this[String tableName, String fieldName] { get; }

        Boolean HasField(String fieldName);

        Object Owner { get; }
    }
}
