/*
 * Declares a row-copy capability, with CanCopyRow as a check and CopyRow doing the copy.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 复制行接口
    /// </summary>
    public interface ICopyRow
    {
        bool CanCopyRow();

        void CopyRow();
    }
}
