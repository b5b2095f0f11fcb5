using System.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>表格带区</summary>
    public class MDGridBand : GridBand
    {
    }

    /// <summary>A banded view that names the bands added to it from its band menu.</summary>
    public interface IAddGridBand
    {
        string GetBandName();
    }

    /// <summary>A designer-edited object that reaches a field binding.</summary>
    public interface ISupportFieldBind
    {
        MDFieldBind FieldBind { get; }
    }

    /// <summary>A control whose editing area (in screen coordinates) a drop-down is placed by.</summary>
    public interface IEditRegion
    {
        Rectangle GetEditRegion();
    }
}
