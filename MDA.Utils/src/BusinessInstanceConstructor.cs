/*
 * Turns rows of an IDataReader into instances of T by writing reader columns into fields of T that
 * carry ORMNameAttribute. Every public read method first calls InitDelegate, which returns a
 * delegate built with DynamicMethod and IL emission. The delegate is cached in _delegateList,
 * first by T's full name and then by a key made from the reader's type and its column names and
 * types, so emission happens once per type and result shape. Per row, the generated code creates
 * the instance, then for each matched column fetches the value, skips DBNull for nullable or
 * reference fields, converts it, and stores it in the field. Cache reads and writes in
 * InitDelegate are serialized by _lock, and Current is one shared instance whose cache every
 * caller uses.
 */
using System;
using System.Data;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections;
using System.Collections.Generic;

namespace Welroren.MDA.Utils
{
    /// <summary>
    ///     负责根据Reader创建一个对象实例(非继承类)，并赋值。 <br></br>
    ///     反射效率是比较讨厌的，但此处，反射使用微乎其微。
    /// </summary>
    public class BusinessInstanceConstructor
    {
        /// <summary>
        ///     返回索引器
        /// </summary>
        /// <param name="reader">DataReader</param>
        /// <returns>索引器</returns>
        public IEnumerable<T> GetEnumerator<T>(IDataReader reader) where T: new()
        {
            // Because of yield, InitDelegate runs only on the first MoveNext, and the reader
            // advances only as the caller enumerates, so the reader must stay open until
            // enumeration ends.
            SmartReader<T> action = this.InitDelegate<T>(reader);
            while (reader.Read())
            {
                T obj;
                // The delegate writes a new instance into the out argument, so each yielded item
                // is a separate object.
                action.Invoke(reader, out obj);
                yield return obj;
            }
        }
        /// <summary>
        ///     把单个DataReader转换成一个对象集合
        /// </summary>
        /// <param name="reader">要转换的DataReader</param>
        /// <returns>对象集合</returns>
        public List<T> ReadReader<T>(IDataReader reader) where T: new()
        {
            // The delegate is built from the reader's schema before the first Read, so schema
            // metadata must already be available at this point.
            SmartReader<T> action = this.InitDelegate<T>(reader);
            List<T> list = new List<T>();
            while (reader.Read())
            {
                try
                {
                    T local;
                    action.Invoke(reader, out local);
                    list.Add(local);
                }
                catch (Exception exception)
                {
                    throw exception;
                }
            }
            return list;
        }
        
        /// <summary>
        ///     把单个DataReader的一行数据转换成一个对象
        /// </summary>
        /// <param name="reader">要转换的DataReader</param>
        /// <returns>对象集合</returns>
        public T ReadReaderOne<T>(IDataReader reader) where T: new()
        {
            SmartReader<T> action = this.InitDelegate<T>(reader);
            // If the reader has no rows, the result stays default(T), which is null for classes.
            T local = default(T);
            if (reader.Read())
            {
                action.Invoke(reader, out local);
            }
            return local;
        }

        /// <summary>
        ///     把单个DataReader的一行数据转换成一个对象（不Read）
        /// </summary>
        /// <param name="reader">要转换的DataReader</param>
        /// <returns>对象集合</returns>
        public T ReadReaderOneNoRead<T>(IDataReader reader) where T : new()
        {
            SmartReader<T> action = this.InitDelegate<T>(reader);
            T local = default(T);
            // No Read is done here, so the caller must already have positioned the reader on a
            // row.
            action.Invoke(reader, out local);
            return local;
        }

        #region internal method
        
