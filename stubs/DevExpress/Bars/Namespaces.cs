// Part of the stand-in for the DevExpress WinForms controls (not the real suite). The callers import these
// bar namespaces without using a type from them; each holds one small type so that the imports resolve.
namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonControlStyle { Default, Office2007, Office2010 }
}

namespace DevExpress.XtraBars.Utils
{
    public enum BarLinkState { Normal, Highlighted, Pressed, Disabled }
}

namespace DevExpress.XtraBars.Helpers
{
    public enum BarHelperKind { SkinMenu, GalleryMenu }
}
