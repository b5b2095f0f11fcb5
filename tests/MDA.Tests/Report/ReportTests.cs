using System;
using System.Configuration;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using FastReport.Design.StandardDesigner;
using FastReport.Preview;
using MDA.Tests.Server;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using Welroren.MDA.Report;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Report
{
    /// <summary>
    /// Report formats of a form (the seeded form 16283 over mymda_AppEnv), designed, saved and previewed by a client
    /// of the test server; the windows are answered by a timer as a user would.
    /// </summary>
    [Collection("Server")]
    public class ReportTests : IDisposable
    {
        private const int FormID = 16283;
        private readonly AppEnvClient client;
        private readonly IBaseMDForm form;

        public ReportTests(ServerFixture server)
        {
            client = server.LoginAdmin();
            MDEntityClient entity = MDEntityClient.Build("mymda_AppEnv", true);
            entity.Open();
            form = (IBaseMDForm)new FormProxy(FormDefine.GetByID(FormID), entity).GetTransparentProxy();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        [Fact]
        public void ANewFormatIsDesignedSavedAndListedForItsForm()
        {
            ReportFmtItem item = DesignAndSave(() => ReportService.DesignNew(form));
            Assert.Equal(item.ReportFmtID, ReportFmtService.ReportFmtMngr.GetPrefer(FormID).ReportFmtID);
        }

        [Fact]
        public void ANewCurrentRowFormatIsSavedAsACurrentRowFormat()
        {
            Assert.True(DesignAndSave(() => ReportService.DesignNew(form, new ReportFmtItem { ReportFmtTitle = "Current", PrintCurrentRow = true })).PrintCurrentRow);
        }

        /// <summary>Opens the designer as <paramref name="designNew"/> does, saves under a new title, closes it; gives the saved format.</summary>
        private ReportFmtItem DesignAndSave(Action designNew)
        {
            string title = "Settings " + Guid.NewGuid().ToString("N");
            bool saved = false;
            WhileShown(f =>
            {
                if (f is SaveDialogForm dialog)
                {
                    dialog.ReportName = title;
                    dialog.DialogResult = DialogResult.OK;
                }
                else if (f is ReportDesigner designer && !saved)
                {
                    saved = true;
                    DesignerMenu menu = (DesignerMenu)designer.Designer.Plugins.Find("MainMenu");
                    // the save dialog is answered at a later tick: the timer does not tick within its own handler
                    designer.BeginInvoke((Action)(() =>
                    {
                        menu.miFileSave.RaiseClick();
                        menu.miFileExit.RaiseClick();
                    }));
                }
                else if (!(f is ReportDesigner))
                    f.Close();
            }, designNew);
            return ReportFmtService.GetReportFmts(FormID).Single(r => r.ReportFmtTitle == title);
        }

        [Fact]
        public void ThePreviewPagesHoldTheFormsRows()
        {
            ReportFmtItem item = new ReportFmtItem { FormID = FormID, ReportFmtTitle = "Settings", ReportKindCode = 2, ReportFmt = System.Text.Encoding.UTF8.GetBytes(
                "Title: Settings\nBand: mymda_AppEnv: AppEnv_Name, AppEnv_Value\nBand: FormDefine: Form_Title") };
            int id = ReportFmtService.Add(item);
            Assert.Equal(2, ReportFmtService.ReportFmtMngr.GetReportFmt(id).ReportKindCode);
            string[] lines = null;
            WhileShown(f =>
            {
                if (f is PreviewForm preview)
                {
                    lines = preview.Pages.SelectMany(p => p).ToArray();
                }
                f.Close();
            }, () => ReportService.Preview(form));
            Assert.Equal("Settings", lines[0]);
            Assert.Contains(lines, l => l.StartsWith("Section") && l.EndsWith("Main"));
            Assert.Contains("Application environment", lines);
        }

        [Fact]
        public void ACurrentRowFormatPreviewsTheCurrentRowAlone()
        {
            ReportFmtItem item = new ReportFmtItem { FormID = FormID, ReportFmtTitle = "Current", PrintCurrentRow = true,
                ReportFmt = System.Text.Encoding.UTF8.GetBytes("Band: mymda_AppEnv: AppEnv_Name") };
            form.Entity.MTable.DefaultSource.Position = 1;
            string current = (string)form.Entity.MTable.CurrentRecord(true).Row["AppEnv_Name"];
            string[] lines = null;
            WhileShown(f =>
            {
                if (f is PreviewForm preview)
                    lines = preview.Pages[0];
                f.Close();
            }, () => ReportService.Preview(form, item));
            Assert.Equal(new[] { current, "" }, lines.Skip(4).Take(2));
        }

        /// <summary>Runs a job that opens modal windows, handing the window on top to the user's answer meanwhile; the
        /// answers close a window they do not expect (a message), so that the job ends.</summary>
        private static void WhileShown(Action<Form> answer, Action job)
        {
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    if (Application.OpenForms.Count > 0)
                        answer(Application.OpenForms[Application.OpenForms.Count - 1]);
                };
                timer.Start();
                job();
            }
        }

        /// <summary>A form of the given definition over the given entity, as the report service sees it.</summary>
        private class FormProxy : RealProxy
        {
            private readonly FormDefine define;
            private readonly MDEntityClient entity;

            public FormProxy(FormDefine define, MDEntityClient entity) : base(typeof(IBaseMDForm))
            {
                this.define = define;
                this.entity = entity;
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                object result = call.MethodName == "get_Define" ? define : call.MethodName == "get_Entity" ? (object)entity : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
