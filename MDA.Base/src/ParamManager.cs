/*
 * Keeps the process-wide table of sections and the dictionaries of parameter contexts. Section
 * rows are read from a DataTable into a static KeyNameDictionary keyed by section ID, which each
 * Load replaces whole. Lookups by ID read that table directly, while a lookup by name reloads it
 * once from the central cache before giving up. ParamContextList builds a ParamContext for each
 * key of the serializable ParamContextListData, all with the same direction.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Welroren.MDA.Utils;
using System.Data;
using System.Linq;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class SectionDefine : BaseModalObject<int>, ISupportName
    {
        public const int TempSection__ID = -1;
        public const int AllSection__ID = 0;
        

        public SectionDefine()
        {
        }
        public override void Load(Welroren.MDA.Base.IRecContext reader)
        {
            // Column names must match the section table; m_ID backs both ID and Section_ID.
            m_ID = reader["Section_ID"].AsInt;
            Section_Name = reader["Section_Name"].AsString;
            Section_Title = reader["Section_Title"].AsString;
            HintText = reader["HintText"].AsString;
            DesignOn = reader["DesignOn"].AsBool;
            DB_Name = reader["DB_Name"].AsString;
            UUID = reader["UUID"].AsGuid;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

        public int Section_ID { get { return m_ID; } }

        public string Section_Name { get; private set; }

        public string Section_Title { get; private set; }

        public string HintText { get; private set; }

        public bool DesignOn { get; set; }

        public string DB_Name { get; private set; }

        public Guid UUID { get; private set; }
        
        public override long  Timestamp { get; set; }

        /// <summary>
        /// No, Name and ObjectName all read and write Section_Name.
        /// </summary>
        public override string No { get { return Section_Name; } set { Section_Name = value; } }
        public override string Name { get { return Section_Name; } set { Section_Name = value; } }
        public string Title { get { return Section_Title; } set { Section_Title = value; } }

        public static KeyNameDictionary<int, SectionDefine> List { get;  set;}
        public static SectionDefine GetByID(int Section_ID)
        {
            return List[Section_ID];
        }
        /// <summary>
        /// With checkExits false a missing ID returns null; with true the lookup goes straight to
        /// the dictionary indexer.
        /// </summary>
        public static SectionDefine GetByID(int Section_ID, bool checkExits)
        {
            if (!checkExits && !List.ContainsKey(Section_ID))
                return null;
            return List[Section_ID];
        }
        /// <summary>
        /// Holds the cached smallest section ID, with 0 meaning not yet computed; the cached value
        /// is kept across later Load calls.
        /// </summary>
        static int DefaultSection__ID = 0;
        public static SectionDefine GetSystemSection()
        {
            // For example, keys 3, 7 and 12 give 3, after which List[3] is returned without
            // scanning again.
            if (DefaultSection__ID == 0)
            {
                int minValue = int.MaxValue;
                foreach (var kv in List)
                {
                    if (minValue > kv.Key) 
                        minValue = kv.Key;
                }
                DefaultSection__ID = minValue;
            }
            return List[DefaultSection__ID];
        }

        internal static void Load(DataTable table)
        {
            var defines = new KeyNameDictionary<int, SectionDefine>();
            foreach (DataRow dr in table.Rows)
            {
                var reader = new RecEventContext(dr);
                var define = new SectionDefine();
                define.Load(reader);
                // A duplicate Section_ID keeps the last row, and List is only replaced after every
                // row has been read.
                defines[define.ID] = define;
            }
            List = defines;
        }

        private static void ReloadSection()
        {
            using (var connection = ConnectionService.GetConnection((int)ConnectionType.CentralCache))
            {
                var reader = DBHelper.ExecuteTable(connection, "select * from mymda_Section");
                Load(reader);
            }
        }

        public static SectionDefine GetByName(string SectionName, bool needExists)
        {
            SectionDefine result = null;
            // A miss triggers one reload from mymda_Section before the second lookup; needExists
            // then decides between throwing MDAException and returning null.
            if (!List.TryGetValue(SectionName, out result))
            {
                ReloadSection();
                if(!List.TryGetValue(SectionName, out result))
                {
                    if(needExists) 
                        throw new MDAException("分区 {0} 不存在", SectionName);
                }
            }
            return result;
        }

        public string ObjectName
        {
            get { return Section_Name; }
            set { Section_Name = value; }
        }
    }
    #region 参数管理器
    
    [Serializable]
    public class ParamContextListData : Dictionary<string, ParamContextData>
    {
        public ParamContextListData() { }
        /// <summary>
        /// Serialization constructor that passes the stored data to Dictionary's own
        /// deserialization.
        /// </summary>
        protected ParamContextListData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
    public class ParamContextList : Dictionary<string, ParamContext>
    {
        public static ParamContextList Deserialize(byte[] value)
        {
            return (ParamContextList)TUtility.DeserializeBin(value);
        }

        public ParamContextList() { }
        public ParamContextList(ParamContextListData Datas, ParamDirection Direction)
            : this()
        {
            if(Datas != null)
            {
                foreach (var kv in Datas)
                {
                    // Each entry wraps its data in a ParamContext with a null first argument and
                    // the shared Direction; a null Datas gives an empty list.
                    this.Add(kv.Key, new ParamContext(null, kv.Value, Direction));
                }
            }
        }
    }
    #endregion
}
