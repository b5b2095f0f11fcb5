/*
 * Table plugin whose task result is Getter evaluated on the owner table. It hooks into the base
 * class after base activation and unhooks before base deactivation.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// 生成设置字段值插件
	/// </summary>
	public class TableClientDataGetter : BaseTableClientDataGetter
	{
		private IExpr<bool, MDTable> FGetter;
		public IExpr<bool, MDTable> Getter
		{
			get { return FGetter; }
			set { FGetter = value; }
		}
		public TableClientDataGetter(MDTable owner) : base(owner) { }
		protected override void Activate()
		{
			base.Activate();
			this.Hook(true);
		}
		protected override void Deactivate()
		{
			this.Hook(false);
			base.Deactivate();
		}

		protected override bool RunTask(object sender, MDTable Table, EventArgs e)
		{
			return Getter.GetValue(sender, Table);
		}
	}
}
