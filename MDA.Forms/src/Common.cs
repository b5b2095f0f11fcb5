using System.Drawing;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 进度条样式
    /// </summary>
    public enum ProgressBarType
    {
        /// <summary>
        /// 百分比进度条
        /// </summary>
        Percent,
        /// <summary>
        /// 连续进度条
        /// </summary>
        Marquee
    }


    /// <summary>
    /// 水印样式
    /// </summary>
    public enum WaterMarkStyle
    {
        /// <summary>
        /// 方形
        /// </summary>
        Rectangle = 1,

        /// <summary>
        /// 椭圆
        /// </summary>
        Ellipse,
        Inclined,
        Diagonal,
        Tile,
    }
}
