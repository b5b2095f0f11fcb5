/*
 * Adds icon import to the mdIcon table. On load, the Icon_Name field gets a multi-select file
 * selector limited to .ICO files that stores file content in ImageBin. openFileDialog imports
 * icons straight into the bound data. That dialog expects the owner's DefaultSource to be a
 * BindingSource whose current item is a DataRowView; otherwise its casts throw.
 */
namespace Welroren.MDA.Tools
{
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using System.Data;
	using System.IO;
	using System.Windows.Forms;

	public class mdIcon__Table: Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get	
			{ 
				return "mdIcon";
			}
		}

		public void openFileDialog()
		{
			var dlg = new System.Windows.Forms.OpenFileDialog();
			dlg.Filter = "图标文件 (*.ICO)|*.ICO";
			dlg.Multiselect = true;
			dlg.Title  = "导入图标";
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)   
			{
				var objectRow = ((BindingSource)this.Owner.DefaultSource).Current;
				var dataRow = ((System.Data.DataRowView)objectRow).Row;
				var filenames = dlg.FileNames;
				for (int i=0; i<filenames.Length; i++)
				{
					var bs = System.IO.File.ReadAllBytes(filenames[i]);
					// The first chosen file overwrites the current row and each further file adds
					// a new row, so picking three icons fills the current row and appends two.
					var row = (i == 0) ?
						dataRow:
						((System.Data.DataRowView)((BindingSource)this.Owner.DefaultSource).AddNew()).Row;
					var f = new System.IO.FileInfo(filenames[i]); 
					// The name column gets the file name without its extension, so "save.ico"
					// becomes "save".
					row["Icon_Name"] = System.IO.Path.GetFileNameWithoutExtension(f.Name);
					row["ImageBin"] = bs;
					// EndEdit runs after every file, so each row is committed before the next one
					// is added.
					this.Owner.DefaultSource.EndEdit();
				}
			}
		}

		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			MDField _HostField = null;
			_HostField = sender.GetFieldByInterface(this.HostName, "Icon_Name", true);
			if (_HostField != null)
			{
				OpenFileSelector_ForField _P1 = new OpenFileSelector_ForField(_HostField); 
				_P1.Owner = _HostField;
				_P1.ContentFieldName = "ImageBin";
				_P1.DefaultExt = "*.ICO";
				_P1.LocalPath = PathType.Uninstall;
				_P1.Filter = "图标文件 (*.ICO)|*.ICO";
				_P1.FilterIndex = 1;
				_P1.Multiselect = true;
				_HostField.AddPlugin(1, _P1, PluginSocketReplaceCode.BeforeReplaced);
			}
		}
	} 
	public class F__77625: Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new mdIcon__Table();
		}
	}	
}
