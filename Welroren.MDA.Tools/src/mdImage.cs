/*
 * Gives the mdImage table's Image_Name field a multi-select file selector that accepts any file
 * type and writes file content into ImageBin. Unlike the icon table, which uses Uninstall, it uses
 * the WebRoot path type. F__176546 creates the socket.
 */
namespace Welroren.MDA.Tools
{
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using System.Windows.Forms;

	public class mdImage__Table: Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get	
			{ 
				return "mdImage";
			}
		}
		
		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField _HostField = null;
			_HostField = sender.GetFieldByInterface(this.HostName, "Image_Name", true);
			if (_HostField != null)
			{
				OpenFileSelector_ForField _P1 = new OpenFileSelector_ForField(_HostField); 
				_P1.Owner = _HostField;
				_P1.ContentFieldName = "ImageBin";
				_P1.DefaultExt = "*.*";
				_P1.LocalPath = PathType.WebRoot;
				_P1.Filter = "AllFile(*.*)|*.*";
				_P1.FilterIndex = 1;
				_P1.Multiselect = true;
				_HostField.AddPlugin(1, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
		}
	} 
	public class F__176546: Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdImage__Table();
		}
	}	
}
