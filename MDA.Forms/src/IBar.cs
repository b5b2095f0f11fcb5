using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>命令条: a bar that carries its command definition and plugins like a bar item</summary>
    public interface IBar : IBarItem
    {
    }

    /// <summary>选项界面: a form that the main options form may show in its right panel</summary>
    public interface IOptionForm
    {
    }
}
