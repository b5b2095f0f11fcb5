/*
 * Tests reach a running server over WCF, sharing one ServerFixture through the "Server"
 * collection. Each test instance logs in its own admin client in the constructor and ends that
 * session in Dispose. Services are called through ProxyBuild proxies, built either from a service
 * name alone or from the server's URL, protocol and name. Some tests write to the server's data,
 * such as bills, roles and ids, and are built to hold however often they run.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Server
{
    /// <summary>
    /// A client reaches each service of a running server over WCF through the client-side classes.
    /// </summary>
    [Collection("Server")]
    public class ServerTests : IDisposable
    {
        private readonly ServerFixture server;
        /// <summary>
        /// Gives every test a live session for calls that take a session id.
        /// </summary>
        private readonly AppEnvClient client;

        public ServerTests(ServerFixture server)
        {
            this.server = server;
            // The test run's own configuration supplies the client settings, and Admin supplies
            // the credentials.
            client = AppEnvClient.Login(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None), Admin("admin"));
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// Takes the password as a parameter so the refused-login test can reuse the same details.
        /// </summary>
        private LoginInfo Admin(string password)
        {
            return new LoginInfo
            {
                ServerURL = server.Url,
                ProtocalType = MDProtocolType.BasicHttpBinding,
                SectName = "Main",
                User_No = "admin",
                Password = password,
                ComputerName = "localhost"
            };
        }

        [Fact]
        public void LoginGivesTheUsersSessionAndTheSections()
        {
            Assert.NotEqual(Guid.Empty, client.SessionID);
            Assert.Equal("admin", client.UserNo);
            // The proxy is disposed after the call by the using block.
            using (ILoginServer login = new ProxyBuild<ILoginServer>("LoginServer").GetProxyService())
                Assert.Contains("Main", login.GetSections());
            // Both calls must complete without throwing on a fresh session.
            client.KeepLive();
            client.CheckConnect();
        }

        [Fact]
        public void AProxyBuiltWithTheServersAddressReachesItsService()
        {
            // Builds the proxy from an explicit address and protocol rather than from the service
            // name alone.
            using (ILoginServer login = new ProxyBuild<ILoginServer>(server.Url, MDProtocolType.BasicHttpBinding, "LoginServer").GetProxyService())
                Assert.Contains("Main", login.GetSections());
        }

        [Fact]
        public void AnEntityFunctionRunsOnTheServer()
        {
            using (EntityServerClientProxy entity = new EntityServerClientProxy(EntityDefine.GetByName("mymda_Session_Manager", true)))
            {
                FunctionContext context = new FunctionClientContext();
                // InputOutput parameters come back after the call, so Note still reading "kept"
                // shows the round trip preserved it.
                context.Add("Note", ParamDirection.InputOutput, "kept");
                context.Add("Start_Date", ParamDirection.InputOutput, new DateTime(2000, 1, 1));
                entity.ExecuteFunc("DeleteLog", context);
                // The function reports failures in context.Errors rather than throwing, so an
                // empty list means success.
                Assert.Equal(0, context.Errors.Count);
                Assert.Equal("kept", context["Note"].Value);
            }
        }

        [Fact]
        public void TheClientFileManifestIsServed()
        {
            // Builds the manifest inside the server's domain first, so the files compared below
            // exist.
            server.BuildClientFiles();
            string clientApp = Path.Combine(server.InstallPath, "ClientApp");
            IDownload download = new ProxyBuild<IDownload>("DownloadServices").GetProxyService();
            // Each served string must match the file text in ClientApp exactly.
            Assert.Equal(File.ReadAllText(Path.Combine(clientApp, "manifest.v")), download.GetClientConfigFile());
            Assert.Equal(File.ReadAllText(Path.Combine(clientApp, "manifest.version")), download.GetClientVersion());
        }

        [Fact]
        public void TheUsersRolesAreListedAndOneOfThemIsTaken()
        {
            using (ISessionServer session = new ProxyBuild<ISessionServer>("SessionServer").GetProxyService())
            {
                // The list must be exactly Administrators then Users, in that order.
                Assert.Equal(new[] { "Administrators", "Users" }, session.GetUserRoles(client.SessionID).Rows.Cast<DataRow>().Select(r => (string)r["Role_Title"]).Distinct()); // a row a section that has the role
                Assert.True(session.SetRole(client.SessionID, 1)); // whatever the number of the user's login rows it sets (the update takes no section)
                // An id that is not one of the user's roles is refused with false.
                Assert.False(session.SetRole(client.SessionID, 2902999));
            }
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            using (ILoginServer login = new ProxyBuild<ILoginServer>("LoginServer").GetProxyService())
                Assert.Equal(Guid.Empty, login.Login(Admin("wrong")).SessionID);
        }

        [Fact]
        public void TheMetadataCacheIsDownloaded()
        {
            EntityDefine entity = EntityDefine.GetByName("mymda_Session_Manager", true);
            // The definition comes from the downloaded cache, and finding Login among its
            // functions shows the functions came with it.
            Assert.Contains(entity.Funcs, f => f.Name == "Login");
        }

        [Fact]
        public void TheRowsOfAnEntityTableAreFetched()
        {
            using (EntityServerClientProxy entity = new EntityServerClientProxy(EntityDefine.GetByName("mymda_AppEnv", true)))
            {
                // "*" with no where clause reads every row, and the table is taken by its entity
                // name.
                DataTable table = entity.FetchData("mymda_AppEnv", "*", null).Tables["mymda_AppEnv"];
                Assert.Contains(table.Rows.Cast<DataRow>(), r => (string)r["AppEnv_Name"] == "Section");
            }
        }

        [Fact]
        public void AnOrderBillIsSavedWithItsDetailsAndReadBack()
        {
            // Ticks make the bill number unique to this run, so the read-back below finds exactly
            // one bill.
            string billNo = "T" + DateTime.Now.Ticks;
            using (MDEntityClient entity = MDEntityClient.Build("OrderBills_Edit"))
            {
                DataRow bill = entity.MTable.NewRow(true);
                bill["BillNo"] = billNo;
                bill["Amount"] = 31m;
                entity.MTable.Rows.Add(bill);
                // Each array is ProductID, Price, Quatity, SubTotal: 3.5 × 2 = 7 and 12 × 2 = 24,
                // which add up to the master's Amount of 31.
                foreach (decimal[] d in new[] { new[] { 1m, 3.5m, 2m, 7m }, new[] { 3m, 12m, 2m, 24m } })
                {
                    // Passing the bill ties the detail to this master.
                    DataRow detail = entity.DTable.NewRow(true, bill);
                    detail["ProductID"] = (int)d[0];
                    detail["Price"] = d[1];
                    detail["Quatity"] = d[2];
                    detail["SubTotal"] = d[3];
                    entity.DTable.Rows.Add(detail);
                }
                // Saves the master and both details in one call.
                Assert.True(entity.ApplyUpdate());
            }
            // A fresh entity, so what is read back comes from the server, not from the rows just
            // built.
            using (MDEntityClient entity = MDEntityClient.Build("OrderBills_Edit"))
            {
                entity.Open(new TWhereInfo("BillNo", TWhereOperator.Equal, billNo));
                DataRow bill = Assert.Single(entity.MTable.Rows.Cast<DataRow>());
                // A positive ID shows the key was assigned on saving.
                Assert.True((int)bill["ID"] > 0);
                // Sorting makes the check independent of the order the details come back in.
                Assert.Equal(new[] { 7m, 24m }, bill.GetChildRows(entity.DTable.MasterRelation).Select(r => (decimal)r["SubTotal"]).OrderBy(v => v));
            }
        }

        [Fact]
        public void TheCompilePortalGivesTheHostsOfTheAppsOfAnAssemblyAndTheServersMessage()
        {
            using (ICompilePortal portal = new ProxyBuild<ICompilePortal>("CompilePortal").GetProxyService())
            {
                // MDA.Support (32) is app 3's client library, MyApp.Server (10900001) app 10's server library
                List<int> support = portal.GetPluginHostIDs(client.SessionID, 32, true);
                List<int> myApp = portal.GetPluginHostIDs(client.SessionID, 10900001, false);
                Assert.NotEmpty(support);
                Assert.NotEmpty(myApp);
                // A host id must not appear under both libraries.
                Assert.Empty(support.Intersect(myApp));
                // Asking for library 32 with the flag false gives nothing.
                Assert.Empty(portal.GetPluginHostIDs(client.SessionID, 32, false));

                // an MDAException of the service (a session unknown) reaches the client with its message
                FaultException refused = Assert.ThrowsAny<FaultException>(() => portal.GetPluginHostIDs(Guid.Empty, 32, true));
                // The fault message carries the unknown session id.
                Assert.Contains(Guid.Empty.ToString(), refused.Message);
            }
        }

        [Fact]
        public void TheClientClosesAnIdleConnectionBeforeTheServerDoes()
        {
            // the server closes a connection idle for 15 s; a call sent on it as it closed was lost
            client.KeepLive();
            ServicePoint point = ServicePointManager.FindServicePoint(new Uri(server.Url));
            Assert.NotEqual(0, point.CurrentConnections);
            // 12 s is under the server's 15 s, so zero connections at that point can only mean the
            // client closed them.
            Thread.Sleep(12000);
            Assert.Equal(0, point.CurrentConnections);
        }

        [Fact]
        public void NewIdsFollowEachOther()
        {
            // Draws one id at a time from the section's id source.
            IDServer ids = new IDServer(10, client.Section.Section_ID, 1);
            int first = ids.Next;
            Assert.Equal(first + 1, ids.Next);
        }

        [Fact]
        public void IdsTakenInBlocksBesideAnotherClientAreNeverGivenTwice()
        {
            // ids draws in blocks of 10 and other draws one at a time, both from the same source.
            IDServer ids = new IDServer(10, client.Section.Section_ID, 10), other = new IDServer(10, client.Section.Section_ID, 1);
            List<int> given = new List<int>();
            // Records every id of a run, so duplicates across all runs and both clients can be
            // checked at the end.
            Func<int, int> take = n => { int start = ids.Nexts(n); given.AddRange(Enumerable.Range(start, n)); return start; };
            // The block gives first to first + 9. Seven are taken, leaving first + 7 to first + 9.
            int first = take(7);
            Assert.Equal(first + 7, take(5)); // the 3 left, then the block fetched right after them
            // The other client draws an id from the shared source between blocks.
            given.Add(other.Next);
            take(9); // 8 left: too few, and the next block starts after the other client's id
            take(9);
            given.Add(other.Next);
            // Equal counts mean no id was given twice.
            Assert.Equal(given.Count, given.Distinct().Count());
        }
    }
}
