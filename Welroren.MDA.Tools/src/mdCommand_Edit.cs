/*
 * Wires plugins onto fields of mdCommand_Edit tables when the table loads its plugins.
 * Command_Name and Command_Title can open mdCommand.List filtered by their own value, and
 * Command_Name is also filled with a hex code built from Command_ID. Function_ID is limited to
 * references whose Entity_ID matches the parent record and can open mdEntity.Edit, Class_Id is
 * cleared once Function_id holds a value, and Plugin gets a loader for mdCommand. Each field is
 * looked up on its own, so a missing field only skips its own plugins.
 */
namespace Welroren.MDA.Tools
{
    using System;

    using Welroren.MDA.Base;
    using Welroren.MDA.Data;
    using Welroren.MDA.PlugIn;
    using System.IO;
   

    public class mdCommand_Edit__Table : PluginSocket_MDTable
    {
        #region PluginSocket_JsHashTable Members

        public override string HostName
        {
            get
            {
                return "mdCommand_Edit";
            }
        }

        protected override  void OnLoadPlugins(MDTable sender)
        {
            MDField field = null;

            field = sender.GetFieldByInterface(this.HostName,"Command_Name",true);
            if (field != null)
            {
                OpenFormForField1 c = new OpenFormForField1(field);
            	c.Owner = field;
                c.FormName = "mdCommand.List";
                c.Where = new ConstExpr<String,IRecContext>("<command_name>=@Command_Name");
                c.Options = FormOpenerOption.ShowHintText;
                field.AddPlugin(1,c,PluginSocketReplaceCode.None);
            }
            // The same field is fetched again for a second plugin, registered with 2 where the
            // form opener above used 1.
            field = sender.GetFieldByInterface(this.HostName,"Command_Name",true);
            if (field != null)
            {
                ClientAssignor2_ForField c = new ClientAssignor2_ForField(field);
            	c.Owner = field;
                c.Expr = new Welroren.MDA.Base.EventExpr<Object,IRecContext>(


			delegate (Object s, IRecContext e)
			{
				// Formats Command_ID as uppercase hexadecimal after a C__ prefix: Command_ID 255
				// gives "C__FF" and 4096 gives "C__1000".
				return  String.Format("C__{0:X}" , e["Command_ID"].AsInt);
			},
			"Command_ID"
		);	
                c.TrigPoint = ClientTableHookerPoint.ATV_NEWREC|ClientTableHookerPoint.ATV_EDITREC;
// A change to Command_ID triggers the assignment again; NoOverride is true here, while the other
// assignors in these files set it to false.
c.TriggerFields = new string[] {"Command_ID"};
c.NoOverride = true;
c.NoTrig = false;
c.NoLookUp = false;
c.NoModifyAssignedField = false;
c.AJAXType = AJAXTypeCode.Sync;
c.DelayMilliseconds = 0;
                field.AddPlugin(2,c,PluginSocketReplaceCode.None);
            }
            field = sender.GetFieldByInterface(this.HostName,"Command_Title",true);
            if (field != null)
            {
                OpenFormForField1 c = new OpenFormForField1(field);
            	c.Owner = field;
                c.FormName = "mdCommand.List";
                c.Where = new ConstExpr<String,IRecContext>("<Command_Title> = @Command_Title");
                c.Options = FormOpenerOption.ShowHintText;
                field.AddPlugin(1,c,PluginSocketReplaceCode.None);
            }
            field = sender.GetFieldByInterface(this.HostName,"Function_ID",true);
            if (field != null)
            {
                FieldSetRefWherePlugin c = new FieldSetRefWherePlugin(field);
            	c.Owner = field;
                c.Where = new Welroren.MDA.Base.EventTemplate<IRecContext>(


			delegate (Object s, IRecContext e , TextWriter Response)
			{
				 // Writes the filter text straight into Response, taking the value from e.Parent
				 // rather than the current record, so a parent Entity_ID of 42 yields "<Entity_ID>
				 // = 42".
				 Response.Write("<Entity_ID> = ");
Response.Write(e.Parent["Entity_ID"].AsInt);
			},
			"Entity_ID"
		);	
                field.AddPlugin(1,c,PluginSocketReplaceCode.None);
            }
            field = sender.GetFieldByInterface(this.HostName,"Function_ID",true);
            if (field != null)
            {
                OpenFormForField1 c = new OpenFormForField1(field);
            	c.Owner = field;
                c.FormName = "mdEntity.Edit";
                // This opener sets no Options, and its filter takes Entity_ID from the parent
                // through @Parent.
                c.Where = new ConstExpr<String,IRecContext>("<Entity_ID> = @Parent.Entity_ID");
                field.AddPlugin(2,c,PluginSocketReplaceCode.None);
            }
            field = sender.GetFieldByInterface(this.HostName,"Class_Id",true);
            if (field != null)
            {
                ClientAssignor2_ForField c = new ClientAssignor2_ForField(field);
            	c.Owner = field;
                c.Condition = new Welroren.MDA.Base.EventExpr<Boolean,IRecContext>(


			delegate (Object s, IRecContext e)
			{
				// True only when Function_id holds a value, so the assignment below happens only
				// once a function has been chosen.
				return ! e["Function_id"].IsNull;
			},
			"Function_id"
		);	
                // The assigned value is database null, which clears Class_Id whenever the
                // condition holds.
                c.Expr = new ConstExpr<Object,IRecContext>(System.DBNull.Value);
                c.TrigPoint = ClientTableHookerPoint.ATV_NEWREC|ClientTableHookerPoint.ATV_EDITREC;
c.TriggerFields = new string[] {"Function_id"};
c.NoOverride = false;
c.NoTrig = false;
c.NoLookUp = false;
c.NoModifyAssignedField = false;
c.AJAXType = AJAXTypeCode.Sync;
c.DelayMilliseconds = 0;
                field.AddPlugin(1,c,PluginSocketReplaceCode.None);
            }
            field = sender.GetFieldByInterface(this.HostName,"Plugin",true);
            if (field != null)
            {
                PluginFormLoader c = new PluginFormLoader(field);
            	c.Owner = field;
                // Same loader setup as the Plugin field of the mdCommand_List socket, keyed to the
                // mdCommand class code.
                c.ClassCode = MDClassCode.mdCommand;
                field.AddPlugin(2,c,PluginSocketReplaceCode.None);
            }
        }
        #endregion
    }

	public class F__116939 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdCommand_Edit__Table() ;
		}
	}
}
