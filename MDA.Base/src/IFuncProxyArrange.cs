namespace Welroren.MDA.Base
{
    //为何需要一个新的接口：以前修改功能放在 MDSvrProxy的 Update函数中
    //新的已经不用此函数，而是通过扩展的实现方式，既然有扩展的实现方式就应该有安排执行顺序的方式

    public interface IFuncProxyArrange
    {
        //这也是一个扩展插件方式
        void Arrange(MDFuncRunner sender);
    }
}
