/*
 * Sets up the mdPath_TreeHelps table's fields in OnLoadPlugins by looking up three fields under
 * this host's interface name. Path_Name opens the modal mdPath.Edit form. Path_Title and
 * Short_Name get client assignors backed by the two private delegates below, so the name flows
 * into the title and the title into the short name. A field that cannot be found is simply
 * skipped.
 */
using System;
using Welroren.MDA;

namespace Welroren.MDA.Tools

{
    /// <summary>
    /// 表格扩展[mdPath_TreeHelps] 路径父查子
    /// </summary>
    public class mdPath_TreeHelps__Table : Welroren.MDA.Base.PluginSocket_MDTable
    {
        #region override
        /// <summary>
        /// 插件容器的名称
        /// </summary>
        public override string HostName
        {
            get { return "mdPath_TreeHelps"; }
        }
        #endregion

        #region 重载

        /// <summary>
        /// 加载插件
        /// </summary>
        /// <param name="sender"></param>
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
        {
            Welroren.MDA.Base.MDField field = null;
            // A null result skips this block, so Path_Title and Short_Name are still configured if
            // Path_Name is absent.
            field = sender.GetFieldByInterface(this.HostName, "Path_Name", true);
            if (field != null)
            {
                Welroren.MDA.PlugIn.OpenFormForField1 plugin = null;
                plugin = new Welroren.MDA.PlugIn.OpenFormForField1(field);
                plugin.Owner = field;
                // Opens mdPath.Edit modally with no Where filter set, the same opener setup as the
                // Help and List extensions.
                plugin.FormName = "mdPath.Edit";
                plugin.Options = ((Welroren.MDA.PlugIn.FormOpenerOption)(Welroren.MDA.PlugIn.FormOpenerOption.Modal));

                field.AddPlugin(1, plugin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
            }

            field = sender.GetFieldByInterface(this.HostName, "Path_Title", true);
            if (field != null)
            {
                Welroren.MDA.PlugIn.ClientAssignor2_ForField plugin = null;
                plugin = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(field);
                plugin.Owner = field;
                // Evaluates __DD318844 for Path_Title: a record whose Path_Name is "archive"
                // yields "archive".
                plugin.Expr =  new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(this.__DD318844,"Path_Name");

                ((Welroren.MDA.PlugIn.BaseTableFieldClientExecutor)plugin).TrigPoint = Welroren.MDA.PlugIn.ClientTableHookerPoint.PE;
                ((Welroren.MDA.PlugIn.BaseTableFieldClientExecutor)plugin).TriggerFields = new string[] { "" };
                // NoOverride is true, as in Help and List, whereas the edit extension leaves it
                // false; the other three flags are false.
                plugin.NoOverride = true;
                plugin.NoTrig = false;
                plugin.NoLookUp = false;
                plugin.NoModifyAssignedField = false;
                ((Welroren.MDA.PlugIn.BaseTableFieldClientExecutor)plugin).AJAXType = Welroren.MDA.Base.AJAXTypeCode.None;
                ((Welroren.MDA.PlugIn.BaseTableFieldClientExecutor)plugin).DelayMilliseconds = 0;

                field.AddPlugin(1, plugin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
            }

            field = sender.GetFieldByInterface(this.HostName, "Short_Name", true);
            if (field != null)
            {
                Welroren.MDA.PlugIn.ClientAssignor2_ForField plugin = null;
                plugin = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(field);
                plugin.Owner = field;
                // Evaluates __DD318854, reading Path_Title, so Short_Name follows the title, which
                // itself follows Path_Name through the assignor above.
                plugin.Expr =  new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(this.__DD318854,"Path_Title");

                ((Welroren.MDA.PlugIn.BaseTableFieldClientExecutor)plugin).TrigPoint = Welroren.MDA.PlugIn.ClientTableHookerPoint.PE;
                ((Welroren.MDA.PlugIn.BaseTableFieldClientExecutor)plugin).TriggerFields = new string[] { "" };
                plugin.NoOverride = true;
                plugin.NoTrig = false;
                plugin.NoLookUp = false;
                plugin.NoModifyAssignedField = false;
                ((Welroren.MDA.PlugIn.BaseTableFieldClientExecutor)plugin).AJAXType = Welroren.MDA.Base.AJAXTypeCode.None;
                ((Welroren.MDA.PlugIn.BaseTableFieldClientExecutor)plugin).DelayMilliseconds = 0;

                // Like the other two plugins here, registered at position 1 in Replace mode.
                field.AddPlugin(1, plugin, Welroren.MDA.Base.PluginSocketReplaceCode.Replace);
            }

        }

        /// <summary>
        /// Returns Path_Name as a string; sender is not read.
        /// </summary>
        private object __DD318844(object sender, Welroren.MDA.Base.IRecContext e)
        {
            return e["Path_Name"].AsString;
        }

        /// <summary>
        /// Returns Path_Title as a string; sender is not read.
        /// </summary>
        private object __DD318854(object sender, Welroren.MDA.Base.IRecContext e)
        {
            return e["Path_Title"].AsString;
        }

        #endregion



    }
}
