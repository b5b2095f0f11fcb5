/*
 * Describes one versioned table definition: Load fills its identity, revision range, name, title,
 * hash and timestamp from a record, and VersionTableDefineBuilder adds its field definitions to
 * Fields afterwards. Instances are looked up through the static Provider, which uses the builder's
 * shared factory. The internal Get*Fields methods walk Fields in list order and build SQL text
 * around the given table aliases. Their column order therefore follows ReorderField's sort only
 * after it has run.
 */
using System;
using System.Text;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class RepositoryTableDefine : BaseModalObject<Guid>, IDisposable
    {
        public const int MaxRevision = int.MaxValue;
        [NonSerialized]
        public string _KeyFieldName;

        public RepositoryTableDefine()
        {
            // Fields exists from construction onward because Load fills only the scalar columns.
            // Field definitions are added to this list separately.
            Fields = new RepositoryFieldDefineList(this);
        }

        public override void Load(IRecContext record)
        {
            // The table's identity comes from the Table_UID column and is stored in the base ID,
            // which VersionTable_ID also exposes.
            m_ID = record["Table_UID"].AsGuid;
            Software_ID = record["Software_UID"].AsGuid;
            ToRevision = record["ToRevision"].AsInt;
            FromRevision = record["FromRevision"].AsInt;
            Table_Name = record["Table_Name"].AsString;
            Table_Title = record["Table_Title"].AsString;
            MD5HashCode = record["MD5HashCode"].AsGuid;
            Timestamp = record["Timestamp"].AsTimestamp;
        }

        private Guid m_Software_ID;
        public Guid Software_ID
        {
            get => m_Software_ID;
            set => m_Software_ID = value;
        }
        private int m_ToRevision;
        public int ToRevision
        {
            get => m_ToRevision;
            set => m_ToRevision = value;
        }

        /// <summary>
        /// Another name for the base m_ID, so setting it changes the object's identity.
        /// </summary>
        public Guid VersionTable_ID
        { 
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        private int m_FromRevision;
        public int FromRevision
        {
            get => m_FromRevision;
            set => m_FromRevision = value;
        }
        private string m_Table_Name;
        public string Table_Name
        {
            get => m_Table_Name;
            set => m_Table_Name = value;
        }
        private string m_Table_Title;
        public string Table_Title
        {
            get => m_Table_Title;
            set => m_Table_Title = value;
        }
        private Guid m_MD5HashCode;
        public Guid MD5HashCode
        {
            get => m_MD5HashCode;
            set => m_MD5HashCode = value;
        }
        private long m_Timestamp;
        public override long Timestamp
        {
            get => m_Timestamp;
            set => m_Timestamp = value;
        }

        private RepositoryFieldDefineList m_Fields;
        public RepositoryFieldDefineList Fields
        {
            get => m_Fields;
            private set => m_Fields = value;
        }
        public string KeyFieldNames
        {
            get 
            {
                // The scan runs only while the cache is null. Once a key field is found the value
                // sticks, even if Fields changes later. With no key field it stays null and the
                // scan repeats on every read.
                if (_KeyFieldName == null)
                {
                    foreach(RepositoryFieldDefine f in Fields)
                    {
                        if(f.IsKeyFlag)
                        {
                            // Each key field overwrites the previous one, so with several key
                            // fields the last one in list order is kept.
                            _KeyFieldName = f.Field_Name;
                        }
                    }
                }
                return _KeyFieldName;
            }
        }

        public string RepositoryTable_Name
        {
            get
            { 
                // For example, Table_Name "Order" with FromRevision 3 gives "Order_Repository_3".
                return string.Format("{0}_Repository_{1}", this.Table_Name, this.FromRevision);
            }
        }
        public string DeleteTable_Name
        {
            get
            {
                // For example, "Order" gives "Order__Delete", with two underscores.
                return string.Format("{0}__Delete", this.Table_Name);
            }
        }
        /// <summary>
        /// No and Name both read and write Table_Name, so setting either one renames the table.
        /// </summary>
        public override string No
        {
            get
            {
                return Table_Name;
            }
            set
            {
                Table_Name = value;
            }
        }

        public override string Name
        {
            get
            {
                return Table_Name;
            }
            set
            {
                Table_Name = value;
            }
        }

        #region IDisposable 成员
        public void Dispose()
        {
        }
        #endregion

        public static IProvider<Guid> Provider
        {
            get
            {
                return VersionTableDefineBuilder.Current.Factory;
            }
        }
        public static RepositoryTableDefine GetByID(Guid VersionTable_ID)
        {
            // Passes true as the provider's second indexer argument.
            return (RepositoryTableDefine)(Provider[VersionTable_ID, true]);
        }
        public static RepositoryTableDefine GetByID(Guid VersionTable_ID, bool checkExits)
        {
            return (RepositoryTableDefine)(Provider[VersionTable_ID, checkExits]);
        }
        public static RepositoryTableDefine GetByName(String VersionTableName, bool checkExits)
        {
            // Uses the provider's string indexer, so the lookup is by table name instead of by ID.
            return (RepositoryTableDefine)(Provider[VersionTableName, checkExits]);
        }


        /// <summary>
        /// Builds a condition that is true when any saved non-key field differs between the two
        /// aliases. Null against non-null counts as a difference, and two nulls count as equal.
        /// Terms are joined by " or " plus a line break. If there is no such field, the result is
        /// an empty string.
        /// </summary>
        internal string GetCompareFields(string alias1, string alias2)
        {
            StringBuilder result = new StringBuilder();
            bool first = true;
            foreach (RepositoryFieldDefine field in Fields)
            {
                if (field.IsKeyFlag)
                    continue;
                if (!field.IsNeedSave)
                    continue;
                if (!first)
                    result.AppendLine(" or ");
                // For aliases a, b and field Qty this gives: ((a.Qty is null and b.Qty is not
                // null) or (a.Qty is not null and b.Qty is null) or (a.Qty is not null and b.Qty
                // is not null and a.Qty <> b.Qty)).
                result.Append(string.Format("(({0}.{2} is null and {1}.{2} is not null) or ({0}.{2} is not null and {1}.{2} is null) or ({0}.{2} is not null and {1}.{2} is not null and {0}.{2} <> {1}.{2}))", alias1, alias2, field.Field_Name));
                first = false;
            }
            return result.ToString();
        }

        /// <summary>
        /// Matches the two aliases on every key field, whether or not it is saved. For example,
        /// keys ID and Ver give "a.ID=b.ID and a.Ver=b.Ver" on one line.
        /// </summary>
        internal string GetJoinFields(string alias1, string alias2)
        {
            StringBuilder result = new StringBuilder();
            bool first = true;
            foreach (RepositoryFieldDefine field in Fields)
            {
                if (!field.IsKeyFlag)
                    continue;
                if (!first)
                    result.Append(" and ");
                result.Append(alias1);
                result.Append(".");
                result.Append(field.Field_Name);
                result.Append("=");
                result.Append(alias2);
                result.Append(".");
                result.Append(field.Field_Name);
                first = false;
            }
            return result.ToString();
        }

        /// <summary>
        /// Builds an assignment list, one line per saved non-key field, such as "a.Qty=b.Qty,"
        /// followed by the next line. The string is returned typed as object.
        /// </summary>
        internal object GetUpdateFields(string alias1, string alias2)
        {
            StringBuilder result = new StringBuilder();
            bool first = true;
            foreach (RepositoryFieldDefine field in Fields)
            {
                if (field.IsKeyFlag)
                    continue;
                if (!field.IsNeedSave)
                    continue;
                if (!first)
                    result.AppendLine(",");
                result.Append(alias1);
                result.Append(".");
                result.Append(field.Field_Name);
                result.Append("=");
                result.Append(alias2);
                result.Append(".");
                result.Append(field.Field_Name);
                first = false;
            }
            return result.ToString();
        }

        /// <summary>
        /// Lists every saved field, keys included, one per line with commas. A null or empty alias
        /// gives bare names; otherwise each name gets the "alias." prefix.
        /// </summary>
        internal object GetFields(String alias)
        {
            StringBuilder result = new StringBuilder();
            bool first = true;
            bool autoAddSplit = !String.IsNullOrEmpty(alias);

            foreach (RepositoryFieldDefine field in Fields)
            {
                if (!field.IsNeedSave)
                    continue;
                if (!first)
                    result.AppendLine(",");
                result.Append(alias);
                if (autoAddSplit)
                    result.Append('.');
                result.Append(field.Field_Name);
                first = false;
            }
            return result.ToString();
        }
        /// <summary>
        /// Lists every key field regardless of IsNeedSave, with the same alias rule and separators
        /// as GetFields.
        /// </summary>
        internal string GetKeyFields(String alias)
        {
            StringBuilder result = new StringBuilder();
            bool first = true;
            bool autoAddSplit = !String.IsNullOrEmpty(alias);

            foreach (RepositoryFieldDefine field in Fields)
            {
                if (!field.IsKeyFlag)
                    continue;
                if (!first)
                    result.AppendLine(",");
                result.Append(alias);
                if (autoAddSplit)
                    result.Append('.');
                result.Append(field.Field_Name);
                first = false;
            }
            return result.ToString();
        }

        internal void ReorderField()
        {
            // Sorts Fields in place. This changes the column order of every Get*Fields result
            // produced after it.
            Fields.Sort(CompareFieldByNo);
        }
        private static int CompareFieldByNo(RepositoryFieldDefine f1, RepositoryFieldDefine f2)
        {
            // Sorts by Field_No ascending. For example, 2 against 5 gives -3, so the first field
            // comes first. Equal numbers fall back to a case-insensitive name comparison.
            if ((f1.Field_No - f2.Field_No) != 0)
                return f1.Field_No - f2.Field_No;
            else
                return String.Compare(f1.Field_Name, f2.Field_Name, true);
        }
    }
}
