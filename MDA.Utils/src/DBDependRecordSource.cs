/*
 * A record source defined only by its DatabaseType: field names pass through unchanged, GetWhere
 * asks the item to build its condition text with this source, and DoGetWhere never handles a
 * context itself.
 */
namespace Welroren.MDA.Utils
{
    public class DBDependRecordSource : IRecordSource
    {
        private DatabaseType fDatabaseType;
        
        public DBDependRecordSource(DatabaseType DatabaseType)
        {
            this.DatabaseType = DatabaseType;
        }

        public DatabaseType DatabaseType
        {
            get { return fDatabaseType; }
            private set { fDatabaseType = value; }
        }

        public string GetFieldName(string fieldName)
        {
            return fieldName;
        }

        public string GetWhere(TBaseWhereItem qryItem)
        {
            return qryItem.GetWhere(this);
        }

        public bool DoGetWhere(WhereBuildContext_New e)
        {
            return false;
        }

        /// <summary>
        /// Shared instance for DatabaseType.Filter.
        /// </summary>
        public static DBDependRecordSource FilterRecordSource = new DBDependRecordSource(DatabaseType.Filter);
    }
}
