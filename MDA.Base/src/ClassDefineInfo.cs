/*
 * An immutable pair holding a class definition's Type and its ClassTypeDefine, both set only by
 * the constructor.
 */
using System;

namespace Welroren.MDA.Base
{
    public class ClassDefineInfo
    {
        ///<summary>
        ///  类定义的类型
        ///</summary>
        public Type ClassDefineine { get; private set; }

        ///<summary>
        ///  对象类型
        ///</summary>
        public ClassTypeDefine ClassType { get; private set; }

        public ClassDefineInfo(Type ClassDefineine, ClassTypeDefine ClassType)
        {
            this.ClassDefineine = ClassDefineine;
            this.ClassType = ClassType;
        }
    }
}
