/*
 * Exposes one record's fields by definition, by name or by position, and its child-table records
 * by table name. Subclasses supply the table definition, field objects, parent, child loading and
 * field checks. This base class routes every indexer through GetField and caches what GetTables
 * returns in Details, so each child table is loaded at most once per instance. An empty name or
 * this record's own TableName stands for the record itself. The AddDetails overloads fill the same
 * cache directly from single records, lists or a DataView.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 记录的上下文
    /// </summary>
    public abstract class BaseRecContext: IRecContext, IGetDataIntID
    {
        /// <summary>
        /// 缓存的子表
        /// </summary>
        private Dictionary<string, RecContextList> _Details;

        /// <summary>
        /// 获取域
        /// </summary>
        /// <param name="define"></param>
        /// <returns></returns>
        protected abstract RecField GetField(FieldDefine define);

        /// <summary>
        /// 获取域的值
        /// </summary>
        /// <param name="Field"></param>
        /// <returns></returns>
        public abstract object GetFieldValue(RecField Field);

        public abstract void SetFieldValue(RecField Field, object value);

        /// <summary>
        /// 获取定义
        /// </summary>
        /// <returns></returns>
        protected abstract TableDefine GetDefine();
        
        /// <summary>
        /// 获取父
        /// </summary>
        /// <returns></returns>
        protected abstract IRecContext GetParent();

        /// <summary>
        /// 获取此记录的子记录
        /// </summary>
        /// <param name="tableName">子表名称</param>
        /// <returns></returns>
        protected abstract RecContextList GetTables(string tableName);

        /// <summary>
        /// Resolves the name through the definition's Fields indexer with its flag set to true,
        /// then defers to the abstract GetField(FieldDefine).
        /// </summary>
        protected virtual RecField GetField(string fieldName)
        {
            return GetField(GetDefine().Fields[fieldName, true]);
        }

        protected virtual RecField GetField(int index)
        {
            // Index 0 is the first field in definition order; the cast relies on Fields being a
            // List<FieldDefine>.
            return GetField(((List<FieldDefine>)GetDefine().Fields)[index]);
        }

        /// <summary>
        /// 表的名称
        /// </summary>
        public abstract string TableName { get; }
        /// <summary>
        /// 父
        /// </summary>
        public IRecContext Parent
        {
            get { return this.GetParent(); }
        }
        
        /// <summary>
        /// 获取此表含有的所有子表的名称
        /// </summary>
        public virtual List<string> ChildNames
        {
            // By default every instance returns the single shared EmptyChildNames list; subclasses
            // with child tables override this.
            get{return EmptyChildNames;}
        }

        /// <summary>
        /// 获取指定记录表的记录数
        /// </summary>
        /// <param name="table_name"></param>
        /// <returns></returns>
        public int GetTableCount(string table_name)
        {
            // Goes through Children, so it loads and caches the child table; this record's own
            // table name gives 1.
            return Children(table_name).Count;
        }
        /// <summary>
        /// 对象的源
        /// </summary>
        public abstract object Owner { get; }
        /// <summary>
        /// 获取子表
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public virtual RecContextList Children(string tableName)
        {
            // The name test is case-sensitive while Details keys ignore case: with TableName
            // "Order", "order" is treated as a child table.
            if (String.IsNullOrEmpty(tableName) || String.Compare(tableName, this.TableName, false) == 0)
            {
                // A new one-item list on every call; the record itself is never put in Details.
                RecContextList list = new RecContextList();
                list.Add(this);
                return list;
            }
            else
            {
                RecContextList Children;
                if (!Details.TryGetValue(tableName, out Children))
                {
                    // A null from GetTables is cached as an empty list, so GetTables is not asked
                    // again for that name.
                    Children = GetTables(tableName) ?? new RecContextList();
                    Details.Add(tableName, Children);
                }
                if (Children != null)
                    return Children;
                else
                    return new RecContextList();
            }            
        }

        /// <summary>
        /// 获取子表的记录
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public IRecContext GetRec(string tableName)
        {
            // Same self-test as Children, returning this record instead of a list.
            if (String.IsNullOrEmpty(tableName) || String.Compare(tableName, this.TableName, false) == 0)
            {
                return this;
            }
            else
            {
                RecContextList Children;
                if (!Details.TryGetValue(tableName, out Children))
                {
                    Children = GetTables(tableName) ?? new RecContextList();
                    Details.Add(tableName, Children);
                }
                // Yields the first child record, or the shared EmptyRecContext.Value when the
                // table has none.
                if (Children != null && Children.Count > 0)
                    return Children[0];
                else
                    return EmptyRecContext.Value;
            }
        }

        /// <summary>
        /// 添加子表记录到集合
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="rec"></param>
        public void AddDetails(string tableName, IRecContext rec)
        {
            // The list is created here without calling GetTables, so once a record is added,
            // Children for that name returns only added records.
            RecContextList Children;
            if (!Details.TryGetValue(tableName, out Children))
            {
                Children = new RecContextList();
                Details.Add(tableName, Children);
            }
            Children.Add(rec);
        }

        /// <summary>
        /// 添加子表集合到当前记录
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="list"></param>
        public void AddDetails(string tableName, RecContextList list)
        {
            RecContextList Children;
            if (!Details.TryGetValue(tableName, out Children))
            {
                // The caller's list object itself is stored, so later additions under this name go
                // into that same list.
                Details.Add(tableName, list);
            }
            else
            {
                foreach (IRecContext rec in list)
                {
                    Children.Add(rec);
                }
            }
        }

        /// <summary>
        /// 添加子表
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="recs"></param>
        public void AddDetails(string Name, DataView recs)
        {
            // Wraps each row of the view in a RecEventContext, in view order, and merges them
            // through the list overload.
            RecContextList list = new RecContextList();
            foreach (DataRow row in recs)
            {
                list.Add(new RecEventContext(row));
            }
            AddDetails(Name, list);
        }

        #region Property
        /// <summary>
        /// 子表
        /// </summary>
        protected Dictionary<string, RecContextList> Details
        {
            get
            {
                // Created on first use with capacity 1 and keys that ignore case under the current
                // culture, so "Lines" and "LINES" share an entry.
                if (_Details == null)
                    _Details = new Dictionary<string, RecContextList>(1, StringComparer.CurrentCultureIgnoreCase);
                return _Details;
            }
        }

        /// <summary>
        /// 获取表定义
        /// </summary>
        public TableDefine TDefine
        {
            get { return GetDefine(); }
        }
        /// <summary>
        /// 获取指定域的值
        /// </summary>
        /// <param name="Field"></param>
        /// <returns></returns>
        public RecField this[FieldDefine Field]
        {
            get{ return GetField(Field);}
        }

        /// <summary>
        /// 获取指定字段名称的值
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public RecField this[string fieldName]
        {
            get{return GetField(fieldName);}
        }

        /// <summary>
        /// 按索引获取指定字段的值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public RecField this[int index]
        {
            get{return GetField(index);}
        }

        /// <summary>
        /// 按子表名称获取子表记录的值
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public RecField this[string tableName, string fieldName]
        {
            // Reads the field from the first record of the child table only; an empty tableName
            // reads from this record.
            get {return Children(tableName)[ 0][fieldName] ;}
        }

        #endregion

        /// <summary>
        /// 查看是否存在域
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public bool HasField(string fieldName)
        {
            // The answer comes entirely from the subclass's CheckField.
            return CheckField(fieldName);
        }

        /// <summary>
        /// 检查域是否有效
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        protected abstract bool CheckField(string name);

        /// <summary>
        /// One list instance shared by every record that does not override ChildNames.
        /// </summary>
        public static List<string> EmptyChildNames = new List<string>();
    }
}
