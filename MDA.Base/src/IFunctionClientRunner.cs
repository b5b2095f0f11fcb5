namespace Welroren.MDA.Base
{
    /// <summary>
    /// 客户端功能调用器
    /// </summary>
    public interface IFunctionClientRunner
    {
        /// <summary>
        /// 当前功能调用的拥有者
        /// </summary>
        MDFunctionClient Owner { get; set; }

        /// <summary>
        /// 功能的执行过程
        /// </summary>
        void Run();
    }
}
