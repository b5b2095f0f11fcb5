/*
 * Declares one parameterless Init method, separate from any constructor.
 */
namespace Welroren.MDA.Base
{
    //当不支持默认构造函数的时候就用这个接口
    /// <summary>支持实例化后的Init方法
    /// 
    /// </summary>
    public interface ISupportInit
    {
        void Init();
    }
}
