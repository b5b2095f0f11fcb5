/*
 * Paints grid cells and row indicators for plain and banded grid views with the same two
 * overrides. For numeric fields edited through the MD text box whose icon style is not Text, the
 * cell value is turned into an image index before the base class draws the cell. The grid's enum
 * icon mapping is used when one exists. Indicator drawing first tops up the indicator image
 * collection from the default indicator images, then builds the indicator arguments and draws them
 * through the core routine.
 */
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using System.Drawing.Drawing2D;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using System.Data;

namespace Welroren.MDA.Forms
{
    public class MDGridPainter : GridPainter
    {
          public MDGridPainter(GridView view)
            : base(view)
        {
        }

          protected override void DrawCellEdit(GridViewDrawArgs e, BaseEditViewInfo editInfo, GridCellInfo cell, AppearanceObject appearance, bool isSelectedCell)
          {
              // A null row skips the icon logic below, and the cell is drawn as usual.
              DataRow row = this.View.GetDataRow(cell.RowHandle);
              MDGridControl grid = this.View.GridControl as MDGridControl;
              string fieldName = cell.Column.FieldName;

              // The field lookup needs an MDGridControl with a bound table that defines this
              // column's field name; any other grid is drawn unchanged.
              if (grid != null && grid.Table != null && grid.Table.Fields.Contains(fieldName))
              {
                  MDField fld = grid.Table.Fields[fieldName];
                  if (row != null && fld != null && TConvert.IsNumeric(fld.DataType) && editInfo is MDTextBoxViewInfo)
                  {
                      MDTextBoxViewInfo ti = editInfo as MDTextBoxViewInfo;
                      // The icon index is set only when the repository item's PaintIconStyle is
                      // something other than Text.
                      if ((ti.Item as MDRepositoryItemTextBox).PaintIconStyle != EPaintIconStyle.Text)
                      {
                          int val = TConvert.ToInt(row[fieldName]);
                          if (grid != null)
                          {
                              // GetEnumIconIndex maps the stored value to an icon, and -1 means
                              // there is no mapping, so the value itself becomes the image index.
                              // For example, a value of 3 with no mapping shows image 3, while a
                              // mapping that returns 5 shows image 5.
                              int index = grid.GetEnumIconIndex(fld, val);
                              if (index == -1)
                                  ti.ImageIndex = val;
                              else
                                  ti.ImageIndex = index;
                          }
                      }
                  }
              }
        
              // The image index is set on the view info before this call so that the base painter
              // draws with it.
              base.DrawCellEdit(e, editInfo, cell, appearance, isSelectedCell);
          }
          protected override void DrawIndicator(GridViewDrawArgs e, Rectangle r, int rowHandle, int imageIndex, DevExpress.Utils.AppearanceObject appearance, IndicatorKind kind, HeaderObjectInfoArgs columnInfo)
          {
              // When no appearance is supplied, a clone of the view's header panel paint
              // appearance is used.
              appearance = appearance == null ? e.ViewInfo.PaintAppearance.HeaderPanel.Clone() as AppearanceObject : appearance;
              object imgs = ElementsPainter.GetIndicatorImages(GridPainter.Indicator);
              ImageCollection collection = imgs as ImageCollection;
              if (collection != null)
              {
                  // Appends every image the default indicator holds beyond the current
                  // collection's count, so indexes valid there also resolve here. For example, 5
                  // images against 7 adds the images at 5 and 6.
                  for (int i = collection.Images.Count; i < GridPainter.Indicator.Images.Count; i++)
                      collection.AddImage(GridPainter.Indicator.Images[i]);
              }
              IndicatorObjectInfoArgs indicatorInfo = new IndicatorObjectInfoArgs(r, appearance, imgs, imageIndex, kind);
              // The top-most flag is copied from the column header info when one is given.
              if (columnInfo != null) indicatorInfo.IsTopMost = columnInfo.IsTopMost;

              this.DrawIndicatorCore(e, indicatorInfo, rowHandle, kind);
          }
    }
    #region BandedGridPainter
    /// <summary>
    /// Applies the same cell icon and indicator drawing as MDGridPainter to banded grid views.
    /// </summary>
    public class MDBandedGridPainter : BandedGridPainter
    {
        public MDBandedGridPainter(BandedGridView view) : base(view) { }
        protected override void DrawCellEdit(GridViewDrawArgs e, BaseEditViewInfo editInfo, GridCellInfo cell, AppearanceObject appearance, bool isSelectedCell)
        {
            DataRow row = this.View.GetDataRow(cell.RowHandle);
            MDGridControl grid = this.View.GridControl as MDGridControl;
            string fieldName = cell.Column.FieldName;

            if (grid != null && grid.Table != null && grid.Table.Fields.Contains(fieldName))
            {
                MDField fld = grid.Table.Fields[fieldName];
                if (row != null && fld != null && TConvert.IsNumeric(fld.DataType) && editInfo is MDTextBoxViewInfo)
                {
                    MDTextBoxViewInfo ti = editInfo as MDTextBoxViewInfo;
                    if ((ti.Item as MDRepositoryItemTextBox).PaintIconStyle != EPaintIconStyle.Text)
                    {
                        int val = TConvert.ToInt(row[fieldName]);
                        if (grid != null)
                        {
                            int index = grid.GetEnumIconIndex(fld, val);
                            if (index == -1)
                                ti.ImageIndex = val;
                            else
                                ti.ImageIndex = index;
                        }
                    }
                }
            }

            base.DrawCellEdit(e, editInfo, cell, appearance, isSelectedCell);
        }
        protected override void DrawIndicator(GridViewDrawArgs e, Rectangle r, int rowHandle, int imageIndex,
       AppearanceObject appearance, IndicatorKind kind, HeaderObjectInfoArgs columnInfo)
        {
            appearance = appearance == null ? e.ViewInfo.PaintAppearance.HeaderPanel.Clone() as AppearanceObject : appearance;
            object imgs = ElementsPainter.GetIndicatorImages(GridPainter.Indicator);
            ImageCollection collection = imgs as ImageCollection;
            if (collection != null)
            {
                for (int i = collection.Images.Count; i < GridPainter.Indicator.Images.Count; i++)
                    collection.AddImage(GridPainter.Indicator.Images[i]);
            }
            IndicatorObjectInfoArgs indicatorInfo = new IndicatorObjectInfoArgs(r, appearance, imgs, imageIndex, kind);
            if (columnInfo != null) indicatorInfo.IsTopMost = columnInfo.IsTopMost;

            this.DrawIndicatorCore(e, indicatorInfo, rowHandle, kind);
        }
    }
    #endregion
}
