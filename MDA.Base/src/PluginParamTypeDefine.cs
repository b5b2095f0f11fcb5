/*
 * Models one plugin parameter type row and caches all of them in the static Provider collection.
 * DoLoadAll is the collection's load callback. It finds the highest Timestamp already held and
 * passes it to the definition's refresh SQL, so each call adds or replaces only the rows that
 * query returns, keyed by ID. Load maps a row's columns to the properties, and the type helpers
 * turn class IDs into .NET types through ClassDefine.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 插件参数类型（mdPluginParamType）：参数值的类型、上下文类型、表达式方式及引用设置
    /// </summary>
    [Serializable]
    public class PluginParamTypeDefine : BaseModalObject<int>
    {
        private string m_Name;
        private long m_Timestamp;

        public static ModelObjectCollection<PluginParamTypeDefine> Provider = new ModelObjectCollection<PluginParamTypeDefine>(DoLoadAll, null);

        public override void Load(IRecContext reader)
        {
            m_ID = reader["PluginParamType_ID"].AsInt;
            m_Name = reader["PluginParamType_Name"].AsString;
            ResultType_ID = reader["ResultType_ID"].AsInt;
            ContextType_ID = reader["ContextType_ID"].AsInt;
            // The column is read as a signed byte and then cast to the enum.
            Expr_Code = (ExprCode)reader["Expr_Code"].AsSByte;
            Class_ID = reader["Class_ID"].AsInt;
            RefTable_ID = reader["RefTable_ID"].AsInt;
            RefField_ID = reader["RefField_ID"].AsInt;
            RefWhere_ID = reader["RefWhere_ID"].AsInt;
            m_Timestamp = reader["Timestamp"].AsTimestamp;
        }

        /// <summary>参数值类型的类ID</summary>
        public int ResultType_ID { get; private set; }
        /// <summary>表达式上下文类型的类ID</summary>
        public int ContextType_ID { get; private set; }
        public ExprCode Expr_Code { get; private set; }
        /// <summary>参数编辑器的类ID</summary>
        public int Class_ID { get; private set; }
        public int RefTable_ID { get; private set; }
        public int RefField_ID { get; private set; }
        public int RefWhere_ID { get; private set; }

        /// <summary>
        /// No and Name share the same field, so setting either one changes both.
        /// </summary>
        public override string No { get { return m_Name; } set { m_Name = value; } }
        public override string Name { get { return m_Name; } set { m_Name = value; } }
        public override long Timestamp { get { return m_Timestamp; } set { m_Timestamp = value; } }

        /// <summary>表达式的上下文类型</summary>
        public Type ContextType
        {
            // Resolved on every access, with true passed to both lookups.
            get { return ClassDefine.GetByID(ContextType_ID, true).GetClassType(true); }
        }

        /// <summary>参数值类型的C#写法</summary>
        public string GetTypeText()
        {
            // CSharpCodeProvider.GetTypeOutput renders the type as C# source text; for example,
            // System.Int32 becomes int, and generic types are written with angle brackets.
            Type type = ClassDefine.GetByID(ResultType_ID, true).GetClassType(true);
            using (Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider())
                return provider.GetTypeOutput(new System.CodeDom.CodeTypeReference(type));
        }

        private static void DoLoadAll(ModelObjectCollection<PluginParamTypeDefine> e)
        {
            // Starts at 0, so a load into an empty list passes 0 as the timestamp.
            long maxTS = 0;
            foreach (PluginParamTypeDefine obj in e.List.Values)
                if (maxTS < obj.Timestamp)
                    maxTS = obj.Timestamp;
            // The reader wraps the result of the refresh SQL and is disposed after the loop.
            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(DBCacheService.GetConnnection(1, e.Define.RelatedTables),
                e.Define.GetRefreshSQL(), maxTS)))
            {
                while (reader.Read())
                {
                    PluginParamTypeDefine obj = new PluginParamTypeDefine();
                    obj.Load(reader);
                    // The indexer is used, so a reloaded row replaces the cached object with the
                    // same ID.
                    e.List[obj.ID] = obj;
                }
            }
        }

        public static PluginParamTypeDefine GetByID(int PluginParamType_ID, bool checkExits)
        {
            // Both the lookup and the handling of a missing ID are left to the Provider
            // collection's indexer.
            return Provider[PluginParamType_ID, checkExits];
        }
    }
}
