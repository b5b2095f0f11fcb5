/*
 * Configures the mdControl_List table's plugins. It sets up a table assignor gated on Function_ID,
 * reference filters for ETable_ID, Field_ID and Function_ID, a title copied from Field_Title into
 * Control_Title, and a plugin loader. Each filter gets a private callback that writes its where
 * fragment to a TextWriter, paired with the field name it reads. Two of these callbacks read
 * Entity_ID from the parent record, and the one for Field_ID reads Etable_ID from the current
 * record.
 */
using System;
using System.IO;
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
    public class mdControl_List__Table : PluginSocket_MDTable
    {
        public override string HostName
        {
            get
            {
                return "mdControl_List";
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
                // As in the edit table, the assignor is set to put DBNull into Field_ID on editing
                // of Function_ID, and only when the callback finds Function_ID nonzero.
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
            mdField = sender.GetFieldByInterface(HostName, "ETable_ID", true);
            if(mdField != null)
            {
                FieldSetRefWherePlugin fieldPlugin1 = null;
                fieldPlugin1 = new FieldSetRefWherePlugin(mdField);
                fieldPlugin1.Owner = mdField;
                // ETable_ID choices are filtered by the parent record's Entity_ID.
                fieldPlugin1.Where = new EventTemplate<IRecContext>(Entity_ID1, "Entity_ID");
                mdField.AddPlugin(1, fieldPlugin1, 
                    PluginSocketReplaceCode.Add);
            }
            mdField = sender.GetFieldByInterface(HostName, "Field_ID", true);
            if(mdField != null)
            {
                FieldSetRefWherePlugin fieldPlugin2 = null;
                fieldPlugin2 = new FieldSetRefWherePlugin(mdField);
                fieldPlugin2.Owner = mdField;
                // Field_ID choices depend on the Etable_ID currently chosen on this record.
                fieldPlugin2.Where = new EventTemplate<IRecContext>(Etable_ID1, "Etable_ID");
                mdField.AddPlugin(1, fieldPlugin2, 
                    PluginSocketReplaceCode.Add);
            }
            mdField = sender.GetFieldByInterface(HostName, "Function_ID", true);
            if(mdField != null)
            {
                FieldSetRefWherePlugin fieldPlugin3 = null;
                fieldPlugin3 = new FieldSetRefWherePlugin(mdField);
                fieldPlugin3.Owner = mdField;
                // Function_ID uses the same parent Entity_ID filter as ETable_ID, through a
                // separate callback with identical output.
                fieldPlugin3.Where = new EventTemplate<IRecContext>(Entity_ID2, "Entity_ID");
                mdField.AddPlugin(1, fieldPlugin3, 
                    PluginSocketReplaceCode.Add);
            }
            mdField = sender.GetFieldByInterface(HostName, "Control_Title", true);
            if(mdField != null)
            {
                ClientAssignor2_ForField fieldPlugin4 = null;
                fieldPlugin4 = new ClientAssignor2_ForField(mdField);
                fieldPlugin4.Owner = mdField;
                // Control_Title receives Field_Title as a string whenever Field_Title changes
                // during editing; NoOverride is false here.
                fieldPlugin4.Expr = new EventExpr<Object, IRecContext>(Field_Title1, "Field_Title");
                fieldPlugin4.TrigPoint = ClientTableHookerPoint.Editing;
                fieldPlugin4.TriggerFields = new string[] {"Field_Title"};
                fieldPlugin4.NoOverride = false;
                fieldPlugin4.NoTrig = false;
                fieldPlugin4.NoLookUp = false;
                fieldPlugin4.NoModifyAssignedField = false;
                fieldPlugin4.AJAXType = AJAXTypeCode.Sync;
                fieldPlugin4.DelayMilliseconds = 0;
                mdField.AddPlugin(1, fieldPlugin4, 
                    PluginSocketReplaceCode.Add);
            }
            mdField = sender.GetFieldByInterface(HostName, "Plugin", true);
            if(mdField != null)
            {
                PluginFormLoader fieldPlugin5 = null;
                fieldPlugin5 = new PluginFormLoader(mdField);
                fieldPlugin5.Owner = mdField;
                fieldPlugin5.ClassCode = MDClassCode.Control;
                // The loader is set to MDClassCode.Control and is registered with 2 as the first
                // argument, not the 1 used by the other plugins.
                mdField.AddPlugin(2, fieldPlugin5, 
                    PluginSocketReplaceCode.Add);
            }
        }


        private bool Function_ID(object sender, IRecContext e)
        {
            // True only when Function_ID is nonzero.
            return e["Function_ID"].AsInt != 0;
        }

        /// <summary>
        /// Reads Entity_ID from e.Parent, not from the current record; for a parent Entity_ID of 7
        /// it writes "&lt;Entity_ID&gt;=7".
        /// </summary>
        private void Entity_ID1(object sender, IRecContext e, TextWriter Response)
        {
            Response.Write("<Entity_ID>=");
            Response.Write(e.Parent["Entity_ID"].AsInt);
        }

        private void Etable_ID1(object sender, IRecContext e, TextWriter Response)
        {
            Response.WriteLine("<table_ID> in");
            Response.Write("(select table_id from mdETable where etable_id=");
            // For Etable_ID 3 the output is "<table_ID> in" on one line, then "(select table_id
            // from mdETable where etable_id=3)".
            Response.Write(e["Etable_ID"].AsInt);
            Response.Write(")");
        }

        /// <summary>
        /// Produces the same text as Entity_ID1, used for the Function_ID filter.
        /// </summary>
        private void Entity_ID2(object sender, IRecContext e, TextWriter Response)
        {
            Response.Write("<Entity_ID>=");
            Response.Write(e.Parent["Entity_ID"].AsInt);
        }
        private Object Field_Title1(Object sender, IRecContext e)
        {
            // Returns the title as a string, so the assigned value is text rather than the raw
            // field value.
            return e["Field_Title"].AsString;
        } 
    }
    public class  F__157074: BaseSocketFactory 
    { 
        /// <summary>
        /// Create ignores host and returns a new instance each call.
        /// </summary>
        public override object Create(ISocketDefine host) 
        { 
            return new mdControl_List__Table(); 
        } 
    } 
}
