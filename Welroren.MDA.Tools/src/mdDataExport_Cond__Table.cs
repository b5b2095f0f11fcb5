/*
 * Attaches a save-file selector to the ExportFileName field of the mdDataExport_Cond table when
 * the host loads its plugins, and provides the socket's factory. The selector is configured for
 * Excel files with a fallback for all files, starting from the user's desktop path type.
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
    public class mdDataExport_Cond__Table : PluginSocket_MDTable
    {
        public override string HostName
        {
            get
            {
                return "mdDataExport_Cond";
            }
        }

        //初始化插件
        protected override void OnLoadPlugins(MDTable sender)
        {
            MDField mdField = null;
            mdField = sender.GetFieldByInterface(HostName, "ExportFileName", true);
            if(mdField != null)
            {
                SaveFileSelector_ForField fieldPlugin1 = null;
                fieldPlugin1 = new SaveFileSelector_ForField(mdField);
                fieldPlugin1.Owner = mdField;
                // The filter string pairs labels with patterns separated by "|": an Excel entry
                // for *.Xls and an all-files entry for *.*.
                fieldPlugin1.DefaultExt = "*.Xls";
                fieldPlugin1.LocalPath = PathType.UserDesk;
                fieldPlugin1.Filter = "ExcelFile(*.Xls)|*.Xls|AllFile(*.*)|*.*";
                // FilterIndex 1 selects the first filter pair, the Excel entry, since the standard
                // file dialog counts filter indexes from 1.
                fieldPlugin1.FilterIndex = 1;
                mdField.AddPlugin(1, fieldPlugin1, 
                    PluginSocketReplaceCode.Add);
            }
        }

    }
    public class  F__296358: BaseSocketFactory 
    { 
        /// <summary>
        /// The host argument is unused; a new mdDataExport_Cond__Table is returned every time.
        /// </summary>
        public override object Create(ISocketDefine host) 
        { 
            return new mdDataExport_Cond__Table(); 
        } 
    } 
}
