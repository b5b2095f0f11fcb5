/*
 * Registers a multi-seek lookup plugin on the SubControlType_ID field of the mdControlContainRule
 * table while the host loads plugins, and provides the factory that creates the socket.
 * OnLoadPlugins resolves the field through HostName and configures a single plugin with a constant
 * condition and two assigned fields.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Utils;
using Welroren.MDA.RecForms;

namespace Welroren.MDA.Tools
{
    public class mdControlContainRule__Table : PluginSocket_MDTable
    {
        public override string HostName
        {
            get
            {
                return "mdControlContainRule";
            }
        }

        //初始化插件
        protected override void OnLoadPlugins(MDTable sender)
        {
            MDField mdField = null;
            mdField = sender.GetFieldByInterface(HostName, "SubControlType_ID", true);
            if(mdField != null)
            {
                ClientMultiSeekPlugIn fieldPlugin1 = null;
                fieldPlugin1 = new ClientMultiSeekPlugIn(mdField);
                fieldPlugin1.Owner = mdField;
                // The condition is fixed at true, so it never depends on the record being edited.
                fieldPlugin1.UseCondition = new ConstExpr<bool, IRecContext>(true);
                // Unlike the atom-rule tables, the list includes the owning field
                // SubControlType_ID itself as well as SubControlType_Name.
                fieldPlugin1.AssignFields = new string[] {"SubControlType_ID","SubControlType_Name"};
                fieldPlugin1.PassDup = false;
                mdField.AddPlugin(1, fieldPlugin1, 
                    PluginSocketReplaceCode.Add);
            }
        }

    }
    public class  F__77566: BaseSocketFactory 
    { 
        /// <summary>
        /// The host argument is ignored, and a new socket is built on every call.
        /// </summary>
        public override object Create(ISocketDefine host) 
        { 
            return new mdControlContainRule__Table(); 
        } 
    } 
}
