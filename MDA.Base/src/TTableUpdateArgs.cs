/*
 * Event arguments pairing an EntityUpdateContext with a Delta DataTable, both fixed at
 * construction and exposed read-only.
 */
using System;

namespace Welroren.MDA.Base
{
    using DataTable = System.Data.DataTable;
    public class TTableUpdateArgs : EventArgs
    {
        private DataTable FDelta;
        private EntityUpdateContext FApplyUpdateArgs;
        public TTableUpdateArgs(EntityUpdateContext args, DataTable delta)
        {
            FApplyUpdateArgs = args;
            FDelta = delta;
        }
        public DataTable Delta
        {
            get { return FDelta; }
        }
        public EntityUpdateContext ApplyUpdateArgs
        {
            get { return FApplyUpdateArgs; }
        }
    }

}
