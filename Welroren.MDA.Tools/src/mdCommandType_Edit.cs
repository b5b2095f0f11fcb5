/*
 * Registers a plugin-form loader on the PlugIn field of mdCommandType_Edit tables, tied to the
 * mdCommandType class code; the factory returns a new socket for each Create call and does not use
 * its host argument.
 */
namespace Welroren.MDA.Tools
{
    using Welroren.MDA.Base;
    using Welroren.MDA.Data;
    using Welroren.MDA.PlugIn;
   

    public class mdCommandType_Edit__Table : PluginSocket_MDTable
    {
        #region PluginSocket_JsHashTable Members

        public override string HostName
        {
            get
            {
                return "mdCommandType_Edit";
            }
        }

        protected override  void OnLoadPlugins(MDTable sender)
        {
            MDField field = null;

            // The field name here is spelled PlugIn; if the lookup returns null the loader is
            // simply not registered.
            field = sender.GetFieldByInterface(this.HostName,"PlugIn",true);
            if (field != null)
            {
                PluginFormLoader c = new PluginFormLoader(field);
            	c.Owner = field;
                c.ClassCode = MDClassCode.mdCommandType;
                field.AddPlugin(1,c,PluginSocketReplaceCode.None);
            }
        }
        #endregion
    }

	public class F__125305 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdCommandType_Edit__Table() ;
		}
	}
}
