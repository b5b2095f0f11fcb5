using MDA.Startup;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;

namespace MDA.Tests.Designer
{
    /// <summary>
    /// A client logged in to the test server by the launcher's switches (section Main, user admin), over which the designer's
    /// entities are built as its forms build them.
    /// </summary>
    public abstract class DesignerClient : System.IDisposable
    {
        protected readonly ServerFixture Server;
        protected readonly AppEnvClient Client;

        protected DesignerClient(ServerFixture server)
        {
            Server = server;
            Client = Program.Login(new LoginInfo(new CommandLineParams(new[] { "-r=" + server.Url, "-t=3", "-s=Main", "-u=admin", "-p=admin" })));
        }

        public void Dispose()
        {
            Client.Dispose();
        }
    }
}
