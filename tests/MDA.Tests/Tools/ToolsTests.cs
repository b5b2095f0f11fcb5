using System.Data;
using MDA.Tests.Designer;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Tools
{
    /// <summary>
    /// The designer's tools (folder 005, issue 16) over the test server: control types, controls, commands and the client caches.
    /// </summary>
    [Collection("Server")]
    public class ToolsTests : DesignerClient
    {
        public ToolsTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void TheClientCachesListAndRemoveThePublicEntriesToo()
        {
            MemCacheService.Add(true, "ToolsTests", "a public value", 60, MemCacheItemOption.NoStorage);
            using (MDEntityClient caches = MDEntityClient.Build("mdCacheManage_Client"))
            {
                caches.ExecuteFunction("GetCacheInfo", new FunctionClientContext());
                DataRow row = caches.MTable.Select("CacheName = 'ToolsTests'")[0];
                caches.MTable.DefaultSource.Position = caches.MTable.Rows.IndexOf(row);
                caches.ExecuteFunction("RemoveSelected", new FunctionClientContext());
            }
            Assert.Null(MemCacheService.GetObject(true, "ToolsTests"));
        }

        [Fact]
        public void AControlTypeKeepsTheControlsItContains()
        {
            using (MDEntityClient types = MDEntityClient.Build("mdControlType_Edit"))
            {
                types.Open(new TWhereInfo("ControlType_ID", TWhereOperator.Equal, 14702));
                TBindSource rules = types.GetTable("ContainRule").DefaultSource;
                ((DataRowView)rules.AddNew(true)).Row["SubControlType_ID"] = 2910022;
                rules.EndEdit();
                Assert.True(types.ApplyUpdate(true));
            }
            using (MDEntityClient types = MDEntityClient.Build("mdControlType_Edit"))
            {
                types.Open(new TWhereInfo("ControlType_ID", TWhereOperator.Equal, 14702));
                Assert.Equal("TextBox", types.GetTable("ContainRule").Select("SubControlType_ID = 2910022")[0]["SubControlType_Name"]);
            }
        }

        [Fact]
        public void ControlsAndCommandsChangedInTheDesignerShowInTheirFormOnceTheirCacheIsRefreshed()
        {
            // the client has built the form editor and its ancestor before; a control and a command are retitled in the designer's lists
            int form = FormDefine.GetByName("mdForm.Edit", true).ID;
            string control = FormDefine.GetByID(form).SelfControls["btnCommand_Inheriting_Set"].Control_Title + "+";
            string command = FormDefine.GetByID(49).SelfCommands["FormDefine"].Command_Title + "+";
            Retitle("mdControl_List", "Control_ID", 9915001, "Control_Title", control);
            Retitle("mdCommand_List", "Command_ID", 2910416, "Command_Title", command);
            foreach (string table in new[] { "mdControl", "mdCommand" })
                using (MDEntityClient caches = MDEntityClient.Build("mdTableCache_Edit"))
                {
                    caches.Open(new TWhereInfo("Table_Name", TWhereOperator.Equal, table));
                    caches.ExecuteFunction("RefreshCurrentTable", new FunctionClientContext());
                }
            Assert.Equal(control, FormDefine.GetByID(form).SelfControls["btnCommand_Inheriting_Set"].Control_Title);
            Assert.Equal(command, FormDefine.GetByID(49).SelfCommands["FormDefine"].Command_Title);
        }

        private static void Retitle(string entityName, string idField, int id, string titleField, string title)
        {
            using (MDEntityClient entity = MDEntityClient.Build(entityName))
            {
                entity.Open(new TWhereInfo(idField, TWhereOperator.Equal, id));
                entity.MTable.Rows[0][titleField] = title;
                Assert.True(entity.ApplyUpdate(true));
            }
        }
    }
}