        /// <summary>
        ///     返回Reader转换成对象的方法
        /// </summary>
        /// <param name="reader">要转换的DataReader</param>
        /// <returns>当前类型所使用的方法</returns>
        private SmartReader<T> InitDelegate<T>(IDataReader reader) where T: new()
        {
            Type objType = typeof(T);
            string fullName = objType.FullName;
            // The key includes every column name and CLR type, so a query with a different column
            // set or types gets its own delegate instead of reusing one emitted for other ordinals
            // and casts.
            string readerKey = GetReaderKey(reader);
            SmartReader<T> smartReader = null;
            // The lock covers both the lookup and the emission, so the two-level Hashtable is
            // never written by two threads at once.
            System.Threading.Monitor.Enter(this._lock);
            try
            {
                Hashtable readers = this._delegateList[fullName] as Hashtable;
                if (readers == null)
                {
                    readers = new Hashtable();
                    this._delegateList[fullName] = readers;
                }
                if (readers.ContainsKey(readerKey))
                {
                    smartReader = (SmartReader<T>)readers[readerKey];
                }
                else
                {
                    SortedList<string, FieldInfo> props = new SortedList<string, FieldInfo>();
                    // Only fields are mapped, not properties, and private fields declared on base
                    // classes are not returned by GetFields, so those cannot be filled.
                    FieldInfo[] prsprts = objType.GetFields(
                                BindingFlags.Public |  BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach (FieldInfo prop in prsprts)
                    {
                        object[] customs = prop.GetCustomAttributes(typeof(ORMNameAttribute), true);
                        // A field may carry several names; each name found in the reader maps a
                        // column to that field. If two fields claim one column name, the field
                        // handled later wins the SortedList slot.
                        foreach (ORMNameAttribute name in customs)
                        {
                            string fName = name.FieldName;
                            int index = FindOrdinal(reader, fName);
                            if (index >= 0)
                            {
                                props[fName] = prop;
                            }
                        }
                    }
                    smartReader = CreateDynamicMethod<T>(reader, props);
                    readers[readerKey] = smartReader;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this._lock);
            }
            return smartReader;
        }
        
        /// <summary>
        ///     创建一个动态方法
        /// </summary>
        /// <param name="reader">要转换的DataReader</param>
        /// <param name="props">对象的属性列表集合</param>
        /// <returns>当前类型所使用的方法</returns>
        private static SmartReader<T> CreateDynamicMethod<T>(IDataReader reader, SortedList<string, FieldInfo> props) where T: new()
        {
            // The emitted signature is void(IDataReader, ref T), which SmartReader<T> must match.
            // Owning the method by typeof(T) with skipVisibility true lets the IL store into
            // private fields.
            Type[] paramTypes = new Type[] { typeof(IDataReader), typeof(T).MakeByRefType() };
            DynamicMethod m = new DynamicMethod("RFR", null, paramTypes, typeof(T), true);
            m.DefineParameter(2, ParameterAttributes.Out, "data");
            ILGenerator generator = m.GetILGenerator();
            GenerateIL<T>(reader, props, generator);
            return (SmartReader<T>)m.CreateDelegate(typeof(SmartReader<T>));
        }
        
        /// <summary>
        ///     生成动态方法的IL代码
        /// </summary>
        /// <param name="reader">要转换的DataReader</param>
        /// <param name="props">对象的属性列表集合</param>
        /// <param name="il">用于生成代码的Emitter</param>
        /// <remarks>IL代码作用相当于一个方法，如果Reader读取的值与类型不符则会出现异常</remarks>
        private static void GenerateIL<T>(IDataReader reader, SortedList<string, FieldInfo> props, ILGenerator il) where T: new()
        {
            // GetValue and GetOrdinal are bound on the reader's runtime type, so the delegate only
            // fits readers of that type; this is why the cache key starts with the reader type
            // name.
            Type readerType = reader.GetType();
            string m1 = "GetValue";
            MethodInfo getValueMethod = readerType.GetMethod(m1, new Type[] { typeof(int) });
            MethodInfo getOrdinalMethod = readerType.GetMethod("GetOrdinal", new Type[] { typeof(string) });
            MethodInfo fromMethod = typeof(Type).GetMethod("GetTypeFromHandle", new Type[] { typeof(RuntimeTypeHandle) });
            MethodInfo changeTypeMethod = typeof(Convert).GetMethod("ChangeType", new Type[] { typeof(object), typeof(Type) });
            FieldInfo valueFitle = typeof(DBNull).GetField("Value");
            Type objType = typeof(T);
            // Local 0 holds the fetched column value and local 1 holds the result of the DBNull
            // comparison; only the nullable path uses them.
            il.DeclareLocal(typeof(object));
            il.DeclareLocal(typeof(bool));
            il.Emit(OpCodes.Nop);
            // A class gets a new object stored through the by-ref argument; a struct is zeroed in
            // place by initobj, so unset fields keep their default values.
            if (objType.IsClass)
            {
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Newobj, objType.GetConstructor(new Type[0]));
                il.Emit(OpCodes.Stind_Ref);
            }
            else
            {
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Initobj, objType);

            }

