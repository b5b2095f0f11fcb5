/*
 * Sets up image import for the entity client named mdImage_Edit. OnLoadPlugins binds the
 * ImportImage function to __DD2017435, which runs openFileDialog. It also links the mdImageGroup
 * table to its mdImage child table through ImageGroup_ID. openFileDialog reads each chosen file
 * into a row of the owner's main table.
 */
namespace Welroren.MDA.Tools
{
	using System.Runtime;
	using System.Data;
	using Welroren.MDA;
	using Welroren.MDA.Base;
	using Welroren.MDA.PlugIn;
	using Welroren.MDA.WinForm;
	using Welroren.MDA.Utils;
	using System.Windows.Forms;
	using System.IO;
	
	
	public class mdImage_Edit__EntityClient : Welroren.MDA.Base.PluginSocket_MDEntityClient
	{
		
		public override string HostName
		{
			get
			{
				return "mdImage_Edit";
			}
		}
		
		public void openFileDialog()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "Images (*.BMP;*.JPG;*.GIF,*.ICO,*.PNG)|*.BMP;*.JPG;*.GIF;*.ICO;*.PNG|All files (*.*)|*.*";
			openFileDialog.Multiselect = true;
			openFileDialog.Title = "导入图片";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				byte[] bytes;
				// The current row of the main table's binding source, or null when it has none;
				// the cast requires DefaultSource to be a BindingSource.
				object current = ((BindingSource)this.Owner.MTable.DefaultSource).Current;
				DataRow dr = (current == null) ? null : ((DataRowView)current).Row;
				string[] filenames = openFileDialog.FileNames;
				int i;
				for (i = 0;(i < filenames.Length);i = (i + 1))
				{
					bytes = File.ReadAllBytes(filenames[i]);
					DataRow newdr;
					// The first file overwrites the current row if there is one; every other file
					// gets a fresh row from AddNew. For example, three files picked while a row is
					// selected fill that row and add two more.
					if ((i == 0) && (dr != null))
					{
						newdr = dr;
					}
					else
					{
						newdr = ((DataRowView)((BindingSource)this.Owner.MTable.DefaultSource).AddNew()).Row;
					}
					FileInfo fi = new FileInfo(filenames[i]);
					// A name already in the row is kept; only an empty name takes the file name,
					// such as photo.png.
					if (TConvert.IsAsNull(newdr["Image_Name"]))
					{
						newdr["Image_Name"] = fi.Name;
					}
					newdr["ImageBin"] = bytes;
					// Ends the edit inside the loop, so each file's row is committed before the
					// next AddNew.
					this.Owner.MTable.DefaultSource.EndEdit();
				}
			}
		}
		
		protected override void OnLoadPlugins(MDEntityClient sender)
		{
			MDFunctionClient fc = null;
			fc = sender.Funcs["ImportImage", true];
			if ((fc != null))
			{
				FuncClientExecutor f1 = new FuncClientExecutor(fc);
				f1.Owner = fc;
				f1.RunExpr = new EventExpr<bool, FunctionContext>(this.__DD2017435, "");
				f1.Options = FuncExecutorOption.EntryOrBuildMenu;
				fc.AddPlugin(1, f1, PluginSocketReplaceCode.NoReplace);
			}
			MDTable t = null;
			t = sender.GetTable("mdImageGroup", true);
			if ((t != null))
			{
				TableRelatedControlorPlugin p = new TableRelatedControlorPlugin(t);
				p.Owner = t;
				p.ChildTable = "mdImage";
				p.RelationField = "ImageGroup_ID";
				p.ParentField = "ImageGroup_ID";
				t.AddPlugin(1, p, PluginSocketReplaceCode.NoReplace);
			}
		}
		
		private bool __DD2017435(object sender, FunctionContext e)
		{
			this.openFileDialog();
			return false;
		}
	}
}
