/*
 * Holds the session, server and user details for a login. The second constructor fills them from
 * single-letter command-line switches, applying only non-empty values, with fallbacks for section
 * name and password. It can also install a debugging code editor and always resolves the local
 * host through DNS.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public  class LoginInfo
    {
        public Guid SessionID { get; set; }
        public string ServerURL { get; set; }
        public string SectName { get; set; }
        public string User_No { get; set; }
        public string Password { get; set; }

        public string ComputerName { get; set; }
        public MDProtocolType ProtocalType { get; set; }
        public string Message { get; set; }
        public LoginInfo()
        {

        }

        public LoginInfo(CommandLineParams CommandLineArgs)
        {
            // The same variable holds each switch's value in turn. Text that is not a valid GUID
            // makes the Guid constructor throw.
            string sessionId = CommandLineArgs.GetParam("g");
            if (!string.IsNullOrEmpty(sessionId))
                SessionID = new Guid(sessionId);

            sessionId = CommandLineArgs.GetParam("s");
            if (!string.IsNullOrEmpty(sessionId))
                SectName = sessionId;
            if (string.IsNullOrEmpty(SectName))
                SectName = "default";

            sessionId = CommandLineArgs.GetParam("u");
            if (!string.IsNullOrEmpty(sessionId))
                User_No = sessionId;

            sessionId = CommandLineArgs.GetParam("p");
            if (!string.IsNullOrEmpty(sessionId))
                Password = sessionId;
            else
                Password = string.Empty;

            sessionId = CommandLineArgs.GetParam("r");
            if (!string.IsNullOrEmpty(sessionId))
                ServerURL = sessionId;

            sessionId = CommandLineArgs.GetParam("t");
            // The value is parsed as an integer and cast straight to MDProtocolType; non-numeric
            // text makes int.Parse throw.
            if (!string.IsNullOrEmpty(sessionId))
                ProtocalType = (MDProtocolType)int.Parse(sessionId);

            //-d: the Visual Studio process whose add-in is this client's code editor (debugging plug-in code)
            sessionId = CommandLineArgs.GetParam("d");
            if (!string.IsNullOrEmpty(sessionId))
                CodeEditorService.Editor = new VSCodeEditor(int.Parse(sessionId)) { DebugEnable = true };

            // Stores the DNS-resolved host name, which may be fully qualified rather than the bare
            // machine name.
            System.Net.IPHostEntry IpEntry = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            this.ComputerName = IpEntry.HostName;
        }
    }
}
