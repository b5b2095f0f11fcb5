/*
 * Draws a watermark on a grid from a table's current record. The text comes from WaterTextExpr or,
 * if that is unset, the FieldName column, with optional font, color and border. Activate finds the
 * grid and the table, which is the grid's own or the entity table named EntityTableName. It then
 * hooks position and data changes and draws once, and each change redraws. If the edit item is not
 * an MDGridControl or the table is not found, nothing is hooked.
 */
using System;
using System.Drawing;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 表格水印: 以当前记录算出的文字 (WaterTextExpr, 缺省为字段 FieldName 的值)、字体、颜色和边框作表格的水印,
    /// 随当前记录及其数据的改变而更新
    /// </summary>
    public class WaterMarkPlugin : BasePlugin_IPresentItem
    {
        /// <summary>
        /// Both are set in Activate. Deactivate unhooks only when table was found.
        /// </summary>
        private MDGridControl grid;
        private MDTable table;

        public string EntityTableName { get; set; }
        public string FieldName { get; set; }
        public IExpr<string, IRecContext> WaterTextExpr { get; set; }
        public IExpr<object, IRecContext> TextFontExpr { get; set; }
        public IExpr<object, IRecContext> TextColorExpr { get; set; }
        public IExpr<bool, IRecContext> AllowDrawBorderExpr { get; set; }
        public IExpr<object, IRecContext> BorderColorExpr { get; set; }
        public WaterMarkStyle Style { get; set; }
        public float Angle { get; set; }

        public WaterMarkPlugin(IEditWrapper owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            grid = Owner.EditItem as MDGridControl;
            if (grid == null)
                return;
            table = string.IsNullOrEmpty(EntityTableName) ? grid.Table : Owner.Owner.Entity.GetTable(EntityTableName);
            if (table == null)
                return;
            DoConnect(true);
            UpdateWaterMark();
        }

        protected override void Deactivate()
        {
            if (table != null)
                DoConnect(false);
            base.Deactivate();
        }

        /// <summary>
        /// Removing before adding keeps one subscription per event.
        /// </summary>
        private void DoConnect(bool active)
        {
            table.DefaultSource.PositionChanged -= Table_Changed;
            table.DataChanged -= Table_Changed;
            if (!active)
                return;
            table.DefaultSource.PositionChanged += Table_Changed;
            table.DataChanged += Table_Changed;
        }

        private void Table_Changed(object sender, EventArgs e)
        {
            UpdateWaterMark();
        }

        /// <summary>
        /// Style and Angle are applied even without a record, and no current record clears the
        /// text. Font and color are overwritten only when their expressions are set, so earlier
        /// values otherwise persist.
        /// </summary>
        private void UpdateWaterMark()
        {
            RecEventContext rec = table.CurrentRecord(false);
            grid.WaterMarkStyle = Style;
            grid.Angle = Angle;
            if (rec == null)
                grid.WaterMark = null;
            else
            {
                grid.WaterMark = WaterTextExpr != null ? WaterTextExpr.GetValue(this, rec) : rec[FieldName].AsString;
                if (TextFontExpr != null)
                    grid.WatermarkFont = (Font)TextFontExpr.GetValue(this, rec);
                if (TextColorExpr != null)
                    grid.WatermarkColor = (Color)TextColorExpr.GetValue(this, rec);
                // The border color is Color.Empty unless the border expression is true and a color
                // expression exists. For example, with border true and no BorderColorExpr, the
                // color is Empty while the width may still be raised to 2.
                bool border = AllowDrawBorderExpr != null && AllowDrawBorderExpr.GetValue(this, rec);
                grid.WatermarkBorderColor = border && BorderColorExpr != null ? (Color)BorderColorExpr.GetValue(this, rec) : Color.Empty;
                if (border && grid.WatermarkBorderWidth <= 0)
                    grid.WatermarkBorderWidth = 2;
            }
            // Repaints the grid together with its child controls.
            grid.Invalidate(true);
        }
    }
}
