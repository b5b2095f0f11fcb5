/*
 * Builds per-object definitions that tie a metadata object to its plugins, plugin parameters and
 * partial code fragments, and supplies event arguments for data and row fetching. LoadByReader
 * reads one multi-result query in a fixed order: object rows, then code fragments, then plugin
 * rows grouped by MDObj_ID, then parameter rows grouped by Plugin_ID. Objects are keyed by ID so
 * that later result sets can attach children to them, and plugins are keyed by ID so that
 * parameters can find their owner. The finished list is returned sorted by ID.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class SocketDefine : ISocketDefine
    {
        private Int32 m_ObjID;
        private MDClassCode m_ClassCode;
        private List<PluginDefine> m_PluginList;
        private string m_Name;
        private Int32 m_ClientPluginLoader_ID;
        private Int32 m_ServerPluginLoader_ID;
        private int m_App_ID;
        private long m_Timestamp;
        private List<PartialCodeDefine> m_PartialCodes;

        public String Name
        {
            get => m_Name;
            private set => m_Name = value;
        }
        public int ClientPluginLoader_ID
        {
            get => m_ClientPluginLoader_ID;
            set => m_ClientPluginLoader_ID = value;
        }
        public Int32 ServerPluginLoader_ID
        {
            get => m_ServerPluginLoader_ID;
            set => m_ServerPluginLoader_ID = value;
        }
        public Int32 App_ID
        {
            get => m_App_ID;
            set => m_App_ID = value;
        }
        public long Timestamp
        {
            get => m_Timestamp;
            set => m_Timestamp = value;
        }
        public List<PartialCodeDefine> PartialCodes
        {
            get => m_PartialCodes;
            set => m_PartialCodes = value;
        }

       
        public List<PluginDefine> PluginList
        {
            get
            {
                return m_PluginList;
            }
        }

        public MDClassCode ClassCode
        {
            get
            {
                return m_ClassCode;
            }
        }

        public Int32 ID
        {
            get
            {
                return m_ObjID;
            }
        }

        public String ClassPrefix
        {
            get
            {
                // The prefix is the enum member name of ClassCode.
                return ClassCode.ToString();
            }
        }

        public SocketDefine()
        {
            PartialCodes = new List<PartialCodeDefine>();
            m_PluginList = new List<PluginDefine>();
        }

        /// <summary>
        /// Copies identity, name, class code and timestamp but starts with empty plugin and
        /// fragment lists, leaving the loader IDs and App_ID at zero.
        /// </summary>
        public SocketDefine(ISocketDefine host)
        {
            m_ObjID = host.ID;
            Name = host.Name;
            m_ClassCode = host.ClassCode;
            Timestamp = host.Timestamp;
            PartialCodes = new List<PartialCodeDefine>();
            m_PluginList = new List<PluginDefine>();
        }


        /// <summary>
        /// The switch folds a detailed class code onto its owning category: Field becomes Table,
        /// EntityTable and Function become Entity, Control and Command become Form. Any code not
        /// listed throws NotSupportedException.
        /// </summary>
        public SocketDefine(Int32 id, MDClassCode classCode, Int32 App_ID)
        {
            m_ObjID = id;
            this.App_ID = App_ID;
            Name = DataService.GetIDTitle("mdObject", id, "Obj_No");
            Timestamp = 0;

            switch (classCode)
            {
                case MDClassCode.Atom:
                    m_ClassCode = MDClassCode.Atom;
                    break;
                case MDClassCode.Field:
                case MDClassCode.Table:
                    m_ClassCode = MDClassCode.Table;
                    break;
                case MDClassCode.EntityTable:
                case MDClassCode.Entity:
                case MDClassCode.Function:
                    m_ClassCode = MDClassCode.Entity;
                    break;
                case MDClassCode.Control:
                case MDClassCode.Command:
                case MDClassCode.Form:
                    m_ClassCode = MDClassCode.Form;
                    break;
                case MDClassCode.FuncType:
                    m_ClassCode = MDClassCode.FuncType;
                    break;
                case MDClassCode.ControlType:
                    m_ClassCode = MDClassCode.ControlType;
                    break;
                default:
                    throw new NotSupportedException();
            }

            PartialCodes = new List<PartialCodeDefine>();
            m_PluginList = new List<PluginDefine>();
        }

        public int RecVersion
        {
            get { return 0; }
        }

        /// <summary>
        /// Reads the current row of the first result set, so the reader must already be positioned
        /// on a row.
        /// </summary>
        internal void Load(IRecContext reader)
        {
            m_ObjID = reader["Obj_ID"].AsInt;
            Name = reader["Obj_Name"].AsString;
            m_ClassCode = (MDClassCode)(reader["MDClass_Code"].AsInt); 
            ClientPluginLoader_ID = reader["ClientPluginLoader_ID"].AsInt;
            ServerPluginLoader_ID = reader["ServerPluginLoader_ID"].AsInt;
            App_ID = reader["App_ID"].AsInt;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

        /// <summary>
        /// Consumes consecutive rows while MDObj_ID equals this object's ID, so plugin rows must be
        /// grouped by object. For rows with objects 5, 5, 7, the call for 5 adds two plugins and
        /// leaves the reader on the row for 7, with isEof still false.
        /// </summary>
        internal void PluginLoadCode(TDataReader reader, ref bool isEof)
        {
            while (!isEof && reader["MDObj_ID"].AsInt == m_ObjID)
            {
                PluginDefine d = new PluginDefine((IRecContext)reader);
                PluginList.Add(d);
                // Advancing here and reporting the end through isEof lets the caller continue from
                // the row that ended this group without reading again.
                isEof = !reader.Read();
            }
        }

        /// <summary>
        /// Appends to PartialCodes without clearing it, so calling this twice duplicates the
        /// fragments.
        /// </summary>
        public void LoadPartialCodes(RecContextList list)
        {
            foreach (IRecContext context in list)
            {
                PartialCodeDefine code = new PartialCodeDefine(context);
                PartialCodes.Add(code);
            }
        }

        public void Init()
        {
        }

        internal static List<SocketDefine> LoadByReader(TDataReader reader)
        {
            Dictionary<Int32, SocketDefine> socketMap = new Dictionary<Int32, SocketDefine>();
            SocketDefine socket;
            while (reader.Read())
            {
                socket = new SocketDefine();
                socket.Load(reader);
                // Add throws on a duplicate Obj_ID, so each object may appear only once in the
                // first result set.
                socketMap.Add(socket.ID, socket);
            }

            reader.NextResult();
            while (reader.Read())
            {
                PartialCodeDefine code = new PartialCodeDefine(reader);
                // A fragment whose Owner_ID matches no loaded object throws KeyNotFoundException.
                socketMap[code.Owner_ID].PartialCodes.Add(code);
            }

            Dictionary<Int32, PluginDefine> pluginMap = new Dictionary<Int32, PluginDefine>(100);
            reader.NextResult();
            // Primes the reader once, because each loop pass consumes a whole group and leaves the
            // reader on the next unread row.
            bool isEof = !reader.Read();
            while (!isEof)
            {
                socket = socketMap[reader["MDObj_ID"].AsInt];
                socket.PluginLoadCode(reader, ref isEof);
                // Uses indexer assignment rather than Add, so plugins already registered by an
                // earlier group for the same object are overwritten instead of throwing.
                foreach (PluginDefine plugin in socket.PluginList)
                    pluginMap[plugin.ID] = plugin;
            }

            reader.NextResult();
            isEof = !reader.Read();
            while (!isEof)
            {
                // The parameter's Plugin_ID must belong to a plugin loaded above. The loop ends
                // only through isEof, which LoadParams receives by reference.
                PluginDefine owner = pluginMap[reader["Plugin_ID"].AsInt];
                owner.LoadParams(reader, ref isEof);
            }

            List<SocketDefine> result = new List<SocketDefine>(socketMap.Count);
            foreach (SocketDefine item in socketMap.Values)
            {
                item.Init();
                result.Add(item);
            }
            // Sorting gives a stable ascending ID order, since dictionary enumeration order is not
            // relied on.
            result.Sort(new Comparison<SocketDefine>(SortByIDComparor));
            return result;
        }

        private static int SortByIDComparor(SocketDefine c1, SocketDefine c2)
        {
            // A negative result puts c1 first, for example IDs 3 and 8 give -5.
            return c1.ID - c2.ID;
        }
    }

    [Obsolete("use EntityOpenContext instead")]
    public class TGettingDataArgs : EventArgs
    {
        private System.Data.DataSet FDataSet;
        private System.Data.DataRow FMasterRow;
        private MDTable m_Table;
        private bool m_IsDone;
        public TGettingDataArgs(MDTable Table)
        {
            this.Table = Table;
        }

	    public TGettingDataArgs(MDTable Table, System.Data.DataRow masterRow)
            : this(Table)
	    {
            FMasterRow = masterRow;
	    }

        public System.Data.DataSet DataSet
        {
            get
            {
                return FDataSet;
            }
            set
            {
                FDataSet = value;
            }
        }
        public TWhereInfo WhereInfo
        {
            get
            {
                // Recomputed on every read by merging the table's QryInfo with FixQryInfo, so
                // Table must not be null.
                return TWhereInfo.Merge(Table.QryInfo, Table.FixQryInfo);
            }
        }
        public MDTable Table
        {
            get => m_Table;
            private set => m_Table = value;
        }
        public bool IsDone
        {
            get => m_IsDone;
            set => m_IsDone = value;
        }

        public System.Data.DataRow MasterRow
        {
            get
            {
                return FMasterRow;
            }
        }
    }

    public class TRowArgs : EventArgs
    {
        protected System.Data.DataRow FRow;
        private bool m_IsDone;
        // 有些事件可以自定义此处理过程
        public bool IsDone
        {
            get => m_IsDone;
            set => m_IsDone = value;
        }
        /// <summary>
        /// Only the row is stored, and IsDone starts false.
        /// </summary>
        public TRowArgs(System.Data.DataRow row)
        {
            FRow = row;
        }
        public System.Data.DataRow Row
        {
            get
            {
                return FRow;
            }
        }
    }

}
