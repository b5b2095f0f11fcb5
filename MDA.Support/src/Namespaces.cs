// Namespaces that the socket files of 004 import (using) while none of their types is used here; they
// are declared so that those imports resolve.
namespace Welroren.MDA.ClientExpress { }
namespace Welroren.MDA.ReportExpress { }
