/*
 * Gives the ClassTitle field of mdClass_Edit tables a client-side assignor that builds the title
 * from ClassName and Assembly_Name when a record is created or edited; the factory creates the
 * socket.
 */
namespace Welroren.MDA.Tools
{
    using System;

    using Welroren.MDA.Base;
    using Welroren.MDA.Data;
    using Welroren.MDA.PlugIn;
   

    public class mdClass_Edit__Table : PluginSocket_MDTable
    {
        #region PluginSocket_JsHashTable Members

        public override string HostName
        {
            get
            {
                return "mdClass_Edit";
            }
        }

        protected override  void OnLoadPlugins(MDTable sender)
        {
            MDField field = null;

            field = sender.GetFieldByInterface(this.HostName,"ClassTitle",true);
            if (field != null)
            {
                ClientAssignor2_ForField c = new ClientAssignor2_ForField(field);
            	c.Owner = field;
                c.Expr = new Welroren.MDA.Base.EventExpr<Object,IRecContext>(


			delegate (Object s, IRecContext e)
			{
				// Joins the two values with " @ ", so ClassName Foo and Assembly_Name Bar give
				// "Foo @ Bar"; the string after the delegate names the same two fields it reads.
				return e["ClassName"].AsString + " @ " + e["Assembly_Name"].AsString ;
			},
			"ClassName,Assembly_Name"
		);	
                // Both flags are OR-ed together so the assignment runs for new records and for
                // edited ones.
                c.TrigPoint = ClientTableHookerPoint.ATV_NEWREC|ClientTableHookerPoint.ATV_EDITREC;
c.TriggerFields = new string[] {""};
c.NoOverride = false;
c.NoTrig = false;
c.NoLookUp = false;
c.NoModifyAssignedField = false;
c.AJAXType = AJAXTypeCode.Sync;
c.DelayMilliseconds = 0;
                field.AddPlugin(1,c,PluginSocketReplaceCode.None);
            }
        }
        #endregion
    }

	public class F__333202 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdClass_Edit__Table() ;
		}
	}
}
