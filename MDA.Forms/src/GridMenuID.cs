/*
 * Lists the commands of the grid context menus and builds DevExpress menu items for them. Each
 * item's caption comes from a fixed table keyed by id, falling back to the enum name, and its Tag
 * holds the id so the command can be read back from the clicked item. Plain, check and submenu
 * items share the same caption, Tag, BeginGroup and Enabled setup, and the shorter overloads pass
 * defaults on to the longest one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils.Menu;

namespace Welroren.MDA.Forms
{
    /// <summary>表格菜单项; an item's Tag is its id</summary>
    public enum GridMenuID
    {
        ShowGridViewDesigner,
        SaveSubMenu,
        SaveLayout,
        RestoreLayout,
        ExportToExcel,
        ExportToRtf,
        SampleOption,
        LeftFrizeColumn,
        RightFrizeColumn,
        IsAllowCellMerge,
        ShowFooter,
        IsRowAutoHeight,
        GridViewOptionsColumnAutoWidth,
        IsAllowShowGridNavigator,
        ColumnVisible,
        SetColumnCaption,
        ColumnFormat,
        /// <summary>
        /// The members from ViewColumnGroupSum through ViewColumnGroupNone are captioned as summary
        /// kinds: sum, minimum, maximum, count, average and none.
        /// </summary>
        ViewColumnGroupType,
        ViewColumnGroupSum,
        ViewColumnGroupMin,
        ViewColumnGroupMax,
        ViewColumnGroupCount,
        ViewColumnGroupAverage,
        ViewColumnGroupNone,
        LeftFixBand,
        RightFixBand,
        AddChildBand,
        AddSameLevelBand,
        VisibleGridband,
        ShowBandChooser,
        SetBandCaption,
        NewRowPosition,
        ChangeView,
        SelectMode
    }

    /// <summary>Makes the items of the grid menus, captioned by their id.</summary>
    public static class MDCreateGridMenuItem
    {
        /// <summary>
        /// Every enum member has an entry here; a duplicate key would make the type's initialiser
        /// throw, as Dictionary rejects repeated keys.
        /// </summary>
        private static readonly Dictionary<GridMenuID, string> captions = new Dictionary<GridMenuID, string>
        {
            { GridMenuID.ShowGridViewDesigner, "设计器" },
            { GridMenuID.SaveSubMenu, "保存" },
            { GridMenuID.SaveLayout, "保存布局" },
            { GridMenuID.RestoreLayout, "恢复布局" },
            { GridMenuID.ExportToExcel, "导出到Excel" },
            { GridMenuID.ExportToRtf, "导出到RTF" },
            { GridMenuID.SampleOption, "选项" },
            { GridMenuID.LeftFrizeColumn, "冻结到左边" },
            { GridMenuID.RightFrizeColumn, "冻结到右边" },
            { GridMenuID.IsAllowCellMerge, "合并单元格" },
            { GridMenuID.ShowFooter, "显示合计栏" },
            { GridMenuID.IsRowAutoHeight, "行高自动调整" },
            { GridMenuID.GridViewOptionsColumnAutoWidth, "列宽自动调整" },
            { GridMenuID.IsAllowShowGridNavigator, "显示导航器" },
            { GridMenuID.ColumnVisible, "隐藏此列" },
            { GridMenuID.SetColumnCaption, "修改列标题" },
            { GridMenuID.ColumnFormat, "显示格式" },
            { GridMenuID.ViewColumnGroupType, "分组合计" },
            { GridMenuID.ViewColumnGroupSum, "合计" },
            { GridMenuID.ViewColumnGroupMin, "最小值" },
            { GridMenuID.ViewColumnGroupMax, "最大值" },
            { GridMenuID.ViewColumnGroupCount, "计数" },
            { GridMenuID.ViewColumnGroupAverage, "平均值" },
            { GridMenuID.ViewColumnGroupNone, "无" },
            { GridMenuID.LeftFixBand, "固定到左边" },
            { GridMenuID.RightFixBand, "固定到右边" },
            { GridMenuID.AddChildBand, "增加子带区" },
            { GridMenuID.AddSameLevelBand, "增加同级带区" },
            { GridMenuID.VisibleGridband, "隐藏带区" },
            { GridMenuID.ShowBandChooser, "带区选择器" },
            { GridMenuID.SetBandCaption, "修改带区标题" },
            { GridMenuID.NewRowPosition, "新行位置" },
            { GridMenuID.ChangeView, "视图类型" },
            { GridMenuID.SelectMode, "选择方式" }
        };

        public static string GetCaption(GridMenuID id)
        {
            string caption;
            // A value with no entry falls back to its enum text; e.g. a cast value such as
            // (GridMenuID)99 gets the caption "99".
            return captions.TryGetValue(id, out caption) ? caption : id.ToString();
        }

        public static DXMenuItem CreateMenuItem(GridMenuID id, EventHandler click)
        {
            // Defaults: no group separator before the item, and enabled.
            return CreateMenuItem(id, click, false, true);
        }

        public static DXMenuItem CreateMenuItem(GridMenuID id, EventHandler click, bool beginGroup)
        {
            return CreateMenuItem(id, click, beginGroup, true);
        }

        public static DXMenuItem CreateMenuItem(GridMenuID id, EventHandler click, bool beginGroup, bool enabled)
        {
            // The click handler goes straight to the DXMenuItem constructor, whereas the check
            // item below attaches it only when it is not null.
            DXMenuItem item = new DXMenuItem(GetCaption(id), click);
            item.Tag = id;
            // BeginGroup draws a separator line before the item in the menu.
            item.BeginGroup = beginGroup;
            item.Enabled = enabled;
            return item;
        }

        public static DXMenuCheckItem CreateMenuCheckItem(GridMenuID id, EventHandler click, bool check, bool beginGroup)
        {
            // Defaults: enabled and without an image.
            return CreateMenuCheckItem(id, click, check, beginGroup, true, null);
        }

        public static DXMenuCheckItem CreateMenuCheckItem(GridMenuID id, EventHandler click, bool check, bool beginGroup, bool enabled)
        {
            return CreateMenuCheckItem(id, click, check, beginGroup, enabled, null);
        }

        public static DXMenuCheckItem CreateMenuCheckItem(GridMenuID id, EventHandler click, bool check, bool beginGroup, bool enabled, Image image)
        {
            // The check item starts in the given checked state; image may be null, leaving it
            // without one.
            DXMenuCheckItem item = new DXMenuCheckItem(GetCaption(id), check);
            if (click != null) item.Click += click;
            item.Image = image;
            item.Tag = id;
            item.BeginGroup = beginGroup;
            item.Enabled = enabled;
            return item;
        }

        public static DXSubMenuItem CreateSubMenuItem(GridMenuID id, bool beginGroup, DXMenuItemCollection items)
        {
            DXSubMenuItem item = new DXSubMenuItem(GetCaption(id));
            item.Tag = id;
            item.BeginGroup = beginGroup;
            // Each item of the given collection is added to the new submenu in order; the
            // collection is enumerated, so it must not be null.
            foreach (DXMenuItem sub in items)
                item.Items.Add(sub);
            return item;
        }
    }
}
