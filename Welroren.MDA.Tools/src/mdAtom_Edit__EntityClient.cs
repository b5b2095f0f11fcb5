/*
 * Attaches two plugins to the mdAtom_Edit entity. The OpenEdit function gets a form opener for
 * mdAtom_Edit, and the Group table gets a related-table controller for Atom. Each plugin is
 * registered only when its lookup returns non-null, and F__16247 creates the socket.
 */
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Tools;


namespace Welroren.MDA.Tools 
{
    public class mdAtom_Edit__EntityClient : PluginSocket_MDEntityClient
    {
		
		//该插件的承载者：Atom实体类插件
        public override string HostName
        {
            get { return "mdAtom_Edit"; }
        }
        protected override void OnLoadPlugins(MDEntityClient sender)
        {
            MDFunctionClient aFunc = null;

			// OpenEdit.
			aFunc = sender.Funcs["OpenEdit"];
			if (aFunc != null)
			{
				OpenFormForFunc1 aPlugin = new OpenFormForFunc1(aFunc);
				aPlugin.Owner = aFunc;
				aPlugin.FormName = "mdAtom_Edit";
				// The where text compares the Atom_ID field with the @Atom_ID parameter.
				aPlugin.Where = new ConstExpr<string,IRecContext>("<Atom_ID> = @Atom_ID");
				aPlugin.OpenOptions = FormOpenerOption.RelatedForm;
				aPlugin.Options = FuncExecutorOption.DisabledByMeta;
				aPlugin.NewForm = false;
				aPlugin.SameEntity = true;
				aFunc.AddPlugin(1,aPlugin);
			}

			MDTable aTable = null;
			aTable = sender.GetTable("Group");
			if (aTable != null)
			{
				TableRelatedControlorPlugin aPlugin = new TableRelatedControlorPlugin(aTable);
				aPlugin.Owner = aTable;
				// Atom rows are tied to Group through their AtomGroup_ID field.
				aPlugin.ChildTable = "Atom";
				aPlugin.RelationField = "AtomGroup_ID";
				aTable.AddPlugin(1,aPlugin);
			}

        }

    }
	
	public class F__16247 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdAtom_Edit__EntityClient();
		}
	}
}
