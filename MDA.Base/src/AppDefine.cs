/*
 * Keeps a process-wide catalogue of application definitions loaded from data rows, tracks which
 * one is current, and moves an application's model data between a database and a compressed file.
 * Init fills the static Provider cache, which GetByID, GetByNo and Current all read, so it has to
 * run before any lookup. AssignCurrent sets the current ID and drops the cached instance, so
 * Current resolves it again from Provider. ExportModel writes one serialized file per qualifying
 * table into a temporary directory and compresses it. ImportModel unpacks such an archive and
 * replaces the matching rows inside a single transaction.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;

using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class AppDefine : BaseModalObject<int>
    {
        #region ¼ÆËãÊôÐÔ
        /// <summary>
        /// Fixed application IDs; MDABase_App_ID (2) is also the ID for which ExportModel exports
        /// tables that have no App_ID column.
        /// </summary>
        public const int MDAEngine_App_ID = 1;
        public const int MDABase_App_ID = 2;
        public const int MDASupport_App_ID = 3;
        public const int MDAStudio_App_ID = 9;
        public const int MyApp_App_ID = 10;
        /// <summary>
        /// Cached instance behind Current; null means it is looked up again from Provider on the
        /// next read.
        /// </summary>
        public static AppDefine _Current;
        /// <summary>
        /// ID used by Current; it stays 0 until AssignCurrent is called.
        /// </summary>
        private static int _CurrentID = 0;
        #endregion


        #region ³ÖÓÐ×Ö¶Î
        private string m_Name;
        private string m_Title;
        private string m_Remark;

        // Timestamp
        private long m_Timestamp;
        #endregion

        #region »º³åÊôÐÔ
        /// <summary>
        /// Static lookup indexed by ID and, through GetByNo, by name; every caller in the process
        /// shares it.
        /// </summary>
        public static KeyNameDictionary<int, AppDefine> Provider = new KeyNameDictionary<int, AppDefine>();
        #endregion

        /// <summary>
        /// Replaces Provider with a fresh dictionary and loads one AppDefine per row, so a later
        /// row with the same App_ID overwrites an earlier one. _Current is not cleared here, so an
        /// instance read through Current before a reload is still returned until AssignCurrent
        /// runs.
        /// </summary>
        public static void Init(DataTable aTable)
        {
            Provider = new KeyNameDictionary<int, AppDefine>();

            AppDefine Item;
            foreach (DataRow R in aTable.Rows)
            {
                Item = new AppDefine();
                Item.Load(new RecEventContext(R));
                Provider[Item.ID] = Item;
            }
        }

        public static AppDefine GetByID(int App_ID)
        {
            // Passes true as the check flag of the Provider indexer.
            return Provider[App_ID, true];
        }

        public static AppDefine GetByID(int App_ID, bool checkExits)
        {
            return Provider[App_ID, checkExits];
        }

        public static AppDefine GetByNo(string AppName)
        {
            return Provider[AppName];
        }

        public static AppDefine GetByNo(string AppName, bool checkExits)
        {
            return Provider[AppName, checkExits];
        }

        /// <summary>
        /// Picks the client or the server assembly ID and resolves it with the check flag set;
        /// GetAssenbly does the same lookup publicly.
        /// </summary>
        internal AssemblyDefine GetAssemblyDefine(bool IsClient)
        {
            if (IsClient)
                return AssemblyDefine.GetByID(ClientDll_ID, true);
            else
                return AssemblyDefine.GetByID(ServerDll_ID, true);
        }

        #region ¼ÆËãÊôÐÔ

        /// <summary>
        /// Copies each column of the row into the matching property; DesignDoc is not read here and
        /// keeps its previous value.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["App_ID"].AsInt;
            Name = reader["App_Name"].AsString;
            Title = reader["App_Title"].AsString;
            ClientDll_ID = reader["ClientDll_ID"].AsInt;
            ServerDll_ID = reader["ServerDll_ID"].AsInt;
            WorkbenchForm_ID = reader["WorkbenchForm_ID"].AsInt;
            MainMenuForm_ID = reader["MainMenuForm_ID"].AsInt;
            CommDll_ID = reader["CommDll_ID"].AsInt;
            Vendor_UID = reader["Vendor_UID"].AsGuid;
            UUID = reader["UUID"].AsGuid;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

        /// <summary>
        /// WorkbenchForm_ID
        /// </summary>
        public int WorkbenchForm_ID { get; private set; }


        /// <summary>
        /// MainMenuForm_ID
        /// </summary>
        public int MainMenuForm_ID { get; private set; }

        public static int CurrentID
        {
            get
            {
                return _CurrentID;
            }
        }

        /// <summary>
        /// Throws MDAException when the archive is missing, before any temporary directory or
        /// transaction is created.
        /// </summary>
        public void ImportModel(TConnection conn, string FromFileName)
        {

            if (!File.Exists(FromFileName))
                throw new MDAException("导入文件 {0} 不存在", FromFileName);
            string BakName = PathService.GetTempDirectory();
            // Unpacks the archive into a fresh temporary directory, which every exit path below
            // deletes.
            SevenZip.ExtractFiles(FromFileName, BakName);

            // The disable call runs inside the transaction, so if it fails the transaction is
            // rolled back and the temporary directory removed before the exception is rethrown.
            conn.BeginTransaction();
            try
            {
                DBHelper.ExecuteNonQuery(conn, "exec mymda_triggerFK_Set '%','disable',0");
            }
            catch
            {
                conn.RollbackTransaction();
                System.IO.Directory.Delete(BakName, true);
                throw;
            }
            DirectoryInfo di = new DirectoryInfo(BakName);
            // Each .Table file holds a SerializTable written by ExportModel. Its WhereStr limits
            // the delete to the rows that file replaces, for example App_ID=10 for application 10,
            // while an empty WhereStr empties the whole table before the bulk insert.
            foreach (FileInfo fi in di.GetFiles("*.Table"))
            {
                try
                {
                    SerializTable SerTable = TUtility.DeserializeBin(fi.FullName) as SerializTable;
                    string Sql = "";
                    if (!string.IsNullOrEmpty(SerTable.WhereStr))
                        Sql = string.Format("delete  from {0} where {1}", SerTable.TableName, SerTable.WhereStr);
                    else
                        Sql = string.Format("delete from {0}", SerTable.TableName);
                    DBHelper.ExecuteTable(conn, Sql);
                    conn.BulkInsert(SerTable.Table, SerTable.TableName);
                }
                catch (Exception ex)
                {
                    // A failure on any file rolls back every table already loaded in this
                    // transaction and deletes the temporary directory before rethrowing.
                    conn.RollbackTransaction();
                    System.IO.Directory.Delete(BakName, true);
                    throw ex;
                }
            }
            // The enable call and the commit run only after every file has loaded, so the import
            // is applied all or nothing.
            DBHelper.ExecuteNonQuery(conn, "exec mymda_triggerFK_Set '%','enable',0");
            conn.CommitTransaction();

            System.IO.Directory.Delete(BakName, true);
        }

        /// <summary>
        /// Exports each user table whose name does not start with mymda_ into a temporary
        /// directory, then compresses that directory into ToFileName.
        /// </summary>
        public void ExportModel(TConnection conn, string ToFileName)
        {
            string BakName = PathService.GetTempDirectory();
            int intNo = 1;
            DataTable dt = DBHelper.ExecuteTable(conn, "select Object_ID,Name from sys.Tables where Type='U'");

            foreach (DataRow dr in dt.Rows)
            {
                string tableName = TConvert.ToString(dr[1]);
                if (tableName.StartsWith("mymda_")) continue;
                var tableId = TConvert.ToInt(dr[0]);
                var table = new SerializTable();

                string Sql;
                // A nonzero Object_ID means the table has an App_ID column. Only this
                // application's rows are then exported, and the same filter is stored for the
                // delete during import.
                if (TConvert.ToInt(DBHelper.ExecuteScalar(conn, "select Object_ID from sys.columns where Object_ID ={0} and Name ='App_ID'", tableId)) != 0)
                {
                    // The doubled braces leave a {0} placeholder in the SQL, which ExecuteTable
                    // fills with ID.
                    Sql = string.Format("select * from {0} where App_ID = {{0}}", tableName);
                    table.WhereStr = "App_ID=" + ID;
                }
                else if (ID == 2)
                {
                    // Tables without an App_ID column are exported whole only for application 2;
                    // for any other application they are skipped.
                    Sql = string.Format("select * from {0}", tableName, ID);
                    table.WhereStr = "";
                }
                else continue;

                DataTable ret = DBHelper.ExecuteTable(conn, Sql, ID);
                DataTable keydt = DBHelper.ExecuteTable(conn, "exec sp_pkeys {0}", tableName);//判断是否有主键
                // Tables for which sp_pkeys returns no rows are left out of the archive.
                if (keydt.Rows.Count < 1)
                {
                    continue;
                }

                ret.TableName = tableName;
                // File names get a three-digit prefix that advances by 2, and only for written
                // tables: for example 001Orders, then 003Items. Skipped tables do not move the
                // counter.
                string fullname = Path.Combine(BakName, intNo.ToString("d3") + tableName);
                intNo = intNo + 2;
                table.TableName = tableName;
                table.Table = ret;
                TUtility.SerializeBin(table, fullname + ".Table");

            }
            SevenZip.CompressDirectory(BakName, ToFileName);
            System.IO.Directory.Delete(BakName, true);
        }

        /// <summary>
        /// Resolves CurrentID through Provider on first use, with the check flag set, and caches
        /// the result in _Current.
        /// </summary>
        public static AppDefine Current
        {
            get
            {
                if (_Current == null)
                    _Current = Provider[CurrentID, true];
                return _Current;
            }
        }

        /// <summary>
        /// Clearing _Current makes the next read of Current look up the new ID.
        /// </summary>
        public static void AssignCurrent(int AppID)
        {
            _CurrentID = AppID;
            _Current = null;
        }

        public string AppName
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        public AssemblyDefine GetAssenbly(bool isForClient)
        {
            if (isForClient)
                return AssemblyDefine.GetByID(this.ClientDll_ID, true);
            else
                return AssemblyDefine.GetByID(this.ServerDll_ID, true);
        }

        /// <summary>
        /// ClientDll_ID
        /// </summary>
        public int ClientDll_ID
        {
            get;
            private set;
        }

        /// <summary>
        /// ServerDll_ID
        /// </summary>
        public int ServerDll_ID
        {
            get;
            private set;
        }

        /// <summary>
        /// CommDll_ID
        /// </summary>
        public int CommDll_ID
        {
            get;
            private set;
        }

        /// <summary>
        /// Vendor_UID
        /// </summary>
        public Guid Vendor_UID
        {
            get;
            private set;
        }

        public Guid UUID
        {
            get;
            set;
        }

        /// <summary>
        /// No, Name and AppName all read and write the same m_Name field.
        /// </summary>
        public override string No
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public override string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public override long Timestamp
        {
            get
            {
                return m_Timestamp;
            }
            set
            {
                m_Timestamp = value;
            }
        }

        public string Title
        {
            get
            {
                return m_Title;
            }
            set
            {
                m_Title = value;
            }
        }

        /// <summary>
        /// Backed by m_Remark, which Load does not set.
        /// </summary>
        public string DesignDoc
        {
            get
            {
                return m_Remark;
            }
            set
            {
                m_Remark = value;
            }
        }
        #endregion

    }
}
