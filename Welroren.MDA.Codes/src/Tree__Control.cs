using System.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Base;
using Welroren.MDA.PlugIn;
using Welroren.MDA.Forms;
using Welroren.MDA.Utils;
using Welroren.MDA.Report;
using DevExpress.XtraGrid.Columns;
using Welroren.MDA.Expressions;

namespace Welroren.MDA.Codes
{
	public class Tree__Control : Welroren.MDA.Base.PluginSocket_IEditWrapper
	{
		/// <summary>
		///deliver the host name which is the codes attach for
		/// </summary>
		public override string HostName
		{
			get
			{
				return "Tree";
			}
		}
		/// <summary>
		/// Raised when load controls and take this opportunity to load Plugins
		/// </summary>
		/// <param name="sender"></param>
		protected override void OnLoadPlugins(Welroren.MDA.Base.IEditWrapper sender)
		{
			if (sender != null)
			{
				 //plugin begin:插件对象开始
				 Welroren.MDA.PlugIn.RowBackColorPlugin p1 = new Welroren.MDA.PlugIn.RowBackColorPlugin(sender);
				 ((Welroren.MDA.Base.BasePlugin<Welroren.MDA.Base.IEditWrapper>)p1).Owner = sender;
				 {
				  p1.EvenBackColor = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(new Welroren.MDA.Base.ExprEvent<object, Welroren.MDA.Base.IRecContext>(GetEvenBackColor), "");
				 }
				 ((Welroren.MDA.Base.ISupportPlugin<Welroren.MDA.Base.IEditWrapper>)sender).AddPlugin(1, (Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.IEditWrapper>)p1, Welroren.MDA.Base.PluginSocketReplaceCode.ReplaceOnly); 
			}
		}

		private object GetEvenBackColor(object sender1, Welroren.MDA.Base.IRecContext e1)
		{
			return System.Drawing.Color.WhiteSmoke;
		}
	}
}
