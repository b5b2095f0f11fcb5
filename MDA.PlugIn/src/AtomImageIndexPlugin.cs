/*
 * When a table binds to a grid, switches the text box column of this field to draw the icon whose
 * index is the field value, followed by the value itself.
 */
using System;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 图标序号字段: 表格显示本字段时, 以字段值为序号画出图标列表 (IconService) 中的图标及其值
    /// </summary>
    public class AtomImageIndexPlugin : BasePlugin_Field
    {
        public AtomImageIndexPlugin(MDField owner) : base(owner) { }

        protected override void Activate()
        {
            base.Activate();
            // Removing the handler before adding it keeps repeated activation from subscribing
            // twice.
            Owner.Table.DataBinded -= Table_DataBinded;
            Owner.Table.DataBinded += Table_DataBinded;
        }

        protected override void Deactivate()
        {
            Owner.Table.DataBinded -= Table_DataBinded;
            base.Deactivate();
        }

        private void Table_DataBinded(object sender, TDataBindArgs e)
        {
            MDGridControl grid = e.Control as MDGridControl;
            // Controls that are not grids, and columns without a text box item, are left
            // unchanged.
            MDRepositoryItemTextBox item = grid == null ? null : grid.GetRepositoryItem(grid.ColumnByName(Owner.ColumnName)) as MDRepositoryItemTextBox;
            if (item == null)
                return;
            item.PaintIconStyle = EPaintIconStyle.IconAndText;
            item.IconList = IconService.Normal.ImageList;
        }
    }
}
