/*
 * Declares Build and Create, both producing an IBarItem from a CommandDefine and a bar manager.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 菜单项构造器
    /// </summary>
    public interface ICommandBuilder
    {
        IBarItem Build(IBarManager manager, CommandDefine define);

        IBarItem Create(IBarManager manager, CommandDefine define);
    }
}
