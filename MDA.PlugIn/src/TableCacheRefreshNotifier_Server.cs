/*
 * Exposes the cache refresh executor under another type name, adding no behavior of its own.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    public class TableCacheRefreshNotifier_Server : TableCacheRefresh_FuncAdapter
    {
        public TableCacheRefreshNotifier_Server(MDFunctionAdapter func) : base(func)
        {

        }
    }
}
