/*
 * Declares editing one MDField of a bind source, returning bool.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 多行文本编辑窗口接口
    /// </summary>
    public interface IMultilineTextForm
    {
        bool EditField(TBindSource source, MDField field);
    }
}
