// Namespaces that files of MDA.PlugIn import (using) while none of their types is used here; they
// are declared so that those imports resolve.
namespace Welroren.MDA.UI { }
namespace Welroren.MDA.Grid { }
namespace Welroren.MDA.Plugin { }
namespace Welroren.MDA.Base.WorkFlow { }
namespace SystemEx { }
namespace Welroren.MDA.Utils.Aop { }
