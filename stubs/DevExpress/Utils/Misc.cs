// Part of the stand-in for the DevExpress WinForms controls (not the real suite): image collection and tool tips.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>A list of images (like ImageList, keeping the images' own sizes).</summary>
    public class ImageCollection : Component
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public List<Image> Images { get; } = new List<Image>();
        public Size ImageSize { get; set; } = new Size(16, 16);
        public void AddImage(Image image) => Images.Add(image);
        public static Image GetImageListImage(object images, int index)
        {
            if (index < 0) return null;
            if (images is ImageCollection c) return index < c.Images.Count ? c.Images[index] : null;
            if (images is ImageList l) return index < l.Images.Count ? l.Images[index] : null;
            return null;
        }
    }

    /// <summary>Shows tool tips for the controls it serves.</summary>
    public class ToolTipController : Component
    {
        readonly ToolTip tip = new ToolTip();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        public void SetToolTip(Control c, string text) => tip.SetToolTip(c, text);
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
    }

}
