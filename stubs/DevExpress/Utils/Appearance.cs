// Part of the stand-in for the DevExpress WinForms controls (not the real suite): shared enums and appearance objects.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    /// <summary>
    /// Shared enums and appearance objects for painting. An AppearanceObject keeps colors, a font
    /// and text options. Its setters turn on the matching Use flags, and any value that is not set
    /// falls back to the parent appearance. Text options become a GDI+ StringFormat, and any option
    /// left at Default is taken from a defaults object. Appearance collections reset or copy each
    /// of their AppearanceObject properties by reflection.
    /// </summary>
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum Locations { Default, Left, Top, Right, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }

    public class TextOptions
    {
        public static readonly TextOptions DefaultOptions = new TextOptions();
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public void Assign(TextOptions o) { HAlignment = o.HAlignment; VAlignment = o.VAlignment; WordWrap = o.WordWrap; Trimming = o.Trimming; }
        public void Reset() => Assign(DefaultOptions);
        public StringFormat GetStringFormat() => GetStringFormat(DefaultOptions);
        public StringFormat GetStringFormat(TextOptions defaults)
        {
            defaults = defaults ?? DefaultOptions;
            var sf = new StringFormat();
            StringAlignment A(int v) => v == 2 ? StringAlignment.Center : v == 3 ? StringAlignment.Far : StringAlignment.Near;
            sf.Alignment = A((int)(HAlignment != HorzAlignment.Default ? HAlignment : defaults.HAlignment));
            var v2 = VAlignment != VertAlignment.Default ? VAlignment : defaults.VAlignment;
            sf.LineAlignment = v2 == VertAlignment.Top ? StringAlignment.Near : v2 == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if ((WordWrap != WordWrap.Default ? WordWrap : defaults.WordWrap) != WordWrap.Wrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
            var t = Trimming != Trimming.Default ? Trimming : defaults.Trimming;
            sf.Trimming = t == Trimming.Default ? StringTrimming.EllipsisCharacter : (StringTrimming)((int)t - 1);
            return sf;
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public void Assign(AppearanceOptions o) { UseBackColor = o.UseBackColor; UseForeColor = o.UseForeColor; UseFont = o.UseFont; UseTextOptions = o.UseTextOptions; }
    }

    public class AppearanceObject : ICloneable
    {
        Color backColor, backColor2, foreColor; Font font;
        public AppearanceObject() { }
        public AppearanceObject(string name) { Name = name; }
        public AppearanceObject(AppearanceObject parent) { ParentAppearance = parent; }
        public string Name { get; set; }
        public AppearanceObject ParentAppearance { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public event EventHandler Changed;
        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor2 { get => backColor2; set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); } }
        public Font Font { get => font ?? ParentAppearance?.Font ?? Control.DefaultFont; set { font = value; Options.UseFont = value != null; OnChanged(); } }
        public LinearGradientMode GradientMode { get; set; }
        public void Reset() { backColor = backColor2 = foreColor = Color.Empty; font = null; Options.Assign(new AppearanceOptions()); TextOptions.Reset(); OnChanged(); }
        public virtual void Assign(AppearanceObject a)
        {
            if (a == null) return;
            backColor = a.backColor; backColor2 = a.backColor2; foreColor = a.foreColor; font = a.font;
            GradientMode = a.GradientMode; Options.Assign(a.Options); TextOptions.Assign(a.TextOptions); OnChanged();
        }
        public void Combine(AppearanceObject a)
        {
            if (a == null) return;
            if (!Options.UseBackColor && a.Options.UseBackColor) BackColor = a.backColor;
            if (!Options.UseForeColor && a.Options.UseForeColor) ForeColor = a.foreColor;
            if (!Options.UseFont && a.Options.UseFont) Font = a.font;
            if (!Options.UseTextOptions && a.Options.UseTextOptions) { TextOptions.Assign(a.TextOptions); Options.UseTextOptions = true; }
        }
        public virtual object Clone() { var a = new AppearanceObject(ParentAppearance) { Name = Name }; a.Assign(this); return a; }
        public Color GetBackColor() => Options.UseBackColor ? backColor : ParentAppearance?.GetBackColor() ?? backColor;
        public Color GetForeColor() => Options.UseForeColor ? foreColor : ParentAppearance?.GetForeColor() ?? (foreColor.IsEmpty ? SystemColors.ControlText : foreColor);
        public TextOptions GetTextOptions() => Options.UseTextOptions || ParentAppearance == null ? TextOptions : ParentAppearance.GetTextOptions();
        public StringFormat GetStringFormat() => GetTextOptions().GetStringFormat();
        public Brush GetForeBrush(GraphicsCache cache) => cache.GetSolidBrush(GetForeColor());
        public void FillRectangle(GraphicsCache cache, Rectangle r)
        {
            Color c = GetBackColor(); if (c.IsEmpty) return;
            if (!backColor2.IsEmpty && r.Width > 0 && r.Height > 0) using (var b = new LinearGradientBrush(r, c, backColor2, GradientMode)) cache.Graphics.FillRectangle(b, r);
            else cache.Graphics.FillRectangle(cache.GetSolidBrush(c), r);
        }
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds) => DrawString(cache, text, bounds, GetForeBrush(cache), GetStringFormat());
        public void DrawString(GraphicsCache cache, string text, Rectangle bounds, Brush brush, StringFormat format) => cache.Graphics.DrawString(text ?? "", Font, brush, bounds, format);
        public override string ToString() => Name ?? base.ToString();
    }


    /// <summary>Base of the appearance sets of controls and views: every AppearanceObject property is one named member.</summary>
    public class BaseAppearanceCollection
    {
        public virtual void Reset() { foreach (var p in GetType().GetProperties()) if (p.PropertyType == typeof(AppearanceObject) && p.GetIndexParameters().Length == 0) (p.GetValue(this) as AppearanceObject)?.Reset(); }
        public virtual void Assign(BaseAppearanceCollection src)
        {
            foreach (var p in GetType().GetProperties())
                if (p.PropertyType == typeof(AppearanceObject) && p.GetIndexParameters().Length == 0 && src.GetType().GetProperty(p.Name)?.GetValue(src) is AppearanceObject a) (p.GetValue(this) as AppearanceObject)?.Assign(a);
        }
    }
}
