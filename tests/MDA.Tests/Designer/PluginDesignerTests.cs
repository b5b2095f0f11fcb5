using System.Data;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Designer
{
    /// <summary>
    /// The designer's plug-ins over the test server: the partial code and plugins of a socket host, entered through the designer's
    /// entities, compiled by the project's compiler.
    /// </summary>
    [Collection("Server")]
    public class PluginDesignerTests : DesignerClient
    {
        public PluginDesignerTests(ServerFixture server) : base(server)
        {
        }

        /// <summary>Adds a record to a table of a designer's entity as its grid adds one, with the values typed in.</summary>
        private static DataRow Add(MDEntityClient entity, string table, params object[] values)
        {
            TBindSource source = entity.GetTable(table).DefaultSource;
            DataRow row = ((DataRowView)source.AddNew(true)).Row;
            for (int i = 0; i < values.Length; i += 2)
                row[(string)values[i]] = values[i + 1];
            source.EndEdit();
            return row;
        }

        [Fact]
        public void APartialCodeCompilesAndTheServerSocketOfItsHostRunsItsPlugin()
        {
            // the partial code of the inner tools (16301) on the server side, and a plugin on its server function Db_Tidy whose
            // expression calls it; the server builds the host's socket from them when it first builds the entity
            int tidy = EntityDefine.GetByName("mdInnerTool", true).Funcs["Db_Tidy", true].ID;
            using (MDEntityClient code = MDEntityClient.Build("mdPartialCode_Edit"))
            {
                code.Props.SetValue("Owner_ID", 16301);
                code.Props.SetValue("MDClass_Code", (int)MDClassCode.Entity);
                code.Open(new TWhereInfo("Owner_ID", TWhereOperator.Equal, 16301));
                DataRow row = code.MTable.Rows.Count > 0 ? code.MTable.Rows[0] : Add(code, "PartialCode", "IsForClient", false, "IsActive", true);
                row["CodeText"] = "private bool Tidied(FunctionContext e)\r\n{\r\n    e.SetValue(\"Tidied\", ParamDirection.Output, \"by the partial code\");\r\n    return false;\r\n}";
                Assert.True(code.ApplyUpdate(true));
            }
            using (MDEntityClient plugin = MDEntityClient.Build("mdPlugin_Edit"))
            {
                plugin.Open(new TWhereInfo("Owner_ID", TWhereOperator.Equal, tidy));
                if (plugin.MTable.Rows.Count == 0)
                {
                    Add(plugin, "mdPlugin", "Owner_ID", tidy, "Plugin_Title", "Tidy", "MDClass_Code", (int)MDClassCode.Function, "Seq_No", 1,
                        "PluginType_ID", 9905021, "Replace_Code", 1, "IsActive", true);
                    Assert.True(plugin.ApplyUpdate(true));
                    plugin.Open(new TWhereInfo("Owner_ID", TWhereOperator.Equal, tidy));
                }
                foreach (DataRow param in plugin.GetTable("mdPluginParam").Rows)
                    param["ParamValue"] = (int)param["PluginTypeParam_ID"] == 9905022 ? "Tidied(e)" : "MDFunctionAdapterEventType.DftExecute";
                Assert.True(plugin.ApplyUpdate(true));
            }
            using (MDEntityClient tools = MDEntityClient.Build("mdInnerTool"))
            {
                FunctionClientContext context = new FunctionClientContext();
                tools.ExecuteFunction("Db_Tidy", context);
                Assert.Equal("by the partial code", context["Tidied"].AsString);
            }
        }

        [Fact]
        public void APluginTypeAddedInItsGridIsSavedWithTheParameterAddedUnderIt()
        {
            string name = "Type" + System.DateTime.Now.Ticks % 100000000;
            using (MDEntityClient types = MDEntityClient.Build("mdPluginType_Edit"))
            {
                types.MTable.OpenEmpty();
                // the user adds the type in its grid and, with the row still in edit, a parameter in the grid below it
                DataRow type = ((DataRowView)types.MTable.DefaultSource.AddNew(true)).Row;
                type["PluginType_Name"] = name;
                type["MDClass_Code"] = (int)MDClassCode.Function;
                type["ServerClass_ID"] = 9905015;
                DataRow param = ((DataRowView)types.GetTable("Param").DefaultSource.AddNew(true)).Row;
                param["Param_No"] = 1;
                param["Param_Name"] = "Event";
                param["PluginParamType_ID"] = 9905019;
                Assert.True(types.ApplyUpdate(true));
                types.Open(new TWhereInfo("PluginType_Name", TWhereOperator.Equal, name));
                Assert.Equal("Event", Assert.Single(types.GetTable("Param").Select())["Param_Name"]);
            }
        }

        [Fact]
        public void AnErrorInAPartialCodeIsReportedWithItsLine()
        {
            using (MDEntityClient code = MDEntityClient.Build("mdPartialCode_Edit"))
            {
                code.Props.SetValue("Owner_ID", 16301);
                code.Props.SetValue("MDClass_Code", (int)MDClassCode.Entity);
                code.MTable.OpenEmpty();
                Add(code, "PartialCode", "IsForClient", false, "IsActive", true, "CodeText", "private int Broken()\r\n{\r\n    return undefinedName;\r\n}");
                // the client compiles the code of the host's socket on saving it; the user is asked whether to go on with the
                // library built before, answers No, and is told the error with its line
                int asked = 0;
                MDAException error = Assert.Throws<MDAException>(() => AnsweringNo(() => asked++, () => code.ApplyUpdate(true)));
                Assert.Equal(1, asked);
                Assert.Matches(@"File: mdInnerTool__EntityServer\.cs, Line: \d+, Error: .*undefinedName", error.Message);
            }
        }
    }
}
