// Namespaces that files of this folder import (using) while none of their types is used here; they
// are declared so that those imports resolve.
namespace Welroren.MDA.Base.Events { }
namespace Welroren.MDA.Core.MDForms.MasterDetail { }
namespace Welroren.MDA.Core.MDForms.MRUTopTen { }
namespace Welroren.MDA.Utils.Print { }
