using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base.Generator
{
    /// <summary>
    /// 实体中的表的字段的定义数据类
    /// <p>用于实体代码编写时生成生成方法使用</p>
    /// </summary>
    /// <remarks>
    /// 此类不提供公开的接口，只能实体编写时使用。
    /// </remarks>
    public class Base__FieldDefine
    {
        /// <summary>
        /// 构造函数 <see cref="Base__FieldDefine"/> class.
        /// </summary>
        public Base__FieldDefine()
        {

        }
    }
}
