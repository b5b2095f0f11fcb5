// Namespaces that files of this folder import (using) while none of their types is used here; they
// are declared so that those imports resolve.
namespace Welroren.MDA.Base.Client { }
namespace Welroren.MDA.ClientMsg { }
namespace Welroren.MDA.Data { }
namespace Welroren.MDA.DataBase { }
namespace Welroren.MDA.Form { }
namespace Welroren.MDA.Base.Forms { }
namespace Welroren.MDA.Plugin { }
namespace Welroren.MDA.RecForms { }
namespace Welroren.MDA.Sys { }
namespace Welroren.MDA.WinForm { }
namespace Welroren.MDA.Base.mda { }
namespace Lanlanix.Log { }
