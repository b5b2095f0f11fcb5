// Namespaces that files of this folder import (using) while none of their types is used here; they
// are declared so that those imports resolve.
namespace Welroren.MDA.UI { }
namespace Welroren.MDA.Query { }
namespace Welroren.MDA.Meta { }
namespace Welroren.MDA.Base.Control { }
