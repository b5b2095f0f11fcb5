// A namespace that the socket files of MyApp import (using) while none of its types is used here; it is
// declared so that the import resolves.
namespace Welroren.MDA.MyAssistant { }
