/*
 * Registers a one-argument SQLite scalar function that returns the character count of its argument
 * after TConvert.ToString converts it.
 */
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    /// <summary>
    ///返回字符串的长度，只在SQLite有效。
    /// eg:LEN(FormData)
    /// </summary>
    [SQLiteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
    class LenFunc : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return TConvert.ToString(args[0]).Length;
        }
    }
}
