using System;
using Extensibility;
using EnvDTE;
using EnvDTE80;

namespace Welroren.MDA.Base
{
    public partial class Connect
    {
        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
        /// <param term='application'>Root object of the host application.</param>
        /// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
        /// <param term='addInInst'>Object representing this Add-in.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            VSApp = (DTE2)application;
            Instance = (AddIn)addInInst;
            Server = new VSServer(VSApp, Instance);
            if (connectMode == ext_ConnectMode.ext_cm_UISetup)
            {
                //the command that QueryStatus and Exec answer: Welroren.MDA.Base.Connect.iModel_Process
                object[] contextGUIDS = new object[] { };
                ((Commands2)VSApp.Commands).AddNamedCommand2(Instance, "iModel_Process", "iModel Process", "Answer the iModel client's code editor",
                    true, 59, ref contextGUIDS, (int)vsCommandStatus.vsCommandStatusSupported + (int)vsCommandStatus.vsCommandStatusEnabled,
                    (int)vsCommandStyle.vsCommandStylePictAndText, vsCommandControlType.vsCommandControlTypeButton);
            }
        }
    }
}
