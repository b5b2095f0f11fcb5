/*
 * Registers one SQLite scalar function under both names, power and pow, that raises the first
 * argument to the second with Math.Pow.
 */
using System;
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    [SQLiteFunction(Name = "power", Arguments = 2, FuncType = FunctionType.Scalar)]
    [SQLiteFunction(Name = "pow", Arguments = 2, FuncType = FunctionType.Scalar)]
    class PowerFunc : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            // Any non-null, non-numeric argument makes the call return the first argument
            // unchanged, so power('x', 2) gives 'x'.
            if (args[0] != null && !TConvert.IsNumeric(args[0]))
                return args[0];
            if (args[1] != null && !TConvert.IsNumeric(args[1]))
                return args[0];

            double m = TConvert.ToDouble(args[0]);
            double n = TConvert.ToDouble(args[1]);
            return Math.Pow(m, n);
        }
    }
}
