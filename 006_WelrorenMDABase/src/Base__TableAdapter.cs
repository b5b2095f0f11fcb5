using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Welroren.MDA.Base
{
	#region TableAdapter
    public partial class Base__TableAdapter
    {
        /// <summary>
        /// Base Pk Add
        /// </summary>
        partial void InitAdapter()
        {
            if (pkColumn.PrimaryKey.Length == 0)
            {
                pkColumn.PrimaryKey = new System.Data.DataColumn[]
                {
                    pkColumn.ID,
                };
                pkColumn.ID.AutoIncrement = true;
                ((System.Data.DataRow)pkRow).AcceptChanges();
            }
        }
    }
	#endregion
}
