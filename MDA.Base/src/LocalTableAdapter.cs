/*
 * Adapts an entity table definition to the IRecordSource interface. Field names are turned into
 * SQL expressions by the definition's fields, with this adapter passed in as the source. The
 * where-building members add nothing.
 */
using Welroren.MDA.Utils;
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 本地表格适配器
    /// </summary>
    public class LocalTableAdapter : IRecordSource
    {
        /// <summary>
        /// 构建本地表格适配配器
        /// </summary>
        /// <param name="Define"></param>
        /// <param name="DatabaseType"></param>
        public LocalTableAdapter(EntityTableDefine Define, DatabaseType DatabaseType)
        {
            this.Define = Define;
            this.DatabaseType = DatabaseType;
        }

        /// <summary>
        /// 实体表格定义
        /// </summary>
        public EntityTableDefine Define
        {
            get;
            private set;
        }

        public DatabaseType DatabaseType
        {
            get;
            private set;
        }

        #region IRecordSource 成员

        public string GetFieldName(string fieldName)
        {
            // A name that the definition does not resolve falls through unchanged and is returned
            // as given.
            EntityFieldDefine f = Define.FieldByName(fieldName, false);
            if (f != null)
            {
                // The field builds its own SQL text, and this adapter is passed to it as context.
                return f.SQLExpression(this);
            }
            return fieldName;
        }

        public string GetWhere(TBaseWhereItem qryItem)
        {
            // Contributes no where clause for any query item.
            return null;
        }

        public bool DoGetWhere(WhereBuildContext_New e)
        {
            // Returns true without reading or changing the context.
            return true;
        }
        #endregion
    }
}
