/*
 * Declares one data export call that takes DataExportArgs and returns bool.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 数据导出接口
    /// </summary>
    public interface IExportData
    {
        bool Export(DataExportArgs ExportArgs);
    }
}
