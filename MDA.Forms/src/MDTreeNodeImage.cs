/*
 * A component whose image list is loaded from its resources, with a named key for each image,
 * shared through a single instance. Current creates that instance on first access and returns the
 * same one afterwards.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Welroren.MDA.Forms
{
    [ToolboxItem(false)]
    public class MDTreeNodeImage : System.ComponentModel.Component
    {
        //单件
        private static MDTreeNodeImage current = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent with the components container as its owner. Its images
        /// come from a resource stream, with magenta treated as transparent and keys set for
        /// indexes 0 to 12.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;

        public MDTreeNodeImage()
        {
            // This call is required by the Component Designer.
            InitializeComponent();
        }

        /// <summary>
        /// 图片集
        /// </summary>
        public System.Windows.Forms.ImageList ImageList
        {
            get { return imageList; }
        }

        /// <summary>
        /// 获得当前子件
        /// </summary>
        public static MDTreeNodeImage Current
        {
            get
            {
                // The first call creates the shared instance; later calls return it.
                if (current == null)
                    current = new MDTreeNodeImage();
                return current;
            }
        }


        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the image list it owns.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDTreeNodeImage));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "boot");
            this.imageList.Images.SetKeyName(1, "Grp");
            this.imageList.Images.SetKeyName(2, "GrpExp");
            this.imageList.Images.SetKeyName(3, "Cat");
            this.imageList.Images.SetKeyName(4, "CatExp");
            this.imageList.Images.SetKeyName(5, "Detail");
            this.imageList.Images.SetKeyName(6, "GrpRepeat");
            this.imageList.Images.SetKeyName(7, "GrpUnique");
            this.imageList.Images.SetKeyName(8, "DGrpExp");
            this.imageList.Images.SetKeyName(9, "DCat");
            this.imageList.Images.SetKeyName(10, "DCatExp");
            this.imageList.Images.SetKeyName(11, "DGrpRepeat");
            this.imageList.Images.SetKeyName(12, "DGrpUnique");

        }
        #endregion
    }
}
