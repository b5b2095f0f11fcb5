using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MDA.Startup;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.MyApp
{
    /// <summary>
    /// MyApp (app 10, the default app of a login) over the test server: its forms open from the workbench's main menu, and
    /// its entities, built through the model with MyApp's sockets, keep its rules and save to MDA_Data.
    /// </summary>
    [Collection("Server")]
    public class MyAppTests : IDisposable
    {
        private readonly AppEnvClient client;

        public MyAppTests(ServerFixture server)
        {
            client = Program.Login(new LoginInfo(new CommandLineParams(new[] { "-r=" + server.Url, "-t=3", "-s=Main", "-u=admin", "-p=admin" })));
        }

        public void Dispose()
        {
            client.Dispose();
        }

        private static DataRow AddDetail(MDEntityClient bill, decimal price, decimal quatity)
        {
            MDTable details = bill.GetTable("OrderDetails_Edit");
            details.DefaultSource.AddNew(true);
            RecEventContext detail = details.CurrentRecord(true);
            detail["Price"].Value = price;
            detail["Quatity"].Value = quatity;
            details.DefaultSource.EndEdit(true);
            return details.DefaultSource.Row;
        }

        [Fact]
        public void AnEntryOfTheMainMenuOpensItsFormInTheWorkbench()
        {
            TUtility.IsRuntime = true; // as the launcher's Main
            try
            {
                using (Form main = Program.CreateWorkbench(client).MainForm)
                {
                    main.Show();
                    Program.OpenMainMenu();
                    Application.DoEvents();
                    IBaseMDForm menu = main.MdiChildren.OfType<IBaseMDForm>().Single(f => f.Define.ID == AppDefine.Current.MainMenuForm_ID);
                    Assert.Contains(menu.Entity.GetTable("mdMenu").Rows.Cast<DataRow>(), r => (int)r["Menu_ID"] == 10900393);
                    MDTable cond = menu.Entity.GetTable("mdMenu_Cond");
                    cond.CurrentRecord(true)["Pick_ID"].Value = 10900393;
                    Application.DoEvents();
                    Assert.Contains(main.MdiChildren.OfType<IBaseMDForm>(), f => f.Define.Form_Name == "OrderBills_Edit");
                }
            }
            finally
            {
                TUtility.IsRuntime = false;
            }
        }

        [Fact]
        public void ABillSavesWithTheSubTotalsOfItsDetailsAndTheirSumAsAmount()
        {
            string no = "B-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (MDEntityClient bill = MDEntityClient.Build("OrderBills_Edit"))
            {
                bill.Open(new TWhereInfo("ID", TWhereOperator.Equal, -1));
                bill.MTable.DefaultSource.AddNew(true);
                bill.MTable.CurrentRecord(true)["BillNo"].Value = no;
                bill.MTable.DefaultSource.EndEdit(true);
                DataRow first = AddDetail(bill, 2.5m, 4);
                AddDetail(bill, 3, 2);
                Assert.Equal(10m, first["SubTotal"]);
                Assert.Equal(16m, bill.MTable.DefaultSource.Row["Amount"]);
                Assert.True(bill.ApplyUpdate());
            }
            using (MDEntityClient bill = MDEntityClient.Build("OrderBills_Edit"))
            {
                bill.Open(new TWhereInfo("BillNo", TWhereOperator.Equal, no));
                Assert.Equal(16m, TConvert.ToDecimal(bill.MTable.DefaultSource.Row["Amount"]));
                Assert.Equal(2, bill.GetTable("OrderDetails_Edit").DefaultSource.Count);
            }
        }

        [Fact]
        public void AProductPickedForADetailBringsItsPrice()
        {
            using (MDEntityClient bill = MDEntityClient.Build("OrderBills_Edit"))
            {
                bill.Open(new TWhereInfo("ID", TWhereOperator.Equal, 1));
                MDTable details = bill.GetTable("OrderDetails_Edit");
                details.DefaultSource.AddNew(true);
                details.CurrentRecord(true)["ProductID"].Value = 3;
                Assert.Equal(12m, TConvert.ToDecimal(details.DefaultSource.Row["Price"]));
            }
        }

        [Fact]
        public void AProductAddedUnderAGroupIsOfThatGroupAndADeletedOneIsGone()
        {
            string name = "P-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (MDEntityClient products = MDEntityClient.Build("Products_Edit"))
            {
                products.Open();
                MDTable groups = products.GetTable("ProductGroups_Edit");
                groups.DefaultSource.Position = groups.DefaultSource.LocateKey(2);
                MDTable items = products.GetTable("Products_Edit");
                string[] names = items.DefaultSource.List.Cast<DataRowView>().Select(r => (string)r["Name"]).ToArray();
                Assert.Contains("Tea", names);
                Assert.DoesNotContain("Apple", names);
                items.DefaultSource.AddNew(true);
                items.CurrentRecord(true)["Name"].Value = name;
                items.DefaultSource.EndEdit(true);
                Assert.Equal(2, items.DefaultSource.Row["ProductGroupID"]);
                Assert.True(products.ApplyUpdate());
            }
            Assert.Equal(2, TConvert.ToInt(DataService.GetTable("Products_Edit", "ProductGroupID", new TWhereInfo("Name", TWhereOperator.Equal, name)).Rows[0][0]));
            using (MDEntityClient products = MDEntityClient.Build("Products_Edit"))
            {
                products.Open();
                MDTable groups = products.GetTable("ProductGroups_Edit");
                groups.DefaultSource.Position = groups.DefaultSource.LocateKey(2);
                MDTable items = products.GetTable("Products_Edit");
                int position = items.DefaultSource.Locate("Name", name);
                Assert.True(position >= 0);
                items.DefaultSource.Position = position;
                Assert.True(items.DefaultSource.Delete(false));
                Assert.True(products.ApplyUpdate());
            }
            Assert.Equal(0, DataService.GetTable("Products_Edit", "ID", new TWhereInfo("Name", TWhereOperator.Equal, name)).Rows.Count);
        }
    }
}
