/*
 * Abstract base that leaves subclasses to turn a command definition into a bar item for a bar
 * manager, through both Build and Create.
 */
using Welroren.MDA.Core;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 命令生成器
    /// </summary>
    public abstract class BaseCommandBuilder : ICommandBuilder
    {
        #region ICommandBuilder 成员

        public abstract IBarItem Build(IBarManager manager, CommandDefine define);
        public abstract IBarItem Create(IBarManager manager, CommandDefine define);

        #endregion
    }
}
