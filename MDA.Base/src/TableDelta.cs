/*
 * Holds one table's pending changes within a change set: the rows to update, the rows to delete,
 * the table's identity and the revision the changes start from. The back-reference to the owning
 * set is not serialized. A deserialized instance therefore has a null Set until AssignSet is
 * called.
 */
using System;
using System.Data;

namespace Welroren.MDA.Base
{    
    [Serializable]
    public class TableDelta
    {        
        /// <summary>
        /// Excluded from serialization; AssignSet restores it.
        /// </summary>
        [NonSerialized]
        private TableDeltaSet _Set;
        public TableDeltaSet Set
        {
            get { return this._Set; }
        }

        private DataTable updateTable;

        public DataTable UpdateTable
        {
            get { return updateTable; }
            set { updateTable = value; }
        }
        private DataTable deleteTable;

        public DataTable DeleteTable
        {
            get { return deleteTable; }
            set { deleteTable = value; }
        }

        private Guid table_UID;

        public Guid Table_UID
        {
            get { return table_UID; }
            set { table_UID = value; }
        }

        private int fromRevision;

        public int FromRevision
        {
            get { return fromRevision; }
            set { fromRevision = value; }
        }

        private string tableName;

        public string TableName
        {
            get { return tableName; }
            private set { tableName = value; }
        }

        /// <summary>
        /// Copies the name, identifier and starting revision from the table definition. The name
        /// can only be set here, while the other values can be changed later through their setters.
        /// </summary>
        public TableDelta(TableDeltaSet Set, RepositoryTableDefine define)
        {
            this._Set = Set;
            this.TableName = define.Table_Name;
            this.Table_UID = define.ID;
            this.FromRevision = define.FromRevision;                    
        }

        internal void AssignSet(TableDeltaSet Set)
        {
            this._Set = Set;
        }
        
    }
}
