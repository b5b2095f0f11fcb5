using System.Collections.Generic;
using System.Configuration;
using System.Data;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Support
{
    /// <summary>
    /// The support app's screens (MDA.Support, app 3) at the level of their entities: the client builds the entity, the
    /// library's socket attaches its plugins, and the rows go through the test server.
    /// </summary>
    [Collection("Server")]
    public class SupportTests : System.IDisposable
    {
        private readonly ServerFixture server;
        private AppEnvClient client;

        public SupportTests(ServerFixture server)
        {
            this.server = server;
            client = Login("admin", "admin");
        }

        public void Dispose()
        {
            client.Dispose();
        }

        private AppEnvClient Login(string user, string password)
        {
            return AppEnvClient.Login(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None), new LoginInfo
            {
                ServerURL = server.Url,
                ProtocalType = MDProtocolType.BasicHttpBinding,
                SectName = "Main",
                User_No = user,
                Password = password,
                ComputerName = "localhost"
            });
        }

        private void LoginAgain(string user, string password)
        {
            client.Dispose();
            client = Login(user, password);
        }

        private class Hints : IHintServiceImplement
        {
            public readonly List<string> Shown = new List<string>();
            public void HintInfo(string msg) { Shown.Add(msg); }
            public void CloseHint() { }
            public void ShowTitle(string msg) { }
        }

        private static bool SetPassword(int userID, string password, string confirm)
        {
            using (MDEntityClient entity = MDEntityClient.Build("mymda_UserPassWord"))
            {
                entity.MTable.Open(new TWhereInfo("User_ID", TWhereOperator.Equal, userID));
                RecEventContext row = entity.MTable.CurrentRecord(true);
                row["NewPassword"].Value = password;
                row["ConfirmPassword"].Value = confirm;
                return entity.Funcs["Confirm", true].Execute(null);
            }
        }

        [Fact]
        public void ANewPasswordMustBeConfirmedAndLogsInNextTime()
        {
            Hints hints = new Hints();
            IHintServiceImplement before = HintService.Register(hints);
            try
            {
                Assert.False(SetPassword(2902002, "secret", "other"));
                Assert.Equal(new[] { "两次输入的密码必须相同，才能修改密码" }, hints.Shown);
                Assert.Throws<MDAException>(() => Login("user1", "secret").Dispose());

                Assert.True(SetPassword(2902002, "secret", "secret"));
                LoginAgain("user1", "secret");
                Assert.Equal("user1", AppEnv.Current.Session.UserNo);
                Assert.Throws<MDAException>(() => Login("user1", "user1").Dispose());
                Assert.True(SetPassword(2902002, "user1", "user1"));
            }
            finally
            {
                HintService.Register(before);
            }
        }

        private static int[] RolesOf(int userID)
        {
            DataTable links = DataService.GetTable("mymda_UserRole", "Role_ID", new TWhereInfo("User_ID", TWhereOperator.Equal, userID));
            List<int> roles = new List<int>();
            foreach (DataRow row in links.Rows)
                roles.Add(TConvert.ToInt(row[0]));
            roles.Sort();
            return roles.ToArray();
        }

        private static void TickRole(int userID, int roleID, bool assign)
        {
            using (MDEntityClient entity = MDEntityClient.Build("mymda_UserRole_Assign"))
            {
                entity.Open();
                MDTable users = entity.GetTable("UserList");
                users.DefaultSource.Position = users.DefaultSource.LocateKey(userID);
                DataRow role = entity.GetTable("RoleListEx").Rows.Find(roleID);
                role["IsAssign"] = assign;
                role.EndEdit();
                Assert.True(entity.ApplyUpdate());
            }
        }

        [Fact]
        public void RolesTickedForAUserAreHisAfterSaving()
        {
            TickRole(2902002, 1, true);
            Assert.Equal(new[] { 1, 2902001 }, RolesOf(2902002));
            TickRole(2902002, 1, false);
            Assert.Equal(new[] { 2902001 }, RolesOf(2902002));
        }

        private static void ChangeRole(int roleID)
        {
            using (MDEntityClient entity = MDEntityClient.Build("mymda_UserRole_Change"))
            {
                Assert.Equal(1, entity.MTable.Rows.Count);
                entity.MTable.CurrentRecord(true)["DefaultRole_ID"].Value = roleID;
                Assert.True(entity.ApplyUpdate());
            }
        }

        [Fact]
        public void AUserChangesToAnotherOfHisRolesForTheNextLogin()
        {
            Assert.Equal(1, AppEnv.Current.Session.RoleID);
            ChangeRole(2902001);
            LoginAgain("admin", "admin");
            Assert.Equal(2902001, AppEnv.Current.Session.RoleID);
            ChangeRole(1);
        }
    }
}
