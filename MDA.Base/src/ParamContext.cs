/*
 * Holds named parameters, each with a value and direction flags, and exposes them through its own
 * get and set methods and as a flat single-record IRecContext with no table definition or
 * children. Every merge path, setter and missing-name indexer goes through Add, so direction flags
 * accumulate and the dirty flag is raised on each write. Merges keep only fields whose direction
 * shares a bit with the requested direction. Errors either arrive from a data snapshot or are
 * shared by reference with an inherited context.
 */
using System;
using Welroren.MDA.Core;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    public class ParamContext : EventArgs, IRecContext, ISupportDataError
    {
        /// <summary>
        /// Keyed by field name with OrdinalIgnoreCase, set in the first constructor, so "Qty" and
        /// "qty" address one field.
        /// </summary>
        private Dictionary<string,ParamContextField> innerList;
        internal Dictionary<string, ParamContextField>InnerList
        {
            get { return innerList; }
            private set { innerList = value; }
        }

        #region IParams 成员

        public virtual object Owner
        {
            get { return null;}
            protected set { ; }
        }
        /// <summary>
        /// Set by OnChange on every Add or AddRange; only the public setter resets it.
        /// </summary>
        private bool isDirty = false;

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }
        #endregion
        private TDataError errors;
        public TDataError Errors
        {
            get { return errors; }
            protected set { errors = value; }
        }

        public ParamContext(object Owner)
        {
            this.Owner = Owner;
            InnerList = new Dictionary<string, ParamContextField>(StringComparer.OrdinalIgnoreCase);
            Errors = new TDataError();
        }

        public ParamContext(object Owner, ParamContextData Param, ParamDirection direction)
            : this(Owner)
        {
            Merge(Param, direction);
        }

        /// <summary>
        /// Shares the inherited context's error object rather than copying it, so errors added
        /// through either context appear in both; the fields are copied as new entries through
        /// Merge and Add.
        /// </summary>
        public ParamContext(object Owner,ParamContext InheritProp, ParamDirection direction)
            : this(Owner)
        {
            if (InheritProp != null)
            {
                this.Errors = InheritProp.Errors;
                Merge(InheritProp, direction);
            }
        }
        public void Merge(ParamContextData Param, ParamDirection direction)
        {
            if (Param == null)
                return;
            // Names and values are parallel arrays; a length mismatch is logged and thrown before
            // any field is added, leaving this context unchanged.
            Object[] os = Param.Values;
            //若两个数组不一致
            if (Param.FieldNames.Length != os.Length)
            {
                LoggingService.Error("Param is incorrect");
                throw new MDAException("Param is incorrect");
            }
            for (int I = 0; I < Param.FieldNames.Length; I++)
            {
                // Direction is tested as bit flags: a field is taken when any of its bits overlaps
                // the requested direction, so a field carrying several bits passes for any one of
                // them.
                if ((Param.Directions[I] & direction) != 0)
                    Add(Param.FieldNames[I], Param.Directions[I], os[I]);
            }
            this.Errors.Add(Param.Errors);
        }
        /// <summary>
        /// Unlike the data overload, this one merges no errors.
        /// </summary>
        public void Merge(ParamContext Param, ParamDirection Direction)
        {
            if (Param == null)return;
            foreach (KeyValuePair<string, ParamContextField> p in Param.InnerList)
            {
                if ((p.Value.Direction & Direction) != 0)
                    Add(p.Key, p.Value.Direction,p.Value.Value );
            }
        }
        public void Merge(Dictionary<string, Object> Param)
        {
            if (Param == null)
                return;
            foreach (KeyValuePair<string, Object> p in Param)
            {
                // Plain dictionaries carry no direction, so every entry is stored as Input.
                Add(p.Key, ParamDirection.Input, p.Value);
            }
        }

        /// <summary>
        /// 获取InnerList的值.
        /// </summary>
        /// <param name="Name">名称</param>
        public ParamContextField this[string Name]
        {
            get
            {
                ParamContextField field;
                // A read through this indexer never fails: an unknown name creates an Input field
                // with a null value and marks the context dirty, so reading can grow the
                // dictionary.
                if (!InnerList.TryGetValue(Name, out field))
                {
                    return Add(Name, ParamDirection.Input, null);
                }
                else
                    return field;
            }
        }

        public ParamContextField Add(string fieldName, ParamDirection parameterDirection,object value)
        {
            // Dirty is raised before the lookup, so rewriting an identical value still counts as a
            // change.
            OnChange();

            ParamContextField field = null;
            if (!InnerList.TryGetValue(fieldName, out field))
            {
                field = new ParamContextField(this,fieldName, parameterDirection, value);
                InnerList.Add(fieldName, field);
            }
            else
            {
                // An existing field keeps its earlier direction bits and gains the new ones, while
                // its value is always overwritten; adding a name with one direction and then
                // another leaves both bits set and the second value stored.
                field.Direction |= parameterDirection;
                field.Value = value;
            }
            return field;
        }

        public void AddRange(ParamContextField[] values)
        {
            OnChange();
            foreach (ParamContextField e in values)
                this.InnerList[e.Name] = e;
        }

        public bool Contains(ParamContextField value)
        {
            return (InnerList.ContainsKey(value.Name));
        }
        public bool Contains(System.String value)
        {
            return (InnerList.ContainsKey(value));
        }

        public void CopyTo(ParamContextField[] array, int index)
        {
            InnerList.Values.CopyTo(array, index);
        }

        internal void OnChange()
        {
            isDirty = true;
        }

        public void Remove(ParamContextField value)
        {
            InnerList.Remove(value.Name);
        }

        private static Type ItemType = typeof(ParamContextField);

        /// <summary>
        /// With checkExists false, a missing name returns null and a value of any type is returned
        /// as stored. With checkExists true, a missing name throws, as does a non-null value not
        /// assignable to type, while a stored null passes; an int asked for as string throws, asked
        /// for as object is returned.
        /// </summary>
        protected Object InnerGetParams(string paramName, Type type, bool checkExists)
        {
            Object ret = null;
            ParamContextField p = null;
            InnerList.TryGetValue(paramName, out p);
            if (p == null)
            {
                if (checkExists)
                   throw new MDAException("访问没有定义的参数{0}", paramName);
            }
            else
                ret = p.Value;
            if (checkExists && ret != null && !type.IsInstanceOfType(ret))
                throw new MDAException("参数{0}的类型和需要的类型{1}不相匹配", paramName, type.Name);
            return ret;
        }

        #region IRecContext Members

        public IRecContext Parent
        {
            get { return null; }
        }

        public object GetFieldValue(RecField Field)
        {
            ParamContextField field;
            // Unlike the indexers, this lookup logs and throws for an unknown field instead of
            // creating it.
            InnerList.TryGetValue(Field.FieldName, out field);
            if (field == null)
            {
                LoggingService.ErrorFormatted("访问没有定义的参数{0}", Field.FieldName);
                throw new MDAException("访问没有定义的参数{0}", Field.FieldName);
            }
            return field.Value;
        }

        public void SetFieldValue(RecField Field, object value)
        {
            Add(Field.FieldName, ParamDirection.Input, value);
        }

        public List<string> ChildNames
        {
            get { return BaseRecContext.EmptyChildNames; }
        }

        public virtual string TableName
        {
            get
            {
                // The table name is the runtime type name, so a subclass reports its own class
                // name unless it overrides this; assigning it throws.
                return this.GetType().Name;
            }
            set { throw new NotSupportedException(); }
        }

        public int GetTableCount(string table_name)
        {
            // Always a single record with no child tables; the detail methods below accept their
            // input and do nothing with it.
            return 1;
        }

        public RecContextList Children(string tableName)
        {
            return null;
        }

        public IRecContext GetRec(string tableName)
        {
            return null;
        }

        public void AddDetails(string tableName, IRecContext rec)
        {
        }

        public void AddDetails(string tableName, RecContextList list)
        {
        }

        void IRecContext.AddDetails(string Name, System.Data.DataView recs)
        {
        }

        /// <summary>
        /// 返回TableDefine
        /// </summary>
        TableDefine IRecContext.TDefine
        {
            get { return null; }
        }

        RecField IRecContext.this[FieldDefine Field]
        {
            get
            {
                ParamContextField p;
                if (InnerList.TryGetValue(Field.Name, out p))
                    return p;
                return Add(Field.Name, ParamDirection.Input, null);
            }
        }

        RecField IRecContext.this[int index]
        {
            get { throw new NotSupportedException(); }
        }

        RecField IRecContext.this[string tableName, string fieldName]
        {
            // The table name is ignored and the dictionary indexer is used directly, so an unknown
            // field throws KeyNotFoundException here instead of being created.
            get { return InnerList[fieldName]; }
        }

        bool IRecContext.HasField(string fieldName)
        {
            return Contains(fieldName);
        }
        RecField IRecContext.this[string fieldName]
        {
            get
            {
                ParamContextField field;
                if (!InnerList.TryGetValue(fieldName, out field))
                {
                    return Add(fieldName, ParamDirection.Input, null);
                }
                else
                    return field;
            }
        }

        #endregion

        public void Clear()
        {
            InnerList.Clear();
            // After the inheriting constructor this is the same error object the parent context
            // holds, so the clear is applied to that shared object.
            this.Errors.Clear();
        }

        public int Count
        {
            get { return InnerList.Count; }
        }

        public ParamContextData GetData(ParamDirection paramDirection)
        {
            // SetData feeds such data back through the direction-filtering Merge, including its
            // errors.
            return new ParamContextData(this, paramDirection);
        }

        public void SetData(ParamDirection paramDirection, ParamContextData value)
        {
            Merge(value, paramDirection);
        }

        /// <summary>
        /// 复制属性
        /// </summary>
        public void Clone(ParamContext props)
        {
            // Rebuilds each field as a new object owned by this context, keeping the source's
            // keys, directions and values; errors and the dirty flag are left unchanged.
            this.InnerList.Clear();
            foreach (KeyValuePair<string, ParamContextField> p in props.InnerList)
            {
                ParamContextField field = new ParamContextField(this, p.Value.FieldName, p.Value.Direction, p.Value.Value);
                this.InnerList.Add(p.Key, field);
            }
        }
        /// <summary>
        /// 存入属性
        /// </summary>
        /// <param name="PropertyName">属性对象名</param>
        /// <param name="Direction">属性的方向</param>
        /// <param name="Value">属性的值</param>
        public void SetValue(string PropertyName, ParamDirection Direction, Object Value)
        {
            Add(PropertyName, Direction, Value);
        }
        /// <summary>
        /// 存入属性
        /// </summary>
        /// <param name="PropertyName"></param>
        /// <param name="Value"></param>
        public void SetValue(string PropertyName, Object Value)
        {
            Add(PropertyName, ParamDirection.Input, Value);
        }
        /// <summary>
        /// 得到注册属性
        /// </summary>
        public Object GetValue(string PropertyName)
        {
            // Goes through the creating indexer, so an unknown name returns null and leaves a new
            // empty Input field behind.
            return this[PropertyName].Value;
        }
        /// <summary>
        /// 移除属性
        /// </summary>
        /// <param name="PropertyName"></param>
        public void Remove(string PropertyName)
        {
            this.InnerList.Remove(PropertyName);
        }
        /// <summary>
        /// 某属性是否存在
        /// </summary>
        /// <param name="PropertyName">属性名</param>
        /// <returns>属性存在</returns>
        public bool HasField(string PropertyName)
        {
            return InnerList.ContainsKey(PropertyName);
        }
    }
}
