/*
 * Edits a font parameter as the text of a C# expression. TextSeeking opens a FontDialog and, on
 * OK, saves an expression built from the family name, size and integer style, for example new
 * System.Drawing.Font("Arial",9F, (System.Drawing.FontStyle)1). TextChanged saves typed text
 * unchanged, and TextChanging accepts every edit.
 */
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using DevExpress.XtraEditors;
using System.Drawing;
using System.Drawing.Design;
using Welroren.MDA.Core;
using Welroren.MDA.PlugIn;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraGrid.Columns;

namespace Welroren.MDA.PlugIn
{
    public class FontEditor : PluginParamEditorBase
    {

        public override void TextSeeking(object sender, PluginParamEditorContext e)
        {

            using (FontDialog dialog = new FontDialog())

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string str = "new System.Drawing.Font(\"{0}\",{1}F, (System.Drawing.FontStyle){2}) ";
                // The style is cast to int so that combined flags fit one number, which the
                // expression casts back.
                str = string.Format(System.Globalization.CultureInfo.InvariantCulture, str, dialog.Font.FontFamily.Name, dialog.Font.Size, (int)dialog.Font.Style);
                e.SaveParam(str, str);
            }
        }

        public override void TextChanged(object sender, PluginParamEditorContext e)
        {
            e.SaveParam(e.ParamText, e.ParamText);
        }

        public override bool TextChanging(object sender, PluginParamEditorContext e)
        {
            return true;
        }
    }
}
