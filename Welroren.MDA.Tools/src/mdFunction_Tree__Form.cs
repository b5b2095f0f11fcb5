using System.Windows.Forms;
using DevExpress.XtraTreeList;
using Welroren.MDA.Base;

namespace Welroren.MDA.Tools
{
	// the part of mdFunction_Tree__Form that holds its form event: the function tree (the ancestors or inheritors of
	// a function, opened on its record) shows its nodes expanded once the form has loaded its records
	public partial class mdFunction_Tree__Form
	{
		private bool __DD211965(object sender, object e)
		{
			ExpandTrees(((IBaseMDForm)sender).AsForm);
			return false;
		}

		private static void ExpandTrees(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is TreeList)
					((TreeList)c).ExpandAll();
				else
					ExpandTrees(c);
			}
		}
	}
}
