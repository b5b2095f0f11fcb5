/*
 * Registers a one-argument SQLite scalar function that returns the byte count of its argument as
 * converted by TConvert.ToBinary, or 0 when that conversion yields null.
 */
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// DATALENGTH返回字段数据所占的字节数，主要用于判断是否存在Memo和Blob字段数据。
    /// 如果是字符型存储的数字返回0.
    /// eg.  DATALENGTH(FormData)  
    /// </summary>
    [SQLiteFunction(Name = "datalength", Arguments = 1, FuncType = FunctionType.Scalar)]
    class DatalengthFunc : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            byte[] value = TConvert.ToBinary(args[0]);
            return value == null ? 0 : value.Length;
        }
    }
}
