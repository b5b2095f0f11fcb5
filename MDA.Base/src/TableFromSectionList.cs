/*
 * Holds a table definition's from-sections. SortByNo orders them by Alias_No and renumbers them
 * from 1, so numbers 3, 7, 5 become 1, 2, 3 in sorted order.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class TableFromSectionList : NamedChildList<TableDefine, TableFromSection, Int32>
    {
        public TableFromSectionList(TableDefine Owner)
            : base(Owner)
        {
        }

        internal void SortByNo()
        {
            this.Sort(CompareByNo);
            int no = 0;
            foreach (TableFromSection f in this)
            {
                no++;
                f.AssignAlias_No(no);
            }
        }

        private static int CompareByNo(TableFromSection f1, TableFromSection f2)
        {
            return f1.Alias_No - f2.Alias_No;
        }
    }
}
