/*
 * Subclasses BandedViewPrinting without changes and hides the class from the designer toolbox
 * through the ToolboxItem attribute.
 */
using DevExpress.XtraGrid.Frames;
using DevExpress.Utils;

namespace Welroren.MDA.Forms
{
    [System.ComponentModel.ToolboxItem(false)]
    public class MDBandedGridViewPrinting : BandedViewPrinting
    {
        public MDBandedGridViewPrinting()
            : base()
        {

        }
    }

}
