/*
 * Attaches a form-opening plugin to the ClassCount field of tables hosted under the
 * mdClassType_Edit name, so that field can open the mdClass.Edit form filtered by ClassType_ID.
 * The factory below hands out a new socket on each Create call.
 */
namespace Welroren.MDA.Tools
{
    using System;

    using Welroren.MDA.Base;
    using Welroren.MDA.Data;
    using Welroren.MDA.PlugIn;
   

    public class mdClassType_Edit__Table : PluginSocket_MDTable
    {
        #region PluginSocket_JsHashTable Members

        public override string HostName
        {
            get
            {
                return "mdClassType_Edit";
            }
        }

        protected override  void OnLoadPlugins(MDTable sender)
        {
            MDField field = null;

            // The lookup can return null when the table has no such field, and then nothing is
            // attached.
            field = sender.GetFieldByInterface(this.HostName,"ClassCount",true);
            if (field != null)
            {
                OpenFormForField1 c = new OpenFormForField1(field);
            	c.Owner = field;
                c.FormName = "mdClass.Edit";
                // The filter is a constant text, the same for every record, relating the
                // ClassType_ID column to the @ClassType_ID reference.
                c.Where = new ConstExpr<String,IRecContext>("<ClassType_ID>=@ClassType_ID");
                c.Options = FormOpenerOption.ShowHintText;
                field.AddPlugin(2,c,PluginSocketReplaceCode.None);
            }
        }
        #endregion
    }

	public class F__77563 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdClassType_Edit__Table() ;
		}
	}
}
