/*
 * Models a SQL WHERE condition as a tree. A TWhereInfo node holds an ordered list of items: field
 * comparisons, SQL fragments, tags, refresh items and nested TWhereInfo nodes. Each item carries
 * the relation that joins it to the previous item, plus its own bracket counts. GetWhere and
 * DoGetWhere walk the list in order and emit relation words, brackets and each item's text. They
 * add an outer bracket when an Or appears and wrap everything in not (...) when the node is
 * negated. The record source gets first chance to render each non-node item. Other members build
 * the tree, merge or copy trees, serialize them as XML, push a default table down the tree and
 * gather the field names used.
 */
#region using

using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;

#endregion

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 查询条件列表
    /// </summary>
    [Serializable]
    public class TWhereItemList : List<TBaseWhereItem>
    {
    }

    /// <summary>
    /// 查询条件节点
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.KnownType(typeof(int[]))]
    [System.Runtime.Serialization.KnownType(typeof(TBaseWhereItem))]
    [System.Runtime.Serialization.KnownType(typeof(TTagWhereItem))]
    [System.Runtime.Serialization.KnownType(typeof(TFieldWhereItem))]
    [System.Runtime.Serialization.KnownType(typeof(TSqlWhereItem))]
    [System.Runtime.Serialization.KnownType(typeof(TRefreshWhereItem))]
    public class TWhereInfo : TBaseWhereItem
    {
        /// <summary>
        /// 返回连接表达式
        /// </summary>
        /// <param name="relation">连接类型</param>
        /// <returns>返回逻辑连接</returns>
        public static string RelationToSql(TWhereItemOperator relation)
        {
            // Any relation other than And gives " or ". The surrounding spaces let the result be
            // appended directly between two item texts.
            return (relation == TWhereItemOperator.And) ? " and " : " or ";
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="qry">序列化对象</param>
        /// <param name="writer">写器</param>
        public static void WriteXml(TWhereInfo qry, TextWriter writer)
        {
            // The runtime type of qry is serialized, so a derived node writes its own members.
            XmlSerializer xml = new XmlSerializer(qry.GetType());
            xml.Serialize(writer, qry);
        }

        /// <summary>
        /// 反向序列化
        /// </summary>
        /// <param name="reader">读取对象</param>
        /// <returns>返回序列化对象</returns>
        public static TWhereInfo ReadXml(TextReader reader)
        {
            // The serializer is built for TWhereInfo. The as-cast yields null only when the
            // deserialized object is not a TWhereInfo.
            XmlSerializer xml = new XmlSerializer(typeof(TWhereInfo));
            return xml.Deserialize(reader) as TWhereInfo;
        }

        /// <summary>
        /// 合并的新的查询对象
        /// </summary>
        /// <param name="info1">表达式1</param>
        /// <param name="info2">表达式2</param>
        /// <returns>返回新的对象</returns>
        public static TWhereInfo Merge(TWhereInfo info1, TWhereInfo info2)
        {
            // When one side is null the other is returned as is, not copied, and two nulls give
            // null.
            if (info1 == null)
                return info2;
            if (info2 == null)
                return info1;
            // Otherwise a new And-joined parent holds both inputs as children by reference, so
            // later changes to info1 or info2 show up in the merged result.
            TWhereInfo result = new TWhereInfo();
            result.AddQryInfo(info1);
            result.AddQryInfo(info2);
            return result;
        }

        /// <summary>
        /// 表记录是为使用?
        /// </summary>
        protected bool FIsUsr = false;

        /// <summary>
        /// 表名
        /// </summary>
        protected string FTableName;

        /// <summary>
        /// 查询表达式.
        /// </summary>
        /// <value>关联的表达式列表.</value>
        protected TWhereItemList FItems = new TWhereItemList();

        /// <summary>
        /// Carried along by the copy methods and serialization, but not used by either SQL builder
        /// in this class.
        /// </summary>
        private TOrderByInfo orderBy;

        /// <summary>
        /// 排序信息
        /// </summary>
        public TOrderByInfo OrderBy
        {
            get { return orderBy; }
            set { orderBy = value; }
        }

        /// <summary>
        /// 初始化一个<see cref="TWhereInfo"/>类的新实例.
        /// </summary>
        public TWhereInfo()
            : base()
        {
        }

        /// <summary>
        /// 初始化一个<see cref="TWhereInfo"/>类的新实例.
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="aOperator">比较符</param>
        /// <param name="value">值</param>
        public TWhereInfo(string fieldName, TWhereOperator aOperator, object value)
            : this()
        {
            // Adds one field item joined by And; as the first item, its relation is never emitted.
            AddField(fieldName, aOperator, value);
        }

        /// <summary>
        /// 初始化一个<see cref="TWhereInfo"/>类的新实例.
        /// </summary>
        /// <param name="relation">关联类型</param>
        /// <param name="tableName">表名</param>
        public TWhereInfo(TWhereItemOperator relation, string tableName)
            : base(relation)
        {
            // The relation belongs to the base item and controls how this node joins its parent's
            // previous item.
            this.FTableName = tableName;
        }

        /// <summary>
        /// 查询相关的表
        /// </summary>
        /// <value>数据表名.</value>
        public string TableName
        {
            get
            {
                return FTableName;
            }

            set
            {
                FTableName = value;
            }
        }

        /// <summary>
        /// 查询表达式.
        /// </summary>
        /// <value>关联的表达式列表.</value>
        public TWhereItemList Items
        {
            get { return FItems; }
        }

        /// <summary>
        /// 查询条件集合是否需要序列化
        /// </summary>
        public bool ShouldSerializeItems()
        {
            // XmlSerializer calls a ShouldSerialize method matching the property name, so Items is
            // left out of the XML when the node is empty.
            return !IsEmpty();
        }

        /// <summary>
        /// 表记录是为使用?
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool IsUsr
        {
            get { return FIsUsr; }
            set { FIsUsr = value; }
        }

        /// <summary>
        /// 查询条件是否为空的.
        /// </summary>
        /// <returns></returns>
        virtual public bool IsEmpty()
        {
            // Bracket counts come from the base item. A node with no items but a bracket count is
            // not empty and still serializes its items.
            return FItems.Count == 0 && FLeftBracket == 0 && FRightBracket == 0;
        }

        /// <summary>
        /// 是否定义了查询条件
        /// </summary>
        public bool IsSet()
        {
            // True when any direct item is a non-node item, or a nested node that is itself set.
            // Example: a node whose only child is an empty TWhereInfo gives false.
            if (FItems.Count == 0) return false;
            foreach (TBaseWhereItem item in FItems)
            {
                TWhereInfo qry = item as TWhereInfo;
                if (qry == null || qry.IsSet())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 加入子查询条件
        /// </summary>
        /// <param name="info">查询条件</param>
        public void AddQryInfo(TWhereInfo info)
        {
            // Null is ignored, which lets Merge and callers pass optional conditions.
            if (info != null)
                FItems.Add(info);
        }

        /// <summary>
        /// 加入子查询条件
        /// </summary>
        /// <param name="relation">子查询条件连接类型</param>
        public TWhereInfo AddQryInfo(TWhereItemOperator relation)
        {
            // The child inherits this node's table name, which may be null.
            return AddQryInfo(relation, FTableName);
        }

        /// <summary>
        /// 加入子查询条件
        /// </summary>
        /// <param name="relation">查询条件的连接类型</param>
        /// <param name="tableName">查询对应的表</param>
        /// <returns>返回子查询条件</returns>
        public TWhereInfo AddQryInfo(TWhereItemOperator relation, string tableName)
        {
            TWhereInfo info = new TWhereInfo(relation, tableName);
            FItems.Add(info);
            return info;
        }

        /// <summary>
        /// 为查询条件加入条件标识
        /// </summary>
        /// <param name="relation">查询条件的连接类型</param>
        /// <param name="tagName">条件标识</param>
        /// <returns></returns>
        public TTagWhereItem AddTag(TWhereItemOperator relation, string tagName)
        {
            TTagWhereItem item = new TTagWhereItem(relation, tagName);
            FItems.Add(item);
            return item;
        }

        /// <summary>
        /// 查询条件中，加入SQL表达式
        /// </summary>
        /// <param name="relation">查询条件连接方式</param>
        /// <param name="sql">sql的表达式</param>
        /// <returns>返回加入表达式后的查询条件（TWhereInfo）</returns>
        public TSqlWhereItem AddSql(TWhereItemOperator relation, string sql)
        {
            TSqlWhereItem item = new TSqlWhereItem(relation, sql);
            FItems.Add(item);
            return item;
        }

        /// <summary>
        /// 查询条件中，加入SQL表达式
        /// </summary>
        /// <param name="sql">sql的表达式</param>
        /// <returns>返回加入表达式后的查询条件（TWhereInfo）</returns>
        public TSqlWhereItem AddSql(string sql)
        {
            // A null or empty fragment adds nothing and returns null; the overload that takes a
            // relation has no such check.
            if (string.IsNullOrEmpty(sql))
            {
                return null;
            }

            return AddSql(TWhereItemOperator.And, sql);
        }


        /// <summary>
        /// 查询条件中，加入表达式
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="aOperator">比较符</param>
        /// <param name="value">值</param>
        /// <param name="relation">表达式连接符号</param>
        /// <returns>返回加入表达式后的查询条件（TWhereInfo）</returns>
        public TFieldWhereItem AddField(TWhereItemOperator relation, string fieldName, TWhereOperator aOperator, object value)
        {
            TFieldWhereItem item = new TFieldWhereItem(relation, fieldName, aOperator, value);
            FItems.Add(item);
            return item;
        }

        /// <summary>
        /// 查询条件中，加入表达式
        /// </summary>
        /// <param name="relation">查询条件连接方式</param>
        /// <param name="refreshInfo">刷新查询条件的信息</param>
        /// <returns>返回加入表达式后的查询条件（TWhereInfo）</returns>
        public TRefreshWhereItem AddRefreshWhere(TWhereItemOperator relation, RecordRefreshInfo refreshInfo)
        {
            TRefreshWhereItem result = new TRefreshWhereItem(relation, refreshInfo);
            FItems.Add(result);
            return result;
        }

        /// <summary>
        /// 查询条件中，加入表达式
        /// </summary>
        /// <param name="refreshInfo">刷新查询条件的信息</param>
        /// <returns>返回加入表达式后的查询条件（TWhereInfo）</returns>
        public TRefreshWhereItem AddRefreshWhere(RecordRefreshInfo refreshInfo)
        {
            return AddRefreshWhere(TWhereItemOperator.And, refreshInfo);
        }

        /// <summary>
        /// 查询条件中，加入表达式
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="aOperator">比较符</param>
        /// <param name="value">值</param>
        /// <returns>返回加入表达式后的查询条件（TWhereInfo）</returns>
        public TFieldWhereItem AddField(string fieldName, TWhereOperator aOperator, object value)
        {
            return AddField(TWhereItemOperator.And, fieldName, aOperator, value);
        }

        /// <summary>
        /// 查询条件中，加入表达式
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="aOperator">比较符</param>
        /// <param name="value">值</param>
        /// <returns>返回加入表达式后的查询条件（TWhereInfo）</returns>
        public TFieldWhereItem AndField(string fieldName, TWhereOperator aOperator, object value)
        {
            // With two or more items, the first and last are bracketed before the new And item, so
            // the earlier chain is grouped. Example: a, or b, then AndField c gives (a or b) and
            // c. With zero or one item no brackets are added.
            if (FItems.Count > 1)
            {
                Items[0].LeftBracket += 1;
                FItems[FItems.Count - 1].RightBracket += 1;
            }
            return AddField(TWhereItemOperator.And, fieldName, aOperator, value);
        }

        /// <summary>
        /// 添加复合的查询字段
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="value">复合的查询值</param>
        /// <returns>返回查询表达式.</returns>
        public TFieldWhereItem AddComplexField(string fieldName, TValueWhereItem value)
        {
            // The composite value object is stored as the comparison value of an ordinary field
            // item with the GLike comparator.
            return AddField(TWhereItemOperator.And, fieldName, TWhereOperator.GLike, value);
        }

        /// <summary>
        /// 添加复合的查询字段
        /// </summary>
        /// <param name="fieldName">字段名</param>
        /// <param name="value">复合的查询值</param>
        /// <returns>返回查询表达式.</returns>
        public TFieldWhereItem AndComplexField(string fieldName, TValueWhereItem value)
        {
            return AndField(fieldName, TWhereOperator.GLike, value);
        }

        /// <summary>
        /// 克隆一个新的查询条件, 不复制查询条件的列表.否则使用AssignFrom函数.
        /// </summary>
        /// <param name="value">被复制的条件.</param>
        public void SingleAssignFrom(TWhereInfo value)
        {
            // Copies base state, table name, user flag and ordering, but leaves this node's items
            // as they are. The OrderBy object is shared, not cloned.
            base.AssignFrom(value);
            this.FTableName = value.TableName;
            this.FIsUsr = value.IsUsr;
            this.orderBy = value.OrderBy;
        }

        /// <summary>
        /// Overrides the base factory so a TWhereInfo is produced.
        /// </summary>
        protected override TBaseWhereItem NewItem()
        {
            return new TWhereInfo();
        }

        /// <summary>
        /// 克隆一个新的查询条件
        /// </summary>
        /// <param name="value">被复制的条件.</param>
        public override void AssignFrom(TBaseWhereItem value)
        {
            // Items from the source are cloned and appended to the current list without clearing
            // it, so assigning into a non-empty node keeps its old items. OrderBy is shared by
            // reference.
            base.AssignFrom(value);
            TWhereInfo subQuery = value as TWhereInfo;
            if (subQuery != null)
            {
                FTableName = subQuery.TableName;
                FIsUsr = subQuery.IsUsr;
                orderBy = subQuery.OrderBy;
                foreach (TBaseWhereItem item in subQuery.Items)
                    FItems.Add(item.Clone());
            }
        }

        /// <remarks>
        /// 取得查询条件的SQL表达式
        /// </remarks>
        public string SQL
        {
            // Renders this node with FilterRecordSource through GetWhere.
            get { return GetWhere(DBDependRecordSource.FilterRecordSource); }
        }

        /// <summary>
        /// True when any item after the first is joined by Or; the first item's relation is never
        /// emitted, so it is ignored. Example: a, and b, or c gives true, and the node renders as
        /// (a and b or c).
        /// </summary>
        private bool ReqBracket()
        {
            bool first = true;
            foreach (TBaseWhereItem item in FItems)
            {
                if (!first)
                {
                    if (item.Relation == TWhereItemOperator.Or)
                        return true;
                }
                else
                    first = false;
            }
            return false;
        }

        public override bool DoGetWhere(WhereBuildContext_New e)
        {
            // If the base handler reports the node as handled, nothing more is added.
            if (base.DoGetWhere(e)) return true;

            bool bracket = false;

            // A negated node is wrapped in not (...). That already groups the contents, so
            // ReqBracket is not consulted and no second bracket is added.
            if (IsNeg)
                e.AddSQL("not (");
            // An empty node emits the always-true 1>0, giving not (1>0) when negated.
            if (Items.Count == 0)
                e.AddSQL("1>0");
            else if (!IsNeg)
                bracket = ReqBracket();
            if (bracket)
                e.AddSQL("(");
            bool first = true;
            foreach (TBaseWhereItem item in FItems)
            {
                if (!first)
                {
                    e.AddSQL(RelationToSql(item.Relation));
                }
                else
                    first = false;
                // The current item is put on the context before rendering, so the record source
                // can see which item it is asked about.
                e.WhereItem = item;
                if (item.LeftBracket > 0)
                    e.AddSQL(new string('(', item.LeftBracket));
                // The record source renders the item when it returns true; otherwise the item
                // renders itself.
                if (!e.RecordSource.DoGetWhere(e))
                    item.DoGetWhere(e);
                if (item.RightBracket > 0)
                    e.AddSQL(new string(')', item.RightBracket));
            }
            if (bracket)
                e.AddSQL(")");
            if (IsNeg)
                e.AddSQL(")");
            return true;
        }


        /// <summary>
        /// 取得查询条件的表达式
        /// </summary>
        /// <param name="recordSource">数据组织</param>
        /// <returns>返回表达式.</returns>
        public override string GetWhere(IRecordSource recordSource)
        {
            // Builds the same text as DoGetWhere into a string. Unlike DoGetWhere, it does not
            // consult the base handler first.
            System.Diagnostics.Debug.Assert(recordSource != null);
            StringBuilder sb = new StringBuilder();

            bool bracket = false;

            // Example: two items rendering as A and B, with B joined by Or, give (A or B), or not
            // (A or B) when negated.
            if (IsNeg)
                sb.Append("not (");
            if (Items.Count == 0)
                sb.Append("1>0");
            else if (!IsNeg)
                bracket = ReqBracket();
            if (bracket)
                sb.Append("(");
            bool first = true;
            foreach (TBaseWhereItem item in FItems)
            {
                if (!first)
                {
                    sb.Append(RelationToSql(item.Relation));
                }
                else
                    first = false;

                string str = null;
                if (item.LeftBracket > 0)
                    sb.Append(new string('(', item.LeftBracket));
                // Nested nodes recurse directly and never pass through the record source.
                if (item is TWhereInfo) str = (item as TWhereInfo).GetWhere(recordSource);
                else
                {
                    // Debug.Assert is removed in release builds, so a null source can reach this
                    // point; in that case each item renders itself.
                    if (recordSource != null)
                        str = recordSource.GetWhere(item);
                    // A null result from the record source means it does not handle this item, so
                    // the item's own GetWhere is used.
                    if (str == null)
                        str = item.GetWhere(recordSource);
                }
                sb.Append(str);
                if (item.RightBracket > 0)
                    sb.Append(new string(')', item.RightBracket));
            }
            if (bracket)
                sb.Append(")");
            if (IsNeg)
                sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// 给查询设置默认的表
        /// </summary>
        /// <param name="tableName">表名</param>
        public void SetDftTable(string tableName)
        {
            // Only a node with no table takes the default. Children are visited either way, so any
            // child keeps its own table when it has one.
            if (string.IsNullOrEmpty(FTableName))
                FTableName = tableName;

            foreach (TBaseWhereItem item in FItems)
            {
                TWhereInfo info = item as TWhereInfo;
                if (info != null) info.SetDftTable(tableName);
            }
        }

        /// <summary>
        /// 得到使用到的字段名.
        /// </summary>
        /// <param name="tableName">查询的表名</param>
        /// <param name="fields">字段集合</param>
        public void GetUsedFields(string tableName, IList fields)
        {
            // A node whose table differs from tableName is skipped with its whole subtree. A node
            // with no table counts as a match.
            if (TStringHelper.Equal(FTableName, tableName) || string.IsNullOrEmpty(FTableName))
            {
                TFieldWhereItem item;
                string fieldName;

                TSqlWhereItem sqlField;
                List<string> sqlFields;


                foreach (TBaseWhereItem wherei in FItems)
                {
                    if (wherei is TFieldWhereItem)
                    {
                        item = wherei as TFieldWhereItem;
                        fieldName = item.GetUsedFieldName();
                        // Contains keeps each field name once in the caller's list, across all
                        // nodes visited.
                        if (!fields.Contains(fieldName))
                            fields.Add(fieldName);
                    }
                    else if (wherei is TSqlWhereItem)
                    {
                        sqlField = wherei as TSqlWhereItem;
                        // The field names come from the SQL fragment item itself. Tag and refresh
                        // items add no fields.
                        sqlFields = sqlField.GetUsedFields();
                        foreach (string field in sqlFields)
                        {
                            if (!fields.Contains(field))
                                fields.Add(field);
                        }
                    }
                    else if (wherei is TWhereInfo)
                        (wherei as TWhereInfo).GetUsedFields(tableName, fields);

                }
            }
        }
    }
}
