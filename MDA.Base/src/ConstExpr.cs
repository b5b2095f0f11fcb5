/*
 * Wraps a fixed value as an expression: GetValue returns the value given to the constructor and
 * ignores both the sender and the context, and IsConst reports true.
 */
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 常数表达式
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ConstExpr<T, C> : BaseExpr<T, C>
    {
        /// <summary>
        /// 指定的值
        /// </summary>
        public T Value { get; private set; }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="Value"></param>
        public ConstExpr(T Value)
        {
            this.Value = Value;
        }

        /// <summary>
        /// 获取表达式的值
        /// </summary>
        /// <returns></returns>
        public override T GetValue(object sender, C e)
        {
            return Value;
        }
        public override bool IsConst
        {
            get { return true; }
        }

        public override string ToString()
        {
            // Produces the two type arguments' names followed by the stored value's text.
            return string.Format("ConstExpr<{0},{1}>:{2}", typeof(T), typeof(C), Value);
        }
    }
}
