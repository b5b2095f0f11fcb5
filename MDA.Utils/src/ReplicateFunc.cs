/*
 * Registers the SQLite scalar replicate, which repeats a string a given number of times through
 * TStringHelper.Replicate.
 */
using System.Data.SQLite;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// REPLICATE(c_expression,nTimes)
    /// 返回多个某字符串值的副本。
    /// c_expression     指定要复制的字符串表达式。
    /// nTimes 指定希望得到的c_expression值的个数。
    /// 如果nTimes值为0或负数，则REPLICATE()会返回空字符串。 如果nTimes值不是整数，则REPLICATE()会自动截去
    /// 示例:REPLICATE("A",3) A拷贝3份，则返回AAA
    /// </summary>
    [SQLiteFunction(Name = "replicate", Arguments = 2, FuncType = FunctionType.Scalar)]
    class ReplicateFunc : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            // A null string comes back as null, and a count that TConvert.IsInt rejects returns
            // the original first argument instead of repeating it.
            if (TConvert.IsNull(args[0]))
                return args[0];
            if (!TConvert.IsInt(args[1]))
                return args[0];
            string value = TConvert.ToString(args[0]);
            int times = TConvert.ToInt(args[1]);
            return TStringHelper.Replicate(value, times);
        }

    }
}
