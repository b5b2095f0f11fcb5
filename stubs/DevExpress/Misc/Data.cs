// Part of the stand-in for the DevExpress WinForms controls (not the real suite): data-related enums.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}

namespace DevExpress.Data.Filtering
{
    public enum FilterKind { Default }
}
