// Part of the stand-in for the DevExpress WinForms controls (not the real suite). The callers import these
// namespaces; each holds one small type (used where a caller uses it, otherwise only so that the import resolves).
using System;
using System.Windows.Forms;

namespace DevExpress.Utils.Serializing
{
    /// <summary>Marks a property saved with a layout.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute { }
}

namespace DevExpress.Utils.Paint
{
    public enum XPaintStyle { Default, Flat, Skin }
}

namespace DevExpress.Utils.Design
{
    public enum DesignerKind { Default }
}

namespace DevExpress.XtraEditors.Paint
{
    public enum PaintKind { Default }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical }
    /// <summary>Shows error icons beside controls.</summary>
    public class DXErrorProvider : ErrorProvider
    {
        public void SetError(Control control, string text, ErrorType type) => SetError(control, text);
    }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText }
}

namespace DevExpress.XtraVerticalGrid
{
    public enum TreeButtonStyle { Default, ExplorerBar, TreeView }
}
