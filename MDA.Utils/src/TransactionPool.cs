/*
 * Counts Begin calls on one shared transaction: the first Begin opens it on the connection, each
 * Commit lowers the count, and only the Commit that reaches zero commits. For example, Begin,
 * Begin, Commit leaves level 1 with nothing committed, and a second Commit commits. Rollback at
 * any depth rolls back and resets, and Dispose rolls back, so leaving a using block without the
 * outermost Commit undoes the work.
 */
using System;
using System.Data.Common;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 事务池: nested Begin/Commit pairs on one connection share one database transaction,
    /// which is committed by the outermost Commit; a Rollback ends it at once.
    /// </summary>
    public class TransactionPool : IDisposable
    {
        private readonly TConnection FConnection;
        private DbTransaction FTransaction;
        private int FLevel;

        public TransactionPool(TConnection connection)
        {
            FConnection = connection;
        }

        public DbTransaction Transaction
        {
            get { return FTransaction; }
        }

        public DbTransaction Begin()
        {
            if (FTransaction == null)
                FTransaction = FConnection.DBConnection.BeginTransaction();
            FLevel++;
            return FTransaction;
        }

        public void Commit()
        {
            if (FTransaction == null)
                return;
            if (--FLevel > 0)
                return;
            FTransaction.Commit();
            Close();
        }

        public void Rollback()
        {
            if (FTransaction == null)
                return;
            FTransaction.Rollback();
            Close();
        }

        private void Close()
        {
            FTransaction.Dispose();
            FTransaction = null;
            FLevel = 0;
        }

        public void Dispose()
        {
            Rollback();
        }
    }
}
