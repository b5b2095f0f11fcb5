/*
 * Save dialog that exposes the entered, trimmed name as ReportTitle.
 */
namespace Welroren.MDA.Report
{
    /// <summary>
    /// 选择保存的报表：输入新报表的标题
    /// </summary>
    public class ReportSaveForm : SaveDialogForm
    {
        public string ReportTitle
        {
            get { return ReportName; }
        }
    }
}
