/*
 * Registers the SQLite scalar roundtext, which rounds a number and returns it as grouped text with
 * a fixed count of decimal places.
 */
using System;
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    [SQLiteFunction(Name = "roundtext", Arguments = 2, FuncType = FunctionType.Scalar)]
    class RoundTextFunc : SQLiteFunctionEx
    {
        public override object Invoke(object[] args)
        {
            if (args[0] != null && !TConvert.IsNumeric(args[0]))
                return args[0];
            if (args[1] != null && !TConvert.IsInt(args[1]))
                return args[0];
            double value = TConvert.ToDouble(args[0]);
            int decimals = TConvert.ToInt(args[1]);
            if (decimals < 0) decimals = 0;
            value = Math.Round(value, decimals);
            // The format becomes N followed by 0 and the decimals, so 2 gives "N02", which means
            // precision 2: 1234.567 becomes "1,234.57" in an English culture.
            return value.ToString(string.Format("N0{0}", decimals));
        }

    }
}
