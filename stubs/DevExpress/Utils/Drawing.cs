// Part of the stand-in for the DevExpress WinForms controls (not the real suite): drawing helpers.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
    public enum IndicatorKind { Header, Row, Band, Footer, Filter, RowFooter, Group, Details }

    /// <summary>Graphics with cached brushes and pens.</summary>
    public class GraphicsCache : IDisposable
    {
        readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
        readonly Dictionary<Color, Pen> pens = new Dictionary<Color, Pen>();
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(System.Windows.Forms.PaintEventArgs e) : this(e.Graphics) { }
        public Graphics Graphics { get; set; }
        public Brush GetSolidBrush(Color c) { if (!brushes.TryGetValue(c, out var b)) brushes[c] = b = new SolidBrush(c); return b; }
        public Pen GetPen(Color c) { if (!pens.TryGetValue(c, out var p)) pens[c] = p = new Pen(c); return p; }
        public void FillRectangle(Brush b, Rectangle r) => Graphics.FillRectangle(b, r);
        public void FillRectangle(Color c, Rectangle r) => Graphics.FillRectangle(GetSolidBrush(c), r);
        public void DrawRectangle(Pen p, Rectangle r) => Graphics.DrawRectangle(p, r);
        public void DrawString(string s, Font f, Brush b, Rectangle r, StringFormat sf) => Graphics.DrawString(s, f, b, r, sf);
        public SizeF CalcTextSize(string s, Font f, StringFormat sf, int maxWidth) => Graphics.MeasureString(s ?? "", f, maxWidth, sf);
        public void Dispose() { foreach (var b in brushes.Values) b.Dispose(); foreach (var p in pens.Values) p.Dispose(); brushes.Clear(); pens.Clear(); }
    }

    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
        public ObjectInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state) { Cache = cache; Bounds = bounds; State = state; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics => Cache?.Graphics;
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }

    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        public StyleObjectInfoArgs() { }
        public StyleObjectInfoArgs(GraphicsCache cache) : base(cache) { }
        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectState state = ObjectState.Normal) : base(cache, bounds, state) { Appearance = appearance; }
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
    }

    public class HeaderObjectInfoArgs : StyleObjectInfoArgs
    {
        public string Caption { get; set; }
        public bool IsTopMost { get; set; }
        public Rectangle CaptionRect { get; set; }
    }

    public class IndicatorObjectInfoArgs : StyleObjectInfoArgs
    {
        public IndicatorObjectInfoArgs(Rectangle bounds, AppearanceObject appearance, object imageCollection, int imageIndex, IndicatorKind kind)
        { Bounds = bounds; Appearance = appearance ?? new AppearanceObject(); ImageCollection = imageCollection; ImageIndex = imageIndex; Kind = kind; }
        public object ImageCollection { get; set; }
        public int ImageIndex { get; set; }
        public IndicatorKind Kind { get; set; }
        public bool IsTopMost { get; set; }
        public bool IsRowIndicator { get; set; }
    }

    /// <summary>Draws an ObjectInfoArgs.</summary>
    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e)
        {
            if (e is StyleObjectInfoArgs s) s.Appearance.FillRectangle(e.Cache, e.Bounds);
            if (e is IndicatorObjectInfoArgs ind && ind.ImageIndex >= 0)
            {
                Image img = ImageCollection.GetImageListImage(ind.ImageCollection, ind.ImageIndex);
                if (img != null) e.Graphics.DrawImage(img, e.Bounds.X + (e.Bounds.Width - img.Width) / 2, e.Bounds.Y + (e.Bounds.Height - img.Height) / 2, img.Width, img.Height);
            }
            if (e is HeaderObjectInfoArgs h) { ControlPaintBorder(e); s2(h); }
            void s2(HeaderObjectInfoArgs hh) => hh.Appearance.DrawString(e.Cache, hh.Caption, hh.CaptionRect.IsEmpty ? hh.Bounds : hh.CaptionRect);
        }
        static void ControlPaintBorder(ObjectInfoArgs e) => System.Windows.Forms.ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, System.Windows.Forms.Border3DStyle.Etched);
    }
}
