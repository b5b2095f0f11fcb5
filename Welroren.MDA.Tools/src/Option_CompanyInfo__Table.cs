/*
 * Attaches image plugins to two fields of the Option_CompanyInfo table socket, LOGO1 and LOGO2,
 * with identical settings. When the framework calls OnLoadPlugins with the table, each field is
 * looked up by this host name. A field that is absent, or is not an MDField, is skipped. F__107300
 * is the factory that builds the socket.
 */
namespace Welroren.MDA.Tools
{
	public class Option_CompanyInfo__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get
			{
				return "Option_CompanyInfo";
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			Welroren.MDA.Base.MDField field = null;
			// The as-cast yields null both when the lookup finds nothing and when it returns
			// another type, so the one null check covers both cases.
			field = sender.GetFieldByInterface(this.HostName, "LOGO1", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.ImagePlugIn plugin1 = new Welroren.MDA.PlugIn.ImagePlugIn(field);
				plugin1.Owner = field;
				plugin1.ImageContentFName = "图标";
				plugin1.ImagePathfName = "图标类型";
				// The filter is a list of description|pattern pairs. The first pair groups every
				// listed image extension, then there is one pair per format, and the last pair
				// matches any file.
				plugin1.ImageFilter = "所有图形文件|*.JPG;*.JPEG;*.JPE;*.JFIF;*.GIF;*.TIF;*.TIFF;*.PNG;*.ICO;*.BMP|JPG (*.JPG;*.JPEG;*.JPE;*.JFIF)|*.JPG;*.JPEG;*.JPE;*.JFIF|GIF (*.GIF)|*.GIF|TIFF (*.TIF;*.TIFF)|*.TIF;*.TIFF|PNG (*.PNG)|*.PNG|ICO (*.ICO)|*.ICO|BMP (*.BMP)|*.BMP|所有文件 (*.*)|*.*";
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
			field = sender.GetFieldByInterface(this.HostName, "LOGO2", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.ImagePlugIn plugin1 = new Welroren.MDA.PlugIn.ImagePlugIn(field);
				plugin1.Owner = field;
				plugin1.ImageContentFName = "图标";
				plugin1.ImagePathfName = "图标类型";
				plugin1.ImageFilter = "所有图形文件|*.JPG;*.JPEG;*.JPE;*.JFIF;*.GIF;*.TIF;*.TIFF;*.PNG;*.ICO;*.BMP|JPG (*.JPG;*.JPEG;*.JPE;*.JFIF)|*.JPG;*.JPEG;*.JPE;*.JFIF|GIF (*.GIF)|*.GIF|TIFF (*.TIF;*.TIFF)|*.TIF;*.TIFF|PNG (*.PNG)|*.PNG|ICO (*.ICO)|*.ICO|BMP (*.BMP)|*.BMP|所有文件 (*.*)|*.*";
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
		}

	} // endof class Option_CompanyInfo__Table

	public class F__107300 : Welroren.MDA.Base.BaseSocketFactory
	{
		/// <summary>
		/// Ignores host and returns a new socket on each call.
		/// </summary>
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new Option_CompanyInfo__Table();
		}
	}
} // endof namespace Welroren.MDA.Tools
