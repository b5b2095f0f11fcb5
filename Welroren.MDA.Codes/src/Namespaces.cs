// Namespaces that files of 003 import (using) while none of their types is used here; they are declared
// so that those imports resolve.
namespace Welroren.MDA.Data { }
namespace Welroren.MDA.Base.Logging { }
namespace Welroren.MDA.Expressions { }
namespace Welroren.MDA.MyMDA { }
namespace Welroren.MDA.Query.Expressions { }
