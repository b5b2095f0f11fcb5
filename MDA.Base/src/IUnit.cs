/*
 * Declares the UI unit contract, which is one read-write IEditWrapper reference.
 */
namespace Welroren.MDA.Base
{
    /// <summary>界面唯一接口
    /// 
    /// </summary>
    public interface IUnit
    {
        //作为IUnit编辑器MD化对象引用属性
        IEditWrapper EditWrapper
        {
            get; set;
        }
    }
}