            foreach (var pair in props)
            {
                // This ordinal only serves the GetFieldType check at emit time; the generated code
                // calls GetOrdinal by name again on every row.
                int index = reader.GetOrdinal(pair.Key);
                FieldInfo prop = pair.Value;
                // Nullable<X> and reference-type fields are treated as nullable, and for
                // Nullable<X> the conversion target becomes X. Example: an int? field over an
                // Int64 column converts to int, and unbox.any to int? then wraps the boxed int.
                bool nullable = (prop.FieldType.IsGenericType && prop.FieldType.GetGenericTypeDefinition() == typeof(Nullable<>)) || !prop.FieldType.IsValueType;
                Type propType = prop.FieldType;
                if (nullable && prop.FieldType.IsValueType)
                    propType = prop.FieldType.GetGenericArguments()[0];
                Type fieldType = reader.GetFieldType(index);
                // For non-nullable fields the store target goes on the stack before the value,
                // since stfld needs it underneath. On this path a DBNull value is not skipped, so
                // conversion or unboxing throws.
                if (!nullable)
                    il.Emit(OpCodes.Ldarg_1);

                if (objType.IsClass && !nullable)
                    il.Emit(OpCodes.Ldind_Ref);
                // Pushes the reader twice to evaluate reader.GetValue(reader.GetOrdinal(name)),
                // leaving the boxed column value on the stack.
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldstr, pair.Key);
                il.Emit(OpCodes.Callvirt, getOrdinalMethod);
                il.Emit(OpCodes.Callvirt, getValueMethod);
                Label lDBNull = il.DefineLabel();
                if (nullable)
                {
                    // The value is parked in a local and compared by reference with DBNull.Value;
                    // on a match the branch skips the store, so the field keeps its null or
                    // default. The target is pushed only after the branch, so the stack is empty
                    // at the label.
                    il.Emit(OpCodes.Stloc_0);
                    il.Emit(OpCodes.Ldloc_0);
                    il.Emit(OpCodes.Ldsfld, valueFitle);
                    il.Emit(OpCodes.Ceq);
                    il.Emit(OpCodes.Stloc_1);
                    il.Emit(OpCodes.Ldloc_1);
                    il.Emit(OpCodes.Brtrue_S, lDBNull);
                    il.Emit(OpCodes.Ldarg_1);
                    if (objType.IsClass)
                        il.Emit(OpCodes.Ldind_Ref);
                    il.Emit(OpCodes.Ldloc_0);
                }
                MethodInfo convertMethod = null;
                // A method named by ORMConvertAttribute must be static, take one object and return
                // exactly the field type, since it is called without an instance and its result is
                // stored without a cast. If no such method is found, the default conversion is
                // used.
                object[] attrs = prop.GetCustomAttributes(typeof(ORMConvertAttribute), true);
                if (attrs.Length > 0)
                {
                    ORMConvertAttribute convertAttr = attrs[0] as ORMConvertAttribute;
                    convertMethod = convertAttr.Type.GetMethod(convertAttr.MethodName, new Type[]{typeof(object)});
                }
                if (convertMethod != null)
                {
                    il.Emit(OpCodes.Call, convertMethod);
                }
                else
                {
                    // ChangeType is emitted only when the column's CLR type differs from the
                    // target. Example: Int64 column, int field gives Convert.ChangeType(value,
                    // typeof(int)), then unbox.any int. With equal types, only the unbox or cast
                    // remains.
                    if (fieldType != propType)
                    {
                        il.Emit(OpCodes.Ldtoken, propType);
                        il.Emit(OpCodes.Call, fromMethod);
                        il.Emit(OpCodes.Call, changeTypeMethod);
                    }
                    // castclass throws on an incompatible reference value instead of storing null.
                    if (prop.FieldType.IsValueType)
                        il.Emit(OpCodes.Unbox_Any, prop.FieldType);
                    else
                        il.Emit(OpCodes.Castclass, prop.FieldType);
                }
                il.Emit(OpCodes.Stfld, prop);
                // Each column has its own label placed after its store, so a skipped DBNull moves
                // on to the next column.
                il.MarkLabel(lDBNull);
            }
            il.Emit(OpCodes.Ret);
        }

        private static string GetReaderKey(IDataReader reader)
        {
            // Example key for columns Id and Name: the reader type name followed by
            // "|Id:System.Int32|Name:System.String".
            System.Text.StringBuilder key = new System.Text.StringBuilder(reader.GetType().FullName);
            for (int i = 0; i < reader.FieldCount; i++)
                key.Append('|').Append(reader.GetName(i)).Append(':').Append(reader.GetFieldType(i));
            return key.ToString();
        }

        private static int FindOrdinal(IDataReader reader, string name)
        {
            // Matches names case-insensitively and returns the first match, or -1 when no column
            // matches, which leaves the field unmapped.
            for (int i = 0; i < reader.FieldCount; i++)
                if (string.Equals(reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            return -1;
        }

        public void ClearType(Type type)
        {
            // A null type drops every cached delegate; otherwise all reader shapes cached for that
            // type's full name are dropped, and the next read re-emits them.
            if (type == null)
                _delegateList.Clear();
            else
                _delegateList.Remove(type.FullName);
        }

        #endregion internal method
        /// <summary>
        /// Maps a type's full name to a Hashtable from reader key to SmartReader&lt;T&gt; delegate.
        /// </summary>
        private Hashtable _delegateList = new Hashtable();
        private object _lock = new object();
        public static readonly BusinessInstanceConstructor Current = new BusinessInstanceConstructor();
    }

    /// <summary>
    /// Database table field name attribute.
    /// </summary>
    /// <remarks>
    /// The class created this attribute will be regard as a property read from the database.
    /// Or this property will be regard as a property which need not to be read from the database.
    /// </remarks>
    public class ORMNameAttribute : Attribute
    {
        /// <summary>
        /// Column name that InitDelegate matches case-insensitively against the reader's columns.
        /// </summary>
        private string _fieldName;
        public ORMNameAttribute(string fieldName)
        { 
            _fieldName = fieldName;
        }

        public string FieldName
        {
            get { return _fieldName; }
        }
    }

    /// <summary>
    /// Names a type and a method that takes object; GenerateIL looks it up with GetMethod and calls
    /// it to convert the raw column value.
    /// </summary>
    public class ORMConvertAttribute : Attribute
    {
        private Type _type;
        private string _methodName;
        public ORMConvertAttribute(Type type, string methodName)
        {
            _type = type;
            _methodName = methodName;
        }
        public Type Type
        {
            get { return _type; }
        }
        public string MethodName
        {
            get { return _methodName; }
        }
    }
}
