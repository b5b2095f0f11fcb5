/*
 * Makes a field hold image bytes, edited through a small popup menu. Activate fills in a default
 * file-dialog filter, builds three menu items (add, delete, edit) and hooks them plus the owner's
 * Seeking event; Deactivate unhooks them. When the field seeks, the menu pops up at the mouse.
 * Adding reads the picked file into the field value and, when the table has the column named by
 * ImagePathfName, writes the bare file name there. Deleting clears the field, and editing passes
 * the row and both configured column names to OpenDocAsynchronously.OpenImage.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    public class ImagePlugIn : BasePlugin_Field
    {
        /// <summary>
        /// Created in Activate, so they stay null until then and DoConnect must not run earlier.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;

        MDField imagePath = null;
        /// <summary>
        /// One menu instance lives for the whole plugin; Activate appends its items to it.
        /// </summary>
        ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

        /// <summary>
        /// 构造函数，初始化识别绑定的控件
        /// </summary>
        /// <param name="owner"></param>
        public ImagePlugIn(MDField owner) : base(owner)
		{
		}

        /// <summary>
        /// Open-dialog filter in the "description|patterns" pair format; Activate replaces a null
        /// or empty value with an image-types list ending in all files.
        /// </summary>
        private string fu;
        public string ImageFilter
        {
            get { return fu; }
            set { fu = value; }
        }
        /// <summary>
        /// Column name that OnEditUserImage passes to OpenImage as the image content column.
        /// </summary>
        private string fv;
        public string ImageContentFName
        {
            get { return fv; }
            set { fv = value; }
        }
        /// <summary>
        /// Column name that receives the picked file's name; if the table lacks it, adding still
        /// sets the field value.
        /// </summary>
        private string fw;
        public string ImagePathfName
        {
            get { return fw; }
            set { fw = value; }
        }



        protected override void Activate()
        {
            base.Activate();
            this.imagePath = this.Owner.Table.Fields["ImagePathfName"];


            if (string.IsNullOrEmpty(this.ImageFilter))
                this.ImageFilter = "所有图形文件|*.JPG;*.JPEG;*.JPE;*.JFIF;*.GIF;*.TIF;*.TIFF;*.PNG;*.ICO;*.BMP|JPG (*.JPG;*.JPEG;*.JPE;*.JFIF)|*.JPG;*.JPEG;*.JPE;*.JFIF|GIF (*.GIF)|*.GIF|TIFF (*.TIF;*.TIFF)|*.TIF;*.TIFF|PNG (*.PNG)|*.PNG|ICO (*.ICO)|*.ICO|BMP (*.BMP)|*.BMP|所有文件 (*.*)|*.*";

            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripMenuItem1.Text = "添加印章图像";

            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripMenuItem2.Text = "删除印章图像";

            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripMenuItem3.Text = "编辑印章图像";

            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] { this.toolStripMenuItem1,this.toolStripMenuItem2,this.toolStripMenuItem3 });

            // Hooks are attached last because DoConnect dereferences the menu items built above.
            DoConnect(true);
        }

        protected override void Deactivate()
        {
            DoConnect(false);
            base.Deactivate();
        }

        private void DoConnect(bool isConnect)
        {
            if (isConnect)
            {
                // Each handler is removed before it is added, so repeated activation keeps exactly
                // one subscription per event.
                this.Owner.Seeking -= new EventHandler<TFieldSeekArgs>(ImageSeeking);
                this.Owner.Seeking += new EventHandler<TFieldSeekArgs>(ImageSeeking);

                this.toolStripMenuItem1.Click -= new EventHandler(OnAddUserImage);
                this.toolStripMenuItem1.Click += new EventHandler(OnAddUserImage);

                this.toolStripMenuItem2.Click -= new EventHandler(OnDelUserImage);
                this.toolStripMenuItem2.Click += new EventHandler(OnDelUserImage);

                this.toolStripMenuItem3.Click -= new EventHandler(OnEditUserImage);
                this.toolStripMenuItem3.Click += new EventHandler(OnEditUserImage);
            }

            else
            {
                this.Owner.Seeking -= new EventHandler<TFieldSeekArgs>(ImageSeeking);
                this.toolStripMenuItem1.Click -= new EventHandler(OnAddUserImage);
                this.toolStripMenuItem2.Click -= new EventHandler(OnDelUserImage);
                this.toolStripMenuItem3.Click -= new EventHandler(OnEditUserImage);
            }
        }
        private void ImageSeeking(object sender, TFieldSeekArgs e)
        {
            // Screen coordinates of the mouse at seek time, so the menu opens where the user
            // clicked.
            this.contextMenuStrip.Show(Cursor.Position.X, Cursor.Position.Y);
        }

        private static byte[] GetPhoto(string filePath)
        {
            // Opens the file read-only and reads it whole into a buffer sized from the stream
            // length.
            System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
            byte[] photo = br.ReadBytes((int)fs.Length);
            br.Close();
            fs.Close();
            return photo;
        }

        private void OnAddUserImage(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = this.ImageFilter;
            // Cancelling the dialog leaves both the field and the row untouched.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string filePath = dlg.FileName;
                byte[] photo = GetPhoto(filePath);
                this.Owner.Value = photo;
                // Only the file name is stored: a pick ending in \seal.png writes "seal.png". The
                // row check skips the write when the field has no current row.
                if (this.Owner.Table.Fields.Contains(this.ImagePathfName) && this.Owner.Row != null)
                    this.Owner.Row[this.ImagePathfName] = System.IO.Path.GetFileName(filePath);
            }
        }

        /// <summary>
        /// 编辑用户印章签名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEditUserImage(object sender, EventArgs e)
        {
            OpenDocAsynchronously openDoc = new OpenDocAsynchronously();
            OpenDocAsyDelegate2 theDelegate = new OpenDocAsyDelegate2(openDoc.OpenImage);
            // Invoke runs OpenImage on the calling thread, with the current row and the two
            // configured column names.
            theDelegate.Invoke(this.Owner.Row, this.ImageContentFName, this.ImagePathfName);
        }


        /// <summary>
        /// 删除自定义用户印章签名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDelUserImage(object sender, EventArgs e)
        {
            // Only the image field is cleared; the file-name column keeps its previous value.
            this.Owner.Clear();
        }
    }
}
