/*
 * Wraps an IRecContext record together with the TableDefine that describes it. BaseMDRecord
 * forwards every IRecContext member and indexer straight to the wrapped record and adds only
 * TDefine. Table_mdTable fixes the definition to the "mdTable" table and offers named accessors
 * for two of its fields.
 */
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    #region Record Implement

    public sealed class Table_mdTable : BaseMDRecord
    {
        /// <summary>
        /// The definition is found by name in the TableDefine registry, so the wrapped record is
        /// expected to belong to "mdTable".
        /// </summary>
        public Table_mdTable(IRecContext rec)
            : base(TableDefine.GetByName("mdTable",true), rec)
        {
        }


        public RecField Table_ID
        {
            // Field accessors resolve by name through the wrapped record on each call; Tabe_Name
            // reads the field named exactly "Tabe_Name".
            get { return this["Table_ID"]; }
        }

        public RecField Tabe_Name
        {
            get { return this["Tabe_Name"]; }
        }

    }
    /// <summary>
    /// Every IRecContext call is delegated to _Record, so values, children and details all live in
    /// the wrapped record; this wrapper holds no data of its own.
    /// </summary>
    public class BaseMDRecord:IRecContext
    {
        protected readonly IRecContext _Record;
        protected readonly TableDefine _Define;

        public BaseMDRecord(TableDefine Define, IRecContext rec)
        {
            _Record = rec;
            _Define = Define;
        }

        #region IRecContext
        public IRecContext Parent
        {
            get { return _Record.Parent; }
        }

        public object GetFieldValue(RecField Field)
        {
            return _Record.GetFieldValue(Field);
        }

        public void SetFieldValue(RecField Field, object value)
        {
            _Record.SetFieldValue(Field, value);
        }

        public int GetTableCount(string table_name)
        {
            return _Record.GetTableCount(table_name);
        }

        public RecContextList Children(string tableName)
        {
            return _Record.Children(tableName);
        }

        public void AddDetails(string tableName, IRecContext rec)
        {
            _Record.AddDetails(tableName, rec);
        }

        public List<string> ChildNames
        {
            get { return _Record.ChildNames; }
        }

        public string TableName
        {
            get { return _Record.TableName; }
        }

        public void AddDetails(string tableName, RecContextList list)
        {
            _Record.AddDetails(tableName, list);
        }

        public void AddDetails(string Name, DataView recs)
        {
            _Record.AddDetails(Name, recs);
        }

        #endregion 


        /// <summary>
        /// The definition given at construction; no member here checks that it matches the wrapped
        /// record's table.
        /// </summary>
        public TableDefine TDefine
        {
            get { return _Define; }
        }

        public RecField this[FieldDefine Field]
        {
            get
            {
                return _Record[Field];
            }
        }


        public RecField this[string fieldName]
        {
            get
            {
                return _Record[fieldName];
            }
        }

        public RecField this[int index]
        {
            get
            {
                return _Record[index];
            }
        }

        public RecField this[string tableName, string fieldName]
        {
            get
            {
                return _Record[tableName, fieldName];
            }
        }

        public IRecContext GetRec(string tableName)
        {
            return _Record.GetRec(tableName);
        }

        public bool HasField(string fieldName)
        {
            return _Record.HasField(fieldName);
        }

        public object Owner
        {
            get { return _Record.Owner; }
        }



    }
    #endregion
}
