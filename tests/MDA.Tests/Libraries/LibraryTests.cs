/*
 * Checks against the shared test server that building entities on a logged-in admin client
 * attaches the plugins of each library's sockets. Each test builds one entity by name, or by table
 * with BuildByTable. It then asks a table, field or function for a plugin type with AsType. xUnit
 * creates an instance for every test, so the login in the constructor and the Dispose after it
 * happen once per test.
 */
using System.Configuration;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Xunit;

namespace MDA.Tests.Libraries
{
    /// <summary>
    /// A client that has logged in loads each app's client library through the model (mdApp.ClientDll_ID, mdAssembly) and
    /// its SocketProvider's sockets attach their plugins to the hosts the client builds.
    /// </summary>
    [Collection("Server")]
    public class LibraryTests : System.IDisposable
    {
        private readonly AppEnvClient client;

        public LibraryTests(ServerFixture server)
        {
            // LoginAdmin returns the client that each test's entities are built on; it is kept for
            // Dispose.
            client = server.LoginAdmin();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        [Fact]
        public void MyAppsSocketsAttachToItsOrderBillAndDetails()
        {
            using (MDEntityClient entity = MDEntityClient.Build("OrderBills_Edit"))
            {
                MDTable details = entity.GetTable("OrderDetails_Edit");
                // The SubTotal field must carry ClientAssignor2_ForField, and the details table
                // must carry TableAmtSumPlugin.
                Assert.NotNull(details.Fields["SubTotal"].AsType(typeof(ClientAssignor2_ForField), false));
                Assert.NotNull(details.AsType(typeof(TableAmtSumPlugin), false));
            }
        }

        [Fact]
        public void CodesBaseTableSocketAttachesTheCacheToACachedTable()
        {
            // BuildByTable builds the entity from the table name instead of a form name.
            using (MDEntityClient entity = MDEntityClient.BuildByTable("mymda_Section", false))
                Assert.NotNull(entity.MTable.AsType(typeof(TableCacheHandler), false));
        }

        [Fact]
        public void SupportsSocketAttachesToTheSessionManager()
        {
            using (MDEntityClient entity = MDEntityClient.Build("mymda_Session_Manager"))
                Assert.NotNull(entity.Funcs["DeleteLog", true].AsType(typeof(FuncParamClient), false));
        }

        [Fact]
        public void ToolsSocketAttachesToTheCacheManager()
        {
            using (MDEntityClient entity = MDEntityClient.Build("mdCacheManage_Client"))
                Assert.NotNull(entity.GetTable("mdCacheManage_Item").AsType(typeof(MDTableEventPlugin), false));
        }
    }
}
