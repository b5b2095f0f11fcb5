using System.Windows.Forms;
using FB = Welroren.MDA.Base;
using FC = Welroren.MDA.Core;
using FU = Welroren.MDA.Utils;
using DevExpress.XtraNavBar;

namespace Welroren.MDA.Forms
{
	/// <summary>
	/// MDBar事件
	/// </summary>
	public delegate void MDBarManagerUpdateEvent(MDBarManager barManager, MDA.Base.TBindSource BindingSource);
	/// <summary>
	/// MDBindingSource数据源变动
	/// </summary>
	public delegate void MDDataSourceChangedEvent(MDBarManager barManager, MDA.Base.TBindSource BindingSource);
	
}
