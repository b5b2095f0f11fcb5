/*
 * Lets a property grid edit a string property in a modal MDStringFormDesign dialog, taking the
 * dialog's text only when it closes with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Welroren.MDA.Forms
{
	/// <summary>
	/// Class for the string type editor.
	/// </summary>
	public class TStringEditor : UITypeEditor
	{
		public TStringEditor()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;

		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, 
			object value)
		{
			IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(
				typeof(IWindowsFormsEditorService));

			// Non-string values, or a missing editor service, leave the value unchanged; a null
			// result is returned as an empty string.
			if(wfes != null && (value is string || value == null) )
			{
				MDStringFormDesign strForm = new MDStringFormDesign();

				if(value != null) strForm.StrValue = (string)value;

				if(wfes.ShowDialog(strForm) == System.Windows.Forms.DialogResult.OK)
					value = strForm.StrValue;
				strForm.Dispose();
			}

			return value == null? "": value;


		}


	}
}
