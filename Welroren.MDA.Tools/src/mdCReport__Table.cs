/*
 * Attaches a duplicate-name check to the CReport_Title field of the mdCReport table when the host
 * loads the table's plugins, and provides a factory that builds the socket. OnLoadPlugins looks up
 * the field by HostName and interface name, then configures the checker and adds it to the field.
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
    public class mdCReport__Table : PluginSocket_MDTable
    {
        public override string HostName
        {
            get
            {
                return "mdCReport";
            }
        }

        //初始化插件
        protected override void OnLoadPlugins(MDTable sender)
        {
            MDField mdField = null;
            // When the table exposes no CReport_Title field under this host, the lookup yields
            // null and nothing is attached.
            mdField = sender.GetFieldByInterface(HostName, "CReport_Title", true);
            if(mdField != null)
            {
                ClientDupChecker_ForField fieldPlugin1 = null;
                fieldPlugin1 = new ClientDupChecker_ForField(mdField);
                fieldPlugin1.Owner = mdField;
                // The message reads "template name duplicated" and is a constant, so it is the
                // same for every record.
                fieldPlugin1.Msg = new ConstExpr<string, IRecContext>("模版名称重复");
                mdField.AddPlugin(1, fieldPlugin1, 
                    PluginSocketReplaceCode.Add);
            }
        }

    }
    public class  F__77568: BaseSocketFactory 
    { 
        /// <summary>
        /// The host argument is not used; each call returns a new socket instance.
        /// </summary>
        public override object Create(ISocketDefine host) 
        { 
            return new mdCReport__Table(); 
        } 
    } 
}
