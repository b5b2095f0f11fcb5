/*
 * Keeps a static lookup of database definitions keyed by database ID. Each definition is built
 * from one data row by reading its DB_ID, RealDB_Name and Timestamp columns. The static
 * constructor creates the lookup once, before the type is first used. It fills the lookup from the
 * mymda_AppDB table only when running client-side, so elsewhere the lookup stays empty until Load
 * is called. GetByID just passes the call on to the lookup.
 */
namespace Welroren.MDA.Base
{
    using System;
    using System.ServiceModel;

    using Welroren.MDA.Utils;
    using Welroren.MDA.Core;

    [Serializable]
    public class AppDBDefine : BaseModalObject<int>, ISupportName
    {
        public AppDBDefine()
        {            
        }

        /// <summary>
        /// Assumes the record has DB_ID, RealDB_Name and Timestamp columns; the ID goes straight
        /// into the inherited field.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            
            this.m_ID = reader["DB_ID"].AsInt;
            this.Name = reader["RealDB_Name"].AsString;
            this.Timestamp = reader["Timestamp"].AsTimestamp;
        }

        public override string Name
        {
            get { return this.m_Name; }
            set
            {
                this.m_Name = value;
            }
        }

        public override long Timestamp
        {
            get { return this.m_Timestamp; }
            set
            {
                this.m_Timestamp = value;
            }
        }

        private string m_Name;
        private long m_Timestamp;

        #region static

        private static KeyNameDictionary<int, AppDBDefine> km;

        public static KeyNameDictionary<int, AppDBDefine> Provider
        {
            get { return km; }
            private set { km = value; }
        }
        /// <summary>
        /// Provider is assigned before the client-side load because Load writes into it.
        /// </summary>
        static AppDBDefine()
        {
            Provider = new KeyNameDictionary<int, AppDBDefine>();
            if (AppConst.IsClientSide)
            {
                Load(DataService.GetTable("mymda_AppDB"));
            }
        }

        public static AppDBDefine GetByID(int DB_ID, bool checkExits)
        {
            return Provider.GetByID(DB_ID, checkExits);
        }

        /// <summary>
        /// Adds one definition per row, storing each one under its own ID.
        /// </summary>
        internal static void Load(System.Data.DataTable aTable)
        {            
            AppDBDefine def;
            foreach (System.Data.DataRow row in aTable.Rows)
            {
                def = new AppDBDefine();
                ((BaseModalObject<int>)def).Load(new RecEventContext(row));
                Provider[def.ID] = def;
            }
        }

        internal static void Clear()
        {
            if (Provider != null) Provider.Clear();
            Provider.Clear();
        }
        #endregion

        #region ISupportName Members

        /// <summary>
        /// Maps onto Name, so renaming through ISupportName and through Name changes the same
        /// value.
        /// </summary>
        public string ObjectName
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        #endregion
    }
}
