/*
 * Event-argument classes used while building SQL for a meta view. Some only carry input to a
 * handler: a field adapter, a where item, the input parameters or a table name. Others also expose
 * a settable member (Sql, SqlBuilder, Table or Applied) that a handler fills in for the raiser to
 * read back. Each class only stores values.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    #region TGetFieldArgs
    /// <summary>
    /// 获取字段相对于表格的绘制信息的相关参数
    /// </summary>
    public class TGetFieldArgs : EventArgs
    {
        private MDFieldAdapter FField;
        public TGetFieldArgs(MDFieldAdapter field)
        {
            FField = field;
        }
        /// <summary>
        /// 当前参照的字段定义
        /// </summary>
        public MDFieldAdapter Field
        {
            get { return FField; }
        }
    }
    #endregion
    #region TGetQryArgs
    /// <summary>
    /// The base for the per-condition and per-field argument classes. Sql stays null until a
    /// handler assigns it, so the raiser can tell whether any handler supplied text.
    /// </summary>
    public class TGetQryArgs : EventArgs
    {
        private String FSql;
        /// <summary>
        /// 用于返回SQL的字符串
        /// </summary>
        public String Sql
        {
            get { return FSql; }
            set { FSql = value; }
        }
    }
    #endregion
    #region TGetTagSqlArgs
    /// <summary>
    /// 当TMetaView.GetSql时，获取针对某一条件的Sql
    /// </summary>
    public class TGetTagSqlArgs : TGetQryArgs
    {
        /// <summary>
        /// Fixed at construction: handlers read the condition item but cannot replace it.
        /// </summary>
        private TTagWhereItem FQryTag;
        public TGetTagSqlArgs(TTagWhereItem qryTag)
        {
            FQryTag = qryTag;
        }
        /// <summary>
        /// 查询条件项
        /// </summary>
        public TTagWhereItem QryTag
        {
            get { return FQryTag; }
        }
    }
    #endregion
    #region TGetFieldSqlArgs
    /// <summary>
    /// 当TMetaView.GetSql时，获取针对某一字段的Sql
    /// </summary>
    public class TGetFieldSqlArgs : TGetQryArgs
    {
        private TFieldWhereItem FQryField;
        public TGetFieldSqlArgs(TFieldWhereItem qryField)
        {
            FQryField = qryField;
        }
        /// <summary>
        /// 查询字段项
        /// </summary>
        public TFieldWhereItem QryField
        {
            get { return FQryField; }
        }
    }
    #endregion
    #region TBaseDataArgs
    /// <summary>
    /// TMetaView.GetSql时的相关参数
    /// </summary>
    public class TBaseDataArgs : EventArgs
    {
        /// <summary>
        /// Starts false. A handler sets it to true to report that it has applied a
        /// calculation-related condition.
        /// </summary>
        private Boolean FApplied;
        private TParamList FInParams;
        public TBaseDataArgs(TParamList inParams)
        {
            FInParams = inParams;
        }
        /// <summary>
        /// 输入的查询条件参数
        /// </summary>
        public TParamList InParams
        {
            get { return FInParams; }
        }

        /// <summary>
        /// 是否已经应用某一项与计算相关的条件
        /// </summary>
        public bool Applied
        {
            get { return FApplied; }
            set { FApplied = value; }
        }
    }
    #endregion
    #region TGetSqlBuilderArgs
    public class TGetSqlBuilderArgs : EventArgs
    {
        private List<string> FDynamicFields;
        /// <summary>
        /// Null until a handler assigns the builder to use.
        /// </summary>
        private TSqlBuilder FSqlBuilder;
        public TGetSqlBuilderArgs(List<string> dynamicFields)
        {
            FDynamicFields = dynamicFields;
        }

        public TSqlBuilder SqlBuilder
        {
            get { return FSqlBuilder; }
            set { FSqlBuilder = value; }
        }
    }
    #endregion
    #region TGetTableArgs
    /// <summary>
    /// MDSoftware 实现多版本兼容时，不同版本可能存在物理表格的差异，该参数用于获取实际对应的物理表格
    /// </summary>
    public class TGetTableArgs : EventArgs
    {
        private String FTableName;
        /// <summary>
        /// Null until a handler supplies the physical table that corresponds to TableName for the
        /// current version.
        /// </summary>
        private MDTableAdapter FTable;
        public TGetTableArgs(String tableName)
        {
            FTableName = tableName;
        }
        /// <summary>
        /// 在本次查询中未实现的表格
        /// </summary>
        public String TableName
        {
            get { return FTableName; }
        }

        /// <summary>
        /// 要求MDSoftware返回的与参数 TableName 对应的表格
        /// </summary>
        public MDTableAdapter Table
        {
            get { return FTable; }
            set { FTable = value; }
        }
    }
    #endregion
}
