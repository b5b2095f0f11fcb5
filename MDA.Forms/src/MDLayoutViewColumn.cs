namespace Welroren.MDA.Forms
{
    using DevExpress.XtraGrid.Columns;

    /// <summary>
    /// MD布局列 [层次:表现层,公开类,服务器,框架专有]
    /// </summary>
    public class MDLayoutViewColumn : LayoutViewColumn
    {
    }
}
