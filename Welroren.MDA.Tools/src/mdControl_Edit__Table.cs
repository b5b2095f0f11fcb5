/*
 * Wires editing behaviour onto the mdControl_Edit table. It adds a table-level assignor, a
 * reference filter for the control type, form openers on three ID fields, a generated control name
 * and a plugin loader. OnLoadPlugins builds each plugin, sets its owner and registers it. The
 * private methods are handed to the plugins as callbacks, each paired with the name of the record
 * field it reads. ParentControlTypeWhere writes a filter expression to the supplied TextWriter,
 * ControlName produces the value for Control_Name, and Function_ID gates the table assignor.
 */
using System;
using System.IO;
using System.Data;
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
    public class mdControl_Edit__Table : PluginSocket_MDTable
    {
        public override string HostName
        {
            get
            {
                return "mdControl_Edit";
            }
        }

        //初始化插件
        protected override void OnLoadPlugins(MDTable sender)
        {
            if(sender != null)
            {
                ClientAssignor2_ForTable field = null;
                field = new ClientAssignor2_ForTable(sender);
                field.Owner = sender;
                // The assignor is set to write DBNull into Field_ID, watching Function_ID while
                // editing, and only when the Function_ID callback returns true.
                field.Condition = new EventExpr<bool, IRecContext>(Function_ID, "Function_ID");
                field.AssignTo = "Field_ID";
                field.Expr = new ConstExpr<Object, IRecContext>(DBNull.Value);
                field.TrigPoint = ClientTableHookerPoint.Editing;
                field.TriggerFields = new string[] {"Function_ID"};
                field.NoOverride = false;
                field.NoTrig = false;
                field.NoLookUp = false;
                field.NoModifyAssignedField = false;
                field.AJAXType = AJAXTypeCode.Sync;
                field.DelayMilliseconds = 0;
                sender.AddPlugin(1, field, 
                    PluginSocketReplaceCode.Add);
            }
            MDField mdField = null;
            mdField = sender.GetFieldByInterface(HostName, "ControlType_id", true);
            if(mdField != null)
            {
                FieldSetRefWherePlugin fieldPlugin1 = null;
                fieldPlugin1 = new FieldSetRefWherePlugin(mdField);
                fieldPlugin1.Owner = mdField;
                // The where callback is paired with Parent_ID, the field its output depends on.
                fieldPlugin1.Where = new EventTemplate<IRecContext>(ParentControlTypeWhere, "Parent_ID");
                mdField.AddPlugin(1, fieldPlugin1, 
                    PluginSocketReplaceCode.Add);
            }
            mdField = sender.GetFieldByInterface(HostName, "ETable_ID", true);
            if(mdField != null)
            {
                OpenFormForField1 fieldPlugin2 = null;
                fieldPlugin2 = new OpenFormForField1(mdField);
                fieldPlugin2.Owner = mdField;
                fieldPlugin2.FormName = "mdEntity.Edit";
                // ETable_ID and, below, Function_ID both open mdEntity.Edit with the same
                // condition on the parent record's Entity_ID; all three openers in this method use
                // option Q.
                fieldPlugin2.Where = new ConstExpr<string, IRecContext>("<Entity_ID> = @Parent.Entity_ID");
                fieldPlugin2.Options = FormOpenerOption.Q;
                mdField.AddPlugin(1, fieldPlugin2, 
                    PluginSocketReplaceCode.Add);
            }
            mdField = sender.GetFieldByInterface(HostName, "Field_ID", true);
            if(mdField != null)
            {
                OpenFormForField1 fieldPlugin3 = null;
                fieldPlugin3 = new OpenFormForField1(mdField);
                fieldPlugin3.Owner = mdField;
                fieldPlugin3.FormName = "mdTable.Edit";
                // Here the opener targets mdTable.Edit, restricted by a subquery to the table that
                // owns the current Field_ID.
                fieldPlugin3.Where = new ConstExpr<string, IRecContext>("<Table_ID> in (select Table_ID from mdField where Field_ID = @Field_ID)");
                fieldPlugin3.Options = FormOpenerOption.Q;
                mdField.AddPlugin(1, fieldPlugin3, 
                    PluginSocketReplaceCode.Add);
            }
            mdField = sender.GetFieldByInterface(HostName, "Function_ID", true);
            if(mdField != null)
            {
                OpenFormForField1 fieldPlugin4 = null;
                fieldPlugin4 = new OpenFormForField1(mdField);
                fieldPlugin4.Owner = mdField;
                fieldPlugin4.FormName = "mdEntity.Edit";
                fieldPlugin4.Where = new ConstExpr<string, IRecContext>("<Entity_ID> = @Parent.Entity_ID");
                fieldPlugin4.Options = FormOpenerOption.Q;
                mdField.AddPlugin(1, fieldPlugin4, 
                    PluginSocketReplaceCode.Add);
            }
            mdField = sender.GetFieldByInterface(HostName, "Control_Name", true);
            if(mdField != null)
            {
                ClientAssignor2_ForField fieldPlugin5 = null;
                fieldPlugin5 = new ClientAssignor2_ForField(mdField);
                fieldPlugin5.Owner = mdField;
                // Control_Name is computed from Control_ID by ControlName. NoOverride is true
                // here, unlike the other assignor in this method, and the triggers cover new rows
                // and master and detail data sources.
                fieldPlugin5.Expr = new EventExpr<Object, IRecContext>(ControlName, "Control_ID");
                fieldPlugin5.TrigPoint = ClientTableHookerPoint.NewRow|ClientTableHookerPoint.MasterDS|ClientTableHookerPoint.DetailDS;
                fieldPlugin5.TriggerFields = new string[] {"Control_id","ControlType_id"};
                fieldPlugin5.NoOverride = true;
                fieldPlugin5.NoTrig = false;
                fieldPlugin5.NoLookUp = false;
                fieldPlugin5.NoModifyAssignedField = false;
                fieldPlugin5.AJAXType = AJAXTypeCode.Sync;
                fieldPlugin5.DelayMilliseconds = 0;
                mdField.AddPlugin(1, fieldPlugin5, 
                    PluginSocketReplaceCode.Add);
            }
            mdField = sender.GetFieldByInterface(HostName, "Plugin", true);
            if(mdField != null)
            {
                PluginFormLoader fieldPlugin6 = null;
                fieldPlugin6 = new PluginFormLoader(mdField);
                fieldPlugin6.Owner = mdField;
                fieldPlugin6.ClassCode = MDClassCode.Control;
                // This loader uses MDClassCode.Control and is added with 2 as the first argument,
                // where every other plugin in this method passes 1.
                mdField.AddPlugin(2, fieldPlugin6, 
                    PluginSocketReplaceCode.Add);
            }
        }


        /// <summary>
        /// Returns true only for a nonzero Function_ID, so a zero value leaves the assignor
        /// inactive.
        /// </summary>
        private bool Function_ID(object sender, IRecContext e)
        {
            return e["Function_ID"].AsInt != 0;
        }

        /// <summary>
        /// Writes a where fragment that limits ControlType_ID to the types the parent control's
        /// type may contain. The parent is first searched among the rows of the current row's own
        /// DataTable. Only when none matches is it looked up through ControlDefine.GetByID using
        /// Form_ID.
        /// </summary>
        private void ParentControlTypeWhere(object sender, IRecContext e, TextWriter Response)
        {
            //该变量为父列控件ID
		    int Parent_ID = e["Parent_ID"].AsInt;
		
            RecEventContext ctx = e as RecEventContext;
            // For Parent_ID 12 the filter passed to Select is "Control_ID =12".
            DataRow[] rows = ctx.Row.Table.Select(string.Format("Control_ID ={0}",Parent_ID));
            //父控件为祖先界面的控件时, 取界面的控件定义
            ControlDefine parent = rows.Length > 0 ? null : ControlDefine.GetByID(e["Form_ID"].AsInt, Parent_ID, false);
            //列控件类型
            int ControlType_ID = 0;
            //父控件存在
            if(rows.Length > 0 || parent != null)
            {
                // A parent from ControlDefine is used when present; otherwise rows is non-empty in
                // this branch, so rows[0] exists.
                ControlType_ID = parent != null ? parent.ControlType_ID : TConvert.ToInt(rows[0]["ControlType_ID"]);
                Response.WriteLine(""); 
                // Example: for a parent of ControlType_ID 5 the output is an empty line followed
                // by "<ControlType_ID> in (select SubControlType_ID from mdControlContainRule
                // where ControlType_ID = 5)".
                Response.Write("<ControlType_ID> in (select SubControlType_ID from mdControlContainRule where ControlType_ID = ");
                Response.Write(ControlType_ID );
                Response.WriteLine(")");
            }
            //父控件不存在
            else
            {
                Response.WriteLine(""); 
                // When no parent is found anywhere, the filter pins ControlType_ID to one fixed
                // value.
                Response.WriteLine("<ControlType_ID> =14694");
            }
        }
        private Object ControlName(Object sender, IRecContext e)
        {
            // Formats Control_ID as uppercase hexadecimal after a C__ prefix, so 255 gives C__FF
            // and 4096 gives C__1000.
            return string.Format("C__{0:X}",e["Control_ID"].AsInt);
        } 
    }
    public class  F__77564: BaseSocketFactory 
    { 
        /// <summary>
        /// The host argument is not used; a new socket is returned per call.
        /// </summary>
        public override object Create(ISocketDefine host) 
        { 
            return new mdControl_Edit__Table(); 
        } 
    } 
}
