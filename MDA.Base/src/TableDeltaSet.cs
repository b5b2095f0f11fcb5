/*
 * Describes a set of database table changes covering a revision range, with one TableDelta per
 * table in Tables. The class is serializable, and once deserialization finishes each TableDelta is
 * handed back its owning set through AssignSet. GetTable finds the delta for a table by matching
 * its ID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 基础库的变化集合，对应表REPO_TableDeltaSet
    /// </summary>
    [Serializable]
    public class TableDeltaSet
    {
        /// <summary>
        /// 起始版本
        /// </summary>
        public Int32 FromRevision { get; private set; }

        /// <summary>
        /// 终止版本
        /// </summary>
        public Int32 ToRevision { get; private set; }

        /// <summary>
        /// 前一版本，用于对比
        /// </summary>
        public Int32 PreviousRevision { get { return FromRevision - 1; } }

        /// <summary>
        /// 包含全部内容
        /// </summary>
        public Boolean IncludeALl { get; private set; }

        /// <summary>
        /// 表REPO_TableDelta的集合，每个元素代表一个数据库表的变化内容
        /// </summary>
        public List<TableDelta> Tables { get; private set; }

        /// <summary>
        /// 基础库变化集合，对应表REPO_TableDeltaSet
        /// </summary>
        /// <param name="FromRevision">起始版本</param>
        /// <param name="ToRevision">终止版本</param>
        /// <param name="IncludeALl">包含全部内容</param>
        public TableDeltaSet(Int32 FromRevision, Int32 ToRevision, Boolean IncludeALl)
        {
            this.FromRevision = FromRevision;
            this.ToRevision = ToRevision;
            this.IncludeALl = IncludeALl;
            // Tables starts empty and is filled by whoever builds the set.
            Tables = new List<TableDelta>();
        }

        /// <summary>
        /// Runs after the serializer has rebuilt the whole object graph, so Tables and its items
        /// are available here.
        /// </summary>
        [OnDeserialized]
        private void AssignTableSet(StreamingContext context)
        {
            foreach (var item in Tables)
            {
                item.AssignSet(this);
            }
        }

        /// <summary>
        /// 根据表UID获取一个TableDelta对象
        /// </summary>
        /// <param name="define">表定义</param>
        public TableDelta GetTable(RepositoryTableDefine define)
        {
            // A linear search returns the first delta whose Table_UID equals the definition's ID.
            foreach (var item in Tables)
            {
                if (item.Table_UID == define.ID)
                {
                    return item;
                }
            }
            // Returns null when the set holds no delta for that table.
            return null;
        }
    }
}
