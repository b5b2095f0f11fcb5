/*
 * Attaches a file-picker plugin to the FileName field of the mdDocument_Edit table when plugins
 * are loaded. F__298496 ignores its host argument and returns a new socket on each Create call.
 */
using Lanlanix.Log;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Sys;

namespace Welroren.MDA.Tools
{
	public class mdDocument_Edit__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get
			{
				return "mdDocument_Edit";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField field;

			//插件(155) 业务单据编辑界面.文件名.弹出文件选择窗口
			field = sender.GetFieldByInterface(this.HostName, "FileName", true);
			if (field != null)
			{
				// This picker allows several files at once, unlike the one in the mdDocument
				// socket. It names FileContent as its content field and resolves paths as
				// attachments.
				var fileSelector = new OpenFileSelector_ForField(field);
				fileSelector.Owner = field;
				fileSelector.ContentFieldName = "FileContent";
				fileSelector.DefaultExt = "*.*";
				fileSelector.LocalPath = PathType.Attach;
				fileSelector.Filter = "AllFile(*.*)|*.*";
				fileSelector.FilterIndex = 1;
				fileSelector.Multiselect = true;
				field.AddPlugin(1, fileSelector, PluginSocketReplaceCode.Before);
			}
		}
		
	}

	public class F__298496 : BaseSocketFactory
	{
		public override object Create(ISocketDefine host)
		{
			return new mdDocument_Edit__Table();
		}
	}
}
