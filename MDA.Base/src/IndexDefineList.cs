/*
 * A named child list of IndexDefine items owned by a TableDefine; the parameterless constructor
 * leaves the owner null.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class IndexDefineList : NamedChildList<TableDefine ,IndexDefine,int>
    {
        public IndexDefineList()
            : base(null)
        {
        }

        public IndexDefineList(TableDefine Owner)
            : base(Owner)
        {
        }
    }
}
