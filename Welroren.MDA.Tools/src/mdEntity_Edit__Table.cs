/*
 * Attaches editing plugins to the mdEntity_Edit table. Form loaders go on PlugIn, PartialCode and
 * Documents, and two plugins on Forms either open the mdForm.Edit form or create a default form.
 * HasForms and CreateDefaultForm are the delegates for the two Forms plugins, and both test the
 * same Forms count.
 */
using Lanlanix.Log;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Sys;

namespace Welroren.MDA.Tools
{
	public class mdEntity_Edit__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		private bool HasForms(object sender, IRecContext e)
		{
			return (e["Forms"].AsInt != 0);
		}
		/// <summary>
		/// When Forms is 0, runs the Entity_CreateForm function on the owning entity with a new
		/// client context. It returns true in every case, so the return value never signals whether
		/// a form was made.
		/// </summary>
		private bool CreateDefaultForm(object sender, IRecContext e)
		{
			if (e["Forms"].AsInt == 0)
			{
				this.Owner.Entity.ExecuteFunction("Entity_CreateForm",new FunctionClientContext()); 
			}
			return true;
		}
		public override string HostName
		{
			get
			{
				return "mdEntity_Edit";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField field;

			//插件(41) 功能特性.PlugIn.转向编辑
			field = sender.GetFieldByInterface(this.HostName, "PlugIn", true);
			if (field != null)
			{
				var pluginLoader = new PluginFormLoader(field);
				pluginLoader.Owner = field;
				pluginLoader.ClassCode = MDClassCode.LDBPlugin;
				field.AddPlugin(3, pluginLoader, PluginSocketReplaceCode.Before);
			}
			//插件(42) 功能特性.PartialCode.转向编辑
			field = sender.GetFieldByInterface(this.HostName, "PartialCode", true);
			if (field != null)
			{
				var partialCodeLoader = new PartialCodeFormLoader(field);
				partialCodeLoader.Owner = field;
				partialCodeLoader.KeyFieldName = "Entity_ID";
				partialCodeLoader.ClassCode = MDClassCode.LDBPlugin;
				field.AddPlugin(1, partialCodeLoader, PluginSocketReplaceCode.Before);
			}
			//插件(53) 功能特性.Forms.转向编辑
			field = sender.GetFieldByInterface(this.HostName, "Forms", true);
			if (field != null)
			{
				var formOpener = new OpenFormForField1(field);
				formOpener.Owner = field;
				// HasForms is true only when Forms is non-zero, which is exactly the case in which
				// CreateDefaultForm does nothing. This opener sits at position 1 and the creator
				// at position 2.
				formOpener.Condition = new EventExpr<bool, IRecContext>(new ExprEvent<bool, IRecContext>(this.HasForms), "Forms");
				formOpener.FormName = "mdForm.Edit";
				formOpener.Where = new ConstExpr<string,IRecContext>("<Entity_ID> = @Entity_ID");
				formOpener.Options = FormOpenerOption.OpenInSelectMode;
				field.AddPlugin(1, formOpener, PluginSocketReplaceCode.Before);
			}

			//插件(57) 功能特性.Forms.创建默认窗体
			field = sender.GetFieldByInterface(this.HostName, "Forms", true);
			if (field != null)
			{
				var formCreator = new FieldExecuter(field);
				formCreator.Owner = field;
				formCreator.RunExpr = new EventExpr<bool, IRecContext>(new ExprEvent<bool, IRecContext>(this.CreateDefaultForm), "Forms");
				field.AddPlugin(2, formCreator, PluginSocketReplaceCode.Before);
			}
			//插件(154) 功能特性.Documents.转向编辑
			field = sender.GetFieldByInterface(this.HostName, "Documents", true);
			if (field != null)
			{
				var documentLoader = new DocumentFormLoader(field);
				documentLoader.Owner = field;
				documentLoader.ClassCode = MDClassCode.LDBPlugin;
				field.AddPlugin(1, documentLoader, PluginSocketReplaceCode.Before);
			}
			
		}
		
	}

	public class F__77579 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdEntity_Edit__Table();
		}
	}
}
