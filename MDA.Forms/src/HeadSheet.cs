/*
 * Defines one cell of a dynamic header bar as a component kept out of the toolbox and designer
 * surface, with designer-editable Caption and Visible and non-browsable runtime flags and
 * geometry. It also declares the change-kind enum and the delegate types for header change,
 * closing, and collection insert, remove and clear notifications.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 动态抬头栏的一个格子: DynamicHead lays it out (HeadRectangle, CaptionWidth) and keeps its
    /// state flags while drawing and hit-testing.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class HeadSheet : Component
    {
        /// <summary>
        /// Starts true to match DefaultValue(true) on Visible, so a new sheet shows and the
        /// designer writes no value for it.
        /// </summary>
        private bool visible = true;

        [Category("Welroren")]
        public string Caption { get; set; }

        [Category("Welroren"), DefaultValue(true)]
        public bool Visible { get { return visible; } set { visible = value; } }

        [Browsable(false)]
        public bool Selected { get; set; }

        [Browsable(false)]
        public bool Hovered { get; set; }

        [Browsable(false)]
        public bool IsDrawn { get; set; }

        [Browsable(false)]
        public int CaptionWidth { get; set; }

        [Browsable(false)]
        public RectangleF HeadRectangle { get; set; }

        public override string ToString()
        {
            // Lists and property grids show the caption; this is null when Caption was never set.
            return Caption;
        }
    }

    /// <summary>表头变更种类</summary>
    public enum HeadChangeType
    {
        Added,
        Removed,
        Changed,
        ActiveChanged
    }

    public delegate void HeadChangedHandler(HeadChangedEventArgs e);

    public delegate void HeadClosingHandler(HeadClosingEventArgs e);

    /// <summary>集合插入/删除事件</summary>
    public delegate void CollectionChanged(int index, object value);

    /// <summary>集合清理事件</summary>
    public delegate void CollectionClear();
}
