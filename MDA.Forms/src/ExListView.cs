/*
 * A ListView whose background image is stretched to fill the control whenever its size changes.
 * The size handler remembers the last image set from outside as the source and rescales from it
 * each time, so repeated resizes never scale an already scaled copy. ResizeImage is the static
 * helper that draws a source onto a new white 32-bit bitmap of the requested size.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using System.Drawing;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using System.Drawing.Design;


namespace Welroren.MDA.Forms
{
    /// <summary>
    /// Create on 2010/4/11，增强的ListView，另外增加背景
    /// </summary>
    public class ExListView:ListView
    {
        private const int WM_PAINT = 0x000F;
        private const int WM_ERASEBKGND = 0x0014;
        Image cc;
        /// <summary>
        /// Last image assigned from outside; every rescale starts from it.
        /// </summary>
        private Image sourceImage;
        /// <summary>
        /// Bitmap created here and assigned as BackgroundImage; compared by reference to tell its
        /// own assignment from an outside one.
        /// </summary>
        private Image scaledImage;
        //背影图片
        [Description("背景图像 "), Browsable(true)]
        public override Image BackgroundImage
        {
            // Overridden to carry the designer attributes; get and set pass straight to the base.
            set { base.BackgroundImage = value; }
            get { return base.BackgroundImage; }
        }
        public Image GroundImage { get =>cc; set => cc = value; }

        #region 成员变量
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion
        #region 成员属性
        /// <summary>
        /// 底图parent.ResizeRedraw为false时 使用
        /// </summary>
        private Size clientsize = Size.Empty;
        #endregion
        public ExListView()
        {
            // 该调用是 Windows.Forms 设计器所必需的。
            InitializeComponent();
            // Rescaling happens only on size changes, not when BackgroundImage is assigned.
            this.SizeChanged += new EventHandler(ExListView_SizeChanged);
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }
        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            Application.EnableVisualStyles();
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        /// <summary>
        /// 页面背景图像
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExListView_SizeChanged(object sender, EventArgs e)
        {           
            // Any image other than the last scaled copy was set from outside and becomes the
            // source. At zero width ResizeImage returns null and the background becomes null; on
            // the next resize both are null, so the source is kept and drawn again.
            if (this.BackgroundImage != scaledImage)
            {
                sourceImage = this.BackgroundImage;
            }
            Image oldScaled = scaledImage;
            scaledImage = ResizeImage(sourceImage, this.Width, this.Height);
            this.BackgroundImage = scaledImage;
            // The old copy is disposed only after the new one is assigned, and never when it is
            // the source itself.
            if (oldScaled != null && oldScaled != sourceImage)
            {
                oldScaled.Dispose();
            }

        }
        #region 图片更改大小===============
        /// <summary>
        /// 返回生成新图片
        /// </summary>
        /// <param name="bmp">图片</param>
        /// <param name="newW">新图片宽</param>
        /// <param name="newH">新图片高</param>
        /// <returns></returns>
        public static Bitmap ResizeImage(Image bmp, int newW, int newH)
        {
            // Null for a missing image or a non-positive size, which the handler assigns as no
            // background.
            if (bmp == null || newW <= 0 || newH <= 0)
            {
                return null;
            }
            else
            {
                try
                {
                    Bitmap b = new Bitmap(newW, newH, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    Graphics g = Graphics.FromImage(b);
                    // The whole source is stretched without keeping its aspect ratio, e.g. 100x50
                    // into 300x300; the white fill shows through transparent pixels.
                    g.Clear(Color.White);
                    // 插值算法的质量     
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                    g.Dispose();
                    return b;
                }
                catch
                {
                    // Drawing failures also yield null; the caller owns the returned bitmap.
                    return null;
                }
            }

        }
        #endregion
    }
}
