/*
 * A list of MDTable that can also look a table up by name, and optionally records the
 * MDEntityClient that owns it.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    /// <summary>实体中的 MDTable 列表, 可按表名取表</summary>
    public class MDTableList : List<MDTable>
    {
        public MDTableList()
        {
        }

        public MDTableList(MDEntityClient owner)
        {
            Owner = owner;
        }

        public MDEntityClient Owner { get; private set; }

        /// <summary>
        /// The lookup scans the list in order, ignoring case, and returns the first match, so of
        /// "Orders" and "ORDERS" the earlier one wins; it returns null when no table matches.
        /// </summary>
        public MDTable this[string tableName]
        {
            get
            {
                foreach (MDTable table in this)
                {
                    if (string.Equals(table.TableName, tableName, StringComparison.OrdinalIgnoreCase))
                        return table;
                }
                return null;
            }
        }
    }
}
