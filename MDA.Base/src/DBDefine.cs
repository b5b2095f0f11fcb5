/*
 * Keeps a static cache of database definitions and resolves each one to a physical database name
 * and an open connection. The internal static Load reads each DataTable row through the instance
 * Load and stores it in the shared Provider, and Clear empties that cache, so lookups return
 * nothing useful before Load has run. RealDBName prefers the current session's section database,
 * then the name registered in AppDBDefine, then DB_Name. GetConnection combines the configured
 * UserDB connection string with that resolved name.
 */
namespace Welroren.MDA.Base
{
    using System;
    using System.Configuration;
    using Welroren.MDA.Utils;

    /// <summary>
    /// 数据库定义(mdDB)：DB_ID、库名和分区方式；实际库名来自场站(mymda_Section.DB_Name)或 mymda_AppDB
    /// </summary>
    [Serializable]
    public class DBDefine : BaseModalObject<int>
    {
        /// <summary>用户库(mymda_*)在配置文件中的连接串名</summary>
        public const string UserDBName = "UserDB";

        /// <summary>
        /// Reads DB_ID, DB_Name, SectionType_Code and Timestamp from the record. The record context
        /// decides what happens if a column is absent.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["DB_ID"].AsInt;
            DB_Name = reader["DB_Name"].AsString;
            // The integer is cast with no range check. An unknown code becomes an unnamed enum
            // value, which RealDBName treats like any value other than HasSection.
            SectionType_Code = (DBSectionTypeCode)reader["SectionType_Code"].AsInt;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

        public int DB_ID { get { return m_ID; } }
        public string DB_Name { get; private set; }
        public DBSectionTypeCode SectionType_Code { get; private set; }
        public override long Timestamp { get; set; }
        /// <summary>
        /// No and Name both alias DB_Name, so setting either one changes the fallback name used by
        /// RealDBName.
        /// </summary>
        public override string No { get { return DB_Name; } set { DB_Name = value; } }
        public override string Name { get { return DB_Name; } set { DB_Name = value; } }

        /// <summary>
        /// 实际数据库名：分场站的库取当前场站的库名，其他取 mymda_AppDB 中登记的库名，都没有时用 DB_Name
        /// </summary>
        public string RealDBName
        {
            get
            {
                // The section's name wins only for HasSection definitions while a session exists.
                // A missing section, or one with an empty DB_Name, falls through to the
                // AppDBDefine lookup.
                if (SectionType_Code == DBSectionTypeCode.HasSection && AppEnv.Current.Session != null)
                {
                    SectionDefine section = AppEnv.Current.Session.Section;
                    if (section != null && !string.IsNullOrEmpty(section.DB_Name))
                        return section.DB_Name;
                }
                // The lookup does not require the ID to exist. With DB_Name "X", no section, and
                // an AppDBDefine entry named "Y", the result is "Y"; with no entry or an empty
                // name, it is "X".
                AppDBDefine app = AppDBDefine.GetByID(ID, false);
                return app != null && !string.IsNullOrEmpty(app.Name) ? app.Name : DB_Name;
            }
        }

        #region static
        /// <summary>
        /// This dictionary is shared by all callers in the process. It is filled only by Load and
        /// emptied only by Clear.
        /// </summary>
        private static KeyNameDictionary<int, DBDefine> Provider = new KeyNameDictionary<int, DBDefine>();

        public static DBDefine GetByID(int DB_ID, bool checkExits)
        {
            return Provider.GetByID(DB_ID, checkExits);
        }

        public static DBDefine GetByName(string DBName, bool checkExits)
        {
            return Provider.GetByName(DBName, checkExits);
        }

        /// <summary>
        /// The result can change between calls for the same ID, because RealDBName depends on the
        /// current session's section.
        /// </summary>
        public static string GetDBRealName(int DB_ID)
        {
            return GetByID(DB_ID, true).RealDBName;
        }

        /// <summary>
        /// 按配置文件中的用户库连接串连接到该定义的实际数据库
        /// </summary>
        public static TConnection GetConnection(DBDefine define)
        {
            // Server and credentials come from the UserDB entry in the configuration. Only the
            // database name comes from the definition, and a missing entry raises MDAException.
            ConnectionStringSettings setting = AppEnv.Current.Config.ConnectionStrings.ConnectionStrings[UserDBName];
            if (setting == null)
                throw new MDAException("配置文件中没有数据库连接串 {0}", UserDBName);
            return new TConnection(DatabaseType.Default, setting.ConnectionString, define.RealDBName);
        }

        internal static void Load(System.Data.DataTable aTable)
        {
            foreach (System.Data.DataRow row in aTable.Rows)
            {
                DBDefine def = new DBDefine();
                def.Load(new RecEventContext(row));
                // Rows are stored by ID through the indexer, so a later row with the same DB_ID
                // replaces the earlier one. Entries absent from the table stay until Clear runs.
                Provider[def.ID] = def;
            }
        }

        internal static void Clear()
        {
            Provider.Clear();
        }
        #endregion
    }
}
