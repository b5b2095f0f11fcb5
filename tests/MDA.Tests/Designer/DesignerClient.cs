using System;
using System.Windows.Forms;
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
    public abstract class DesignerClient : IDisposable
    {
        protected readonly ServerFixture Server;
        protected readonly AppEnvClient Client;

        protected DesignerClient(ServerFixture server)
        {
            Server = server;
            Client = Program.Login(new LoginInfo(new CommandLineParams(new[] { "-r=" + server.Url, "-t=3", "-s=Main", "-u=admin", "-p=admin" })));
        }

        /// <summary>Runs a job during which each modal window that it shows (a question) is answered No.</summary>
        protected static void AnsweringNo(Action answered, Action job)
        {
            Answering(DialogResult.No, answered, job);
        }

        /// <summary>Runs a job during which each modal window that it shows (a question) is given the answer.</summary>
        protected static void Answering(DialogResult answer, Action answered, Action job)
        {
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                        if (form.Modal)
                        {
                            form.DialogResult = answer;
                            answered();
                            return;
                        }
                };
                timer.Start();
                job();
            }
        }

        public void Dispose()
        {
            Client.Dispose();
        }
    }
}
