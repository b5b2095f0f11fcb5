/*
 * Base panel for DevExpress user controls that paints itself double-buffered and exposes one
 * ToolStripProfessionalRenderer shared by every instance. When system colors change, the shared
 * renderer's color table switches to system colors if visual styles are unavailable, then the
 * panel repaints.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Welroren.MDA.Forms
{
    [ToolboxItem(false)]
    public class BasePanel : XtraUserControl
    {
        static BasePanel()
        {
            renderer = new ToolStripProfessionalRenderer();
        }

        public BasePanel()
        {
            // User-painted, double-buffered drawing that redraws fully on resize avoids flicker;
            // Selectable lets the panel take focus.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.Selectable, true);
        }

        [Browsable(false), DefaultValue(true)]
        public bool IsUseThemes
        {
            get
            {
                return System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported &&
                    System.Windows.Forms.VisualStyles.VisualStyleInformation.IsSupportedByOS &&
                    Application.RenderWithVisualStyles;
            }
        }

        /// <summary>
        /// Static, so a change made through any panel affects the renderer seen by all panels.
        /// </summary>
        private static ToolStripProfessionalRenderer renderer;
        [Browsable(false)]
        public ToolStripProfessionalRenderer Renderer
        {
            get { return renderer; }
        }

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            // The renderer is updated before Invalidate so the repaint uses the new color setting.
            updateRenderer();
            Invalidate();
        }

        private void updateRenderer()
        {
            if (!IsUseThemes)
                renderer.ColorTable.UseSystemColors = true;
            else
                renderer.ColorTable.UseSystemColors = false;
        }
    }
}
