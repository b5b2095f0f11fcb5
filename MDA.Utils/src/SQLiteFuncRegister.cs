/*
 * Registers a set of custom function classes with System.Data.SQLite in one static call, so the
 * application's queries can use them.
 */
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    public class SQLiteFuncRegister
    {
        /// <summary>
        /// Call this before opening connections, because System.Data.SQLite binds registered
        /// functions to each connection when it opens.
        /// </summary>
        public static void RegSqliteFuncs()
        {
            SQLiteFunction.RegisterFunction(typeof(LenFunc));
            SQLiteFunction.RegisterFunction(typeof(IIFFunc));
            SQLiteFunction.RegisterFunction(typeof(PowerFunc));
            SQLiteFunction.RegisterFunction(typeof(ReplicateFunc));

            SQLiteFunction.RegisterFunction(typeof(RoundTextFunc));

            SQLiteFunction.RegisterFunction(typeof(DateDiffFunc));
            SQLiteFunction.RegisterFunction(typeof(DatalengthFunc));
        }
    }
}
