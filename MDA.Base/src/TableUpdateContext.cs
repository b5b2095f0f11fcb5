/*
 * Tracks one table's share of an entity save, drawing its changed rows from the entity's delta
 * DataSet by table name and filtering them by row state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Microsoft.Win32;
using System.ServiceModel;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base 
{
    public class TableUpdateContext : ParamContext
    {
        #region 속성

        /// <summary>
        /// Stays null until IDMapList is first read.
        /// </summary>
        private Dictionary<int, int> _IDMapList;

        private MDTableAdapter _Table;
        public MDTableAdapter Table
        {
            get => _Table;
            private set => _Table = value;
        }
        private EntityUpdateContext _EntityContext;
        public EntityUpdateContext EntityContext
        {
            get => _EntityContext;
            private set => _EntityContext = value;
        }
        private bool _Cancel;
        public bool Cancel
        {
            get => _Cancel;
            set => _Cancel = value;
        }


        private bool _IsDone;
        public bool IsDone
        {
            get => _IsDone;
            set => _IsDone = value;
        }

        public Dictionary<int, int> IDMapList
        {
            get
            {
                if (_IDMapList == null)
                    _IDMapList = new Dictionary<int, int>();

                return _IDMapList;
            }
        }

        public DataTable TableDelta
        {
            get
            {
                // The DataTableCollection indexer returns null when the delta has no table of this
                // name, and GetRows relies on that.
                return Delta.Tables[Table.TableName];
            }
        }

        public DataSet Delta
        {
            get
            {
                return EntityContext.Delta;
            }
        }

        #endregion

        public TableUpdateContext(MDTableAdapter owner, EntityUpdateContext EntityContext, ParamContext exParam)
            : base(owner, exParam, ParamDirection.All)
        {
            this.Table = owner;
            this.EntityContext = EntityContext;
            // Errors recorded for this table go to the entity context's list.
            this.Errors = EntityContext.Errors;
        }

        public DataRow[] GetRows(TUpdateKind state)
        {
            DataTable dtb = this.TableDelta;

            // Callers get null, not an empty array, when the delta lacks this table.
            if (dtb == null)
                return null;

            DataViewRowState vstate = DBHelper.UpdToRowState(state);

            // With no filter or sort, Select returns every row whose state matches the one mapped
            // from the update kind.
            return dtb.Select(null, null, vstate);
        }
    }
}
