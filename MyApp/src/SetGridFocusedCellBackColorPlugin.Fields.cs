using System.Drawing;
using Welroren.MDA.Forms;

namespace MyApp
{
    /// <summary>The state of SetGridFocusedCellBackColorPlugin: its grid, the grid's view and the colours worked out on activation.</summary>
    public partial class SetGridFocusedCellBackColorPlugin
    {
        private MDGridControl gridControl;
        private MDGridView gridView;
        private Color backColor;
        private Color backColor2;
    }
}
