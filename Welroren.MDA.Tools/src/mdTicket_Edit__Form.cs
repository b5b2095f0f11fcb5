/*
 * Adds a watermark to the DetailGrid edit wrapper of the form whose host name is mdTicket.Edit.
 * When plugins load, it finds that wrapper, sets up a tiled watermark on the User_Name field and
 * registers it. The text font, text colour and border colour come from callback expressions that
 * are evaluated per record context. Border drawing is a fixed constant.
 */
namespace Welroren.MDA.Tools
{
    using Welroren.MDA.Base;
    using Welroren.MDA.Forms;
    using Welroren.MDA.PlugIn;
    using System.Drawing;
 
    public class mdTicket_Edit__Form : PluginSocket_IBaseMDForm
    {
        public override string HostName
        {
            get
            {
                return "mdTicket.Edit";
            }
        }

        protected override void OnLoadPlugins(IBaseMDForm sender)
        {
            {
                IEditWrapper editWrapper = sender.EditWrappers["DetailGrid", true];
                // Nothing is attached if the form has no wrapper by this name.
                if (editWrapper != null)
                {
                    WaterMarkPlugin waterMark = new WaterMarkPlugin(editWrapper);
                    waterMark.Owner = editWrapper;
                    waterMark.FieldName = "User_Name";
                    waterMark.TextFontExpr = new EventExpr<object, IRecContext>(this.GetTextFont, "");
                    waterMark.TextColorExpr = new EventExpr<object, IRecContext>(this.GetTextColor, "");
                    waterMark.AllowDrawBorderExpr = new ConstExpr<bool, IRecContext>(true);
                    waterMark.BorderColorExpr = new EventExpr<object, IRecContext>(this.GetBorderColor, "");
                    waterMark.Style = WaterMarkStyle.Tile;
                    waterMark.Angle = -30f;
                    editWrapper.AddPlugin(1, waterMark, PluginSocketReplaceCode.Old);
                }
            }
        }

        /// <summary>
        /// Each callback ignores its arguments, so every record gets the same bold Verdana 22 text,
        /// blue text and red border.
        /// </summary>
        private object GetTextFont(object sender, IRecContext e)
        {
            return new Font("Verdana", 22f, FontStyle.Bold);
        }
        private object GetTextColor(object sender, IRecContext e)
        {
            return Color.Blue;
        }
        private object GetBorderColor(object sender, IRecContext e)
        {
            return Color.Red;
        }
    }
}
