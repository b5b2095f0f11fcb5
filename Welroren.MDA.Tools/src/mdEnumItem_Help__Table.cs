/*
 * Adds a plugin to the EnumItem_ID field of the mdEnumItem_Help table that opens the mdEnum.Edit
 * form in select mode. F__127869 builds a new socket on each Create call.
 */
using Lanlanix.Log;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Sys;

namespace Welroren.MDA.Tools
{
	public class mdEnumItem_Help__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get
			{
				return "mdEnumItem_Help";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField field;

			//插件(93) 选项.EnumItem_ID.弹出编辑界面
			field = sender.GetFieldByInterface(this.HostName, "EnumItem_ID", true);
			if (field != null)
			{
				var formOpener = new OpenFormForField1(field);
				formOpener.Owner = field;
				formOpener.FormName = "mdEnum.Edit";
				// The constant filter compares Enum_ID, not the EnumItem_ID field this plugin is
				// attached to.
				formOpener.Where = new ConstExpr<string,IRecContext>("<Enum_ID> = @Enum_ID");
				formOpener.Options = FormOpenerOption.OpenInSelectMode;
				field.AddPlugin(1, formOpener, PluginSocketReplaceCode.Before);
			}
			
		}
		
	}

	public class F__127869 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdEnumItem_Help__Table();
		}
	}
}
