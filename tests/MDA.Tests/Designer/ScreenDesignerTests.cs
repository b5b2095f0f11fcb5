using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Designer
{
    /// <summary>
    /// The designer's screens (folder 005, issue 16) over the test server: a client that has logged in builds the designer's
    /// entities through the model and Welroren.MDA.Tools attaches their sockets.
    /// </summary>
    [Collection("Server")]
    public class ScreenDesignerTests : DesignerClient
    {
        public ScreenDesignerTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void AFormOpensWithItsControlsAndCommands()
        {
            using (MDEntityClient entity = MDEntityClient.Build("mdForm_Edit"))
            {
                entity.Open(new TWhereInfo("Form_ID", TWhereOperator.Equal, 83));
                Assert.Equal("MainMenu", entity.MTable.Rows[0]["Form_Name"]);
                Assert.Single(entity.GetTable("Command").Select("Command_Name = 'AppExit' and Form_ID = 83"));
                Assert.NotNull(entity.MTable.AsType(typeof(ClientDupChecker_ForTable), false));
                Assert.NotNull(entity.Funcs["Form_Edit", true].AsType(typeof(OpenFormForFunc1), false));
            }
        }
    }
}
