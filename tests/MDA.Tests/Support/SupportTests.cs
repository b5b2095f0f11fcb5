/*
 * Drives the support app's entities end to end over the shared test server. Each test builds an
 * entity by name with MDEntityClient.Build, opens or fills its main table, runs a function or
 * ApplyUpdate, and checks the outcome with a fresh read, a direct table query or a new login. The
 * constructor logs in as admin and keeps that AppEnvClient in a field. LoginAgain disposes it and
 * replaces it, so AppEnv.Current afterwards reflects the new session. Several tests put seeded
 * rows back before they end, because the next tests read the same databases. A hint recorder and a
 * timer-driven dialog answerer capture what the code under test would show a user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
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
        /// <summary>
        /// Supplies the server URL for every login this class makes.
        /// </summary>
        private readonly ServerFixture server;
        /// <summary>
        /// Replaced on each LoginAgain. Dispose releases whichever client is current at the end of
        /// the test.
        /// </summary>
        private AppEnvClient client;

        public SupportTests(ServerFixture server)
        {
            this.server = server;
            // Every test starts as admin, so AppEnv.Current.Session holds admin's user and role
            // until the test logs in again.
            client = Login("admin", "admin");
        }

        public void Dispose()
        {
            client.Dispose();
        }

        private AppEnvClient Login(string user, string password)
        {
            // Always logs into the section named Main. ComputerName is set to localhost, which the
            // session test reads back from the session row.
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
            // The old client is disposed before the new login. The session test relies on this to
            // find a Logout_Time on the first session.
            client.Dispose();
            client = Login(user, password);
        }

        /// <summary>
        /// Records every message passed to HintInfo, so a test can assert the exact hints shown.
        /// Titles and closing are ignored.
        /// </summary>
        private class Hints : IHintServiceImplement
        {
            public readonly List<string> Shown = new List<string>();
            public void HintInfo(string msg) { Shown.Add(msg); }
            public void CloseHint() { }
            public void ShowTitle(string msg) { }
        }

        /// <summary>
        /// Returns what the Confirm function returns: false when its checks reject the input. The
        /// optional callback gets the entity before its table is opened, so it can change the
        /// entity's functions first.
        /// </summary>
        private static bool SetPassword(int userID, string password, string confirm, Action<MDEntityClient> first = null)
        {
            using (MDEntityClient entity = MDEntityClient.Build("mymda_UserPassWord"))
            {
                if (first != null)
                    first(entity);
                // Only the row of the given user is loaded, and the entity's current record edits
                // that row.
                entity.MTable.Open(new TWhereInfo("User_ID", TWhereOperator.Equal, userID));
                RecEventContext row = entity.MTable.CurrentRecord(true);
                row["NewPassword"].Value = password;
                row["ConfirmPassword"].Value = confirm;
                // Execute reports success as a bool rather than throwing. The tests assert on it
                // directly.
                return entity.Funcs["Confirm", true].Execute(null);
            }
        }

        [Fact]
        public void ANewPasswordMustBeConfirmedAndLogsInNextTime()
        {
            Hints hints = new Hints();
            // Register returns the implementation it replaces. The finally block puts that one
            // back, so later tests do not write into this recorder.
            IHintServiceImplement before = HintService.Register(hints);
            try
            {
                // A confirmation that differs from the password must fail and show exactly one
                // hint, the one asserted on the next line.
                Assert.False(SetPassword(2902002, "secret", "other"));
                Assert.Equal(new[] { "两次输入的密码必须相同，才能修改密码" }, hints.Shown);
                // Logging in with the old password proves that the rejected change left the stored
                // password alone.
                LoginAgain("user1", "user1");

                Assert.True(SetPassword(2902002, "secret", "secret"));
                LoginAgain("user1", "secret");
                Assert.Equal("user1", AppEnv.Current.Session.UserNo);
                // Resets the password to user1, the one the other tests log in with.
                Assert.True(SetPassword(2902002, "user1", "user1"));

                // a stored hash lets in the password it is the hash of, not itself
                string hash = TUtility.GetHashString("secret");
                Assert.True(SetPassword(2902002, hash, hash));
                // Dispose runs only if the login with the hash string unexpectedly succeeds; the
                // assertion then fails because nothing was thrown.
                Assert.ThrowsAny<Exception>(() => Login("user1", hash).Dispose());
                LoginAgain("user1", "secret");
                // Restores the password again after the hash check.
                Assert.True(SetPassword(2902002, "user1", "user1"));
            }
            finally
            {
                HintService.Register(before);
            }
        }

        [Fact]
        public void AFunctionClonedForAnotherEntityLeavesTheChecksOfTheOriginal()
        {
            // A fresh recorder keeps the mismatch hint away from the real hint service.
            IHintServiceImplement before = HintService.Register(new Hints());
            try
            {
                // The callback clones Confirm for the same entity and deactivates the plugins of
                // the clone only. Confirm itself must still reject the mismatch, so SetPassword
                // still returns false.
                Assert.False(SetPassword(2902002, "secret", "other",
                    entity => ((MDFunctionClient)entity.Funcs["Confirm", true].Clone(entity)).DeactivatePlugins()));
            }
            finally
            {
                HintService.Register(before);
            }
        }

        private static int[] RolesOf(int userID)
        {
            // Only Role_ID is selected, so column 0 of each row is the role.
            DataTable links = DataService.GetTable("mymda_UserRole", "Role_ID", new TWhereInfo("User_ID", TWhereOperator.Equal, userID));
            List<int> roles = new List<int>();
            foreach (DataRow row in links.Rows)
                roles.Add(TConvert.ToInt(row[0]));
            // Sorted so the assertions can compare against a fixed ascending array whatever order
            // the query returns.
            roles.Sort();
            return roles.ToArray();
        }

        /// <summary>
        /// Ticks or unticks one role for one user the way the assignment screen does, then asserts
        /// that the save succeeds.
        /// </summary>
        private static void TickRole(int userID, int roleID, bool assign)
        {
            using (MDEntityClient entity = MDEntityClient.Build("mymda_UserRole_Assign"))
            {
                entity.Open();
                MDTable users = entity.GetTable("UserList");
                // Positions UserList on the user before editing a role. RolesOf then shows that
                // the tick was saved for that user.
                users.DefaultSource.Position = users.DefaultSource.LocateKey(userID);
                // Rows.Find looks the role up by the table's primary key.
                DataRow role = entity.GetTable("RoleListEx").Rows.Find(roleID);
                role["IsAssign"] = assign;
                // EndEdit commits the pending edit, so ApplyUpdate sees the row as changed.
                role.EndEdit();
                Assert.True(entity.ApplyUpdate());
            }
        }

        [Fact]
        public void RolesTickedForAUserAreHisAfterSaving()
        {
            // The user starts with role 2902001 only. Ticking role 1 gives { 1, 2902001 }, and
            // unticking it gives back the seeded state.
            TickRole(2902002, 1, true);
            Assert.Equal(new[] { 1, 2902001 }, RolesOf(2902002));
            TickRole(2902002, 1, false);
            Assert.Equal(new[] { 2902001 }, RolesOf(2902002));
        }

        /// <summary>
        /// The entity loads the logged-in user's single row on Build, without an Open call. The new
        /// default role is saved into it.
        /// </summary>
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
            // Admin's session starts in role 1.
            Assert.Equal(1, AppEnv.Current.Session.RoleID);
            ChangeRole(2902001);
            // The new default role shows only in the session of the next login.
            LoginAgain("admin", "admin");
            Assert.Equal(2902001, AppEnv.Current.Session.RoleID);
            // Puts admin's default role back to 1 for the other tests.
            ChangeRole(1);
        }

        /// <summary>
        /// Close followed by Open re-reads from the server, so rows deleted there disappear
        /// locally. The #...# literal is DataTable date syntax, and the sort on Login_Time makes
        /// element 0 the earliest session.
        /// </summary>
        private static DataRow[] OldSessions(MDEntityClient sessions)
        {
            sessions.Close();
            sessions.Open();
            return sessions.MTable.Select("Login_Time < #2022-01-01#", "Login_Time");
        }

        /// <summary>
        /// Runs the step while a timer answers each modal window it opens. As in the client's Main, a modal loop installs no
        /// WinForms synchronization context (Mono's WCF waits on it otherwise).
        /// </summary>
        private static void Answering(Func<Form, DialogResult> answer, Action step)
        {
            WindowsFormsSynchronizationContext.AutoInstall = false;
            using (Timer timer = new Timer { Interval = 100 })
            {
                // Forms already open before the step are excluded, and each answered dialog is
                // added to this list, so every new modal window is answered once.
                List<Form> seen = Application.OpenForms.Cast<Form>().ToList();
                timer.Tick += (s, e) =>
                {
                    // A WinForms Timer ticks only while messages are pumped, which here means
                    // inside the modal loop of a dialog the step opened. The snapshot guards
                    // against the forms collection changing during the scan. The last form is the
                    // most recently opened one.
                    Form dialog = Application.OpenForms.Cast<Form>().ToArray().LastOrDefault(f => f.Modal && !seen.Contains(f));
                    if (dialog == null)
                        return;
                    seen.Add(dialog);
                    // Setting DialogResult on a modal form closes it, and ShowDialog returns this
                    // value.
                    dialog.DialogResult = answer(dialog);
                };
                timer.Start();
                // The step runs on this thread and blocks in the dialog's modal loop, where the
                // timer answers it.
                step();
            }
        }

        [Fact]
        public void TheSessionLogIsDeletedBeforeTheDateAsked()
        {
            // Receives the date the dialog offered before the answer replaces it.
            DateTime asked = DateTime.MinValue;
            using (MDEntityClient sessions = MDEntityClient.Build("mymda_Session_Manager"))
            {
                DataRow[] old = OldSessions(sessions);
                // The seed holds two sessions logged in before 2022.
                Assert.Equal(2, old.Length);
                // The values of the earliest session are kept so that session can be re-added at
                // the end.
                object[] first = old[0].ItemArray;
                Answering(dialog =>
                {
                    // The answer records the offered date, then replaces it with 2021-01-01, so
                    // only sessions before that date are deleted.
                    asked = ((InputDateForm)dialog).SelectedDate;
                    ((InputDateForm)dialog).SelectedDate = new DateTime(2021, 1, 1);
                    return DialogResult.OK;
                }, () => Assert.True(sessions.Funcs["DeleteLog", true].Execute(null)));
                // The dialog's default date is 90 days before today.
                Assert.Equal(DateTime.Today.AddDays(-90), asked.Date);
                // The entity's own table already lacks the deleted session, before any re-read.
                Assert.Single(sessions.MTable.Select("Login_Time < #2022-01-01#"));
                old = OldSessions(sessions);
                // Re-read from the server, the session of 2021-03-01 09:00 remains, because it is
                // later than the chosen cut-off.
                Assert.Equal(new DateTime(2021, 3, 1, 9, 0, 0), old.Single()["Login_Time"]);

                // Re-adds the deleted session with its original values, restoring the seed for the
                // session tests that follow.
                DataRow again = sessions.MTable.NewRow(false);
                again.ItemArray = first;
                sessions.MTable.Rows.Add(again);
                Assert.True(sessions.ApplyUpdate());
            }
        }

        [Fact]
        public void TheSessionOfALoginIsListedAndItsLogoutTimeSetAfterLogout()
        {
            // Kept before LoginAgain disposes this client, so the first session can still be
            // found.
            Guid first = client.SessionID;
            LoginAgain("admin", "admin");
            using (MDEntityClient sessions = MDEntityClient.Build("mymda_Session_Manager"))
            {
                sessions.Open();
                DataRow now = sessions.MTable.Rows.Find(client.SessionID);
                // Admin's new session records user 2, the computer name passed at login, and no
                // logout time yet.
                Assert.Equal(2, TConvert.ToInt(now["User_ID"]));
                Assert.Equal("localhost", now["ComputerName"]);
                Assert.Equal(DBNull.Value, now["Logout_Time"]);
                // Disposing the first client filled in the logout time of its session.
                Assert.True((DateTime)sessions.MTable.Rows.Find(first)["Logout_Time"] <= DateTime.Now);
            }
        }

        [Fact]
        public void ASectionAddedFromTheCurrentOneIsOneToLogInTo()
        {
            // The ticks make the section name new on every run.
            string name = "S" + DateTime.Now.Ticks;
            int dialogs = 0;
            using (MDEntityClient added = MDEntityClient.Build("mymda_Section_Add"))
            {
                // OpenEmpty gives an empty table to type the new section into.
                added.MTable.OpenEmpty();
                DataRow row = added.MTable.NewRow(true);
                // Names the current section as the one the new section is added from.
                row["FromSection_ID"] = AppEnv.Current.Section.ID;
                added.MTable.Rows.Add(row); // as the sections' Add a section does, before the name is typed
                // After the row is added, the typed fields are grouped as one edit that EndEdit
                // commits.
                row.BeginEdit();
                row["Section_Name"] = name;
                row["Section_Title"] = "Copy of Main";
                row["DB_Name"] = "MDA_Data";
                row.EndEdit();
                // Confirm acts on the current row, so the new row is made current.
                added.MTable.DefaultSource.Position = 0;
                // asked to save the new section first, then told that it is added
                Answering(dialog => ++dialogs == 1 ? DialogResult.Yes : DialogResult.OK, () => Assert.True(added.Funcs["Confirm", true].Execute(null)));
            }
            // Two dialogs were answered: the save prompt with Yes, and the notice with OK.
            Assert.Equal(2, dialogs);
            client.Dispose();
            // Logs in directly, because Login always uses the section Main.
            client = AppEnvClient.Login(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None), new LoginInfo
            {
                ServerURL = server.Url,
                ProtocalType = MDProtocolType.BasicHttpBinding,
                SectName = name,
                User_No = "admin",
                Password = "admin",
                ComputerName = "localhost"
            });
            // The session now belongs to the added section.
            Assert.Equal(name, AppEnv.Current.Section.Section_Name);
        }

        [Fact]
        public void CompanyInformationWithItsLogoIsSavedAndReadBack()
        {
            string name = "Company " + DateTime.Now.Ticks;
            // Arbitrary bytes, compared byte for byte after the round trip.
            byte[] logo = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3 };
            using (MDEntityClient info = MDEntityClient.Build("Option_CompanyInfo"))
            {
                info.Open();
                RecEventContext row = info.MTable.CurrentRecord(true);
                row["CompanyName"].Value = name;
                row["LOGO1"].Value = logo;
                Assert.True(info.ApplyUpdate(true)); // as Save, which merges the rows the server hands back
                // After the rows handed back are merged, there is still a single row and no
                // duplicate.
                Assert.Equal(1, info.MTable.Rows.Count);
            }
            // Reading back after a new login shows what the server stored, not what the first
            // entity holds.
            LoginAgain("admin", "admin");
            using (MDEntityClient info = MDEntityClient.Build("Option_CompanyInfo"))
            {
                info.Open();
                RecEventContext row = info.MTable.CurrentRecord(true);
                Assert.Equal(name, row["CompanyName"].AsString);
                // Assert.Equal compares arrays element by element.
                Assert.Equal(logo, (byte[])row["LOGO1"].Value);
            }
        }

        [Fact]
        public void EachSaveOfAPhoneNotStoredBeforeIsStored()
        {
            // TOption.Current is indexed by the entity and the field. The value is cleared so the
            // first save below is of a phone not stored before.
            TOption.Current["Option_CompanyInfo", "Phone"].Value = null; // no phone stored yet
            string phone = "Phone " + DateTime.Now.Ticks;
            using (MDEntityClient info = MDEntityClient.Build("Option_CompanyInfo"))
            {
                info.Open();
                RecEventContext row = info.MTable.CurrentRecord(true);
                // Two saves are made in the same entity. The second must also reach the server,
                // which the fresh entity below reads back.
                row["Phone"].Value = phone + " 1";
                Assert.True(info.ApplyUpdate(true));
                row["Phone"].Value = phone + " 2";
                Assert.True(info.ApplyUpdate(true));
            }
            using (MDEntityClient info = MDEntityClient.Build("Option_CompanyInfo"))
            {
                info.Open();
                Assert.Equal(phone + " 2", info.MTable.CurrentRecord(true)["Phone"].AsString);
            }
        }

        [Fact]
        public void SystemInformationBuiltFromTheOptionValuesIsSavedAndReadBack()
        {
            string title = "System " + DateTime.Now.Ticks;
            using (MDEntityClient info = MDEntityClient.Build("Option_SystemInfo"))
            {
                info.Open();
                RecEventContext row = info.MTable.CurrentRecord(true);
                // The value is read before anything is saved in this test.
                Assert.Equal(1, row["SYS_DateType"].AsInt); // the field's default until one is saved
                row["SYS_Title"].Value = title;
                Assert.True(info.ApplyUpdate());
            }
            // The title is read back in a new session to confirm it was stored.
            LoginAgain("admin", "admin");
            using (MDEntityClient info = MDEntityClient.Build("Option_SystemInfo"))
            {
                info.Open();
                Assert.Equal(title, info.MTable.CurrentRecord(true)["SYS_Title"].AsString);
            }
        }

        /// <summary>
        /// Opens the report formats of form 16283. When prefer is set, it ticks that format alone
        /// and saves. It returns the preferred format's ID, or 0 when none is ticked; Single throws
        /// if more than one is ticked.
        /// </summary>
        private static int PreferredFormat(int? prefer)
        {
            using (MDEntityClient formats = MDEntityClient.Build("mdReportFmt_Prefer"))
            {
                formats.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 16283), true);
                // A freshly opened entity must have nothing to save, even though the ticks were
                // filled in while loading.
                Assert.False(formats.NeedApplyUpdate()); // the ticks filled in as the formats are fetched are no change
                if (prefer != null)
                {
                    foreach (DataRow row in formats.MTable.Rows)
                        row["IsPrefer"] = TConvert.ToInt(row["ReportFmt_ID"]) == prefer;
                    Assert.True(formats.ApplyUpdate());
                }
                DataRow[] preferred = formats.MTable.Select("IsPrefer = true");
                return preferred.Length == 0 ? 0 : TConvert.ToInt(preferred.Single()["ReportFmt_ID"]);
            }
        }

        [Fact]
        public void TheReportFormatAUserPrefersIsMarkedWhenTheFormatsAreListed()
        {
            // Each preference is saved, then read back by a call that changes nothing.
            PreferredFormat(2902802);
            Assert.Equal(2902802, PreferredFormat(null));
            PreferredFormat(2902801);
            Assert.Equal(2902801, PreferredFormat(null));
        }

        [Fact]
        public void TheReportFormatAnotherUserPrefersStaysWhenAUserSavesHis()
        {
            // Preferences are kept per user. User1's choice of 2902802 survives admin saving
            // 2902801.
            LoginAgain("user1", "user1");
            PreferredFormat(2902802);
            LoginAgain("admin", "admin");
            PreferredFormat(2902801);
            LoginAgain("user1", "user1");
            Assert.Equal(2902802, PreferredFormat(null));
        }

        /// <summary>
        /// Opens the roles for one report format, passed as the ReportFmtID property before Open.
        /// It optionally sets one role's tick and saves, then returns that role's tick.
        /// </summary>
        private static bool AssignedToRole(int formatID, int roleID, bool? assign)
        {
            using (MDEntityClient roles = MDEntityClient.Build("mymdaRoleReportAssign"))
            {
                roles.Props.Add("ReportFmtID", ParamDirection.Input, formatID);
                roles.Open();
                // Nothing may be pending right after Open.
                Assert.False(roles.NeedApplyUpdate());
                DataRow role = roles.MTable.Rows.Find(roleID);
                if (assign != null)
                {
                    role["IsAssign"] = assign;
                    Assert.True(roles.ApplyUpdate());
                }
                return TConvert.ToBoolean(role["IsAssign"]);
            }
        }

        [Fact]
        public void AReportFormatAssignedToARoleStaysAssigned()
        {
            // An assignment holds only for its own format: 2902801 is assigned to the role,
            // 2902802 is not, and the last call unassigns it again.
            AssignedToRole(2902801, 2902001, true);
            Assert.True(AssignedToRole(2902801, 2902001, null));
            Assert.False(AssignedToRole(2902802, 2902001, null));
            AssignedToRole(2902801, 2902001, false);
            Assert.False(AssignedToRole(2902801, 2902001, null));
        }
    }
}
