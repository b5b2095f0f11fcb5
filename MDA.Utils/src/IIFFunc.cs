/*
 * Registers the SQLite scalar iif(cond, a, b), which returns a when cond is null or converts to
 * true, and b otherwise.
 */
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    [SQLiteFunction(Name = "iif", Arguments = 3, FuncType = FunctionType.Scalar)]
    class IIFFunc : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] == null)
                return args[1];
            return TConvert.ToBoolean(args[0]) ? args[1] : args[2];
        }
    }
}
