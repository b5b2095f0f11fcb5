// Part of the stand-in for the DevExpress WinForms controls (not the real suite): look-and-feel and skin settings (kept, no visual effect).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    /// <summary>Style settings of a control; the stand-in keeps them.</summary>
    public class UserLookAndFeel
    {
        static UserLookAndFeel def;
        public static UserLookAndFeel Default => def ?? (def = new UserLookAndFeel(null) { UseDefaultLookAndFeel = false });
        public UserLookAndFeel(object owner) { Owner = owner; }
        public object Owner { get; }
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public string SkinName { get; set; } = "Default";
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
    }

    /// <summary>A component whose LookAndFeel is the application's default one.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }
}

namespace DevExpress.Skins
{
    public enum SkinElementKind { Default }
}
