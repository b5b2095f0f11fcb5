/*
 * Hooks one boolean expression onto exactly one event of the owning field, picked by EventType.
 * Activate calls DoConnect(true) after the base activation, and Deactivate calls DoConnect(false)
 * before the base deactivation, so a handler is attached only while the plugin is active. Every
 * handler passes its event argument object to ExecuteExpress, which evaluates Event with the owner
 * field and that object. The expression therefore sees the live argument object and can act on it.
 * EventType is read only when DoConnect runs, so a new value takes effect on the next activation.
 */
using System;

namespace Welroren.MDA.PlugIn {
	public class MDFieldEventPlugin : Welroren.MDA.Base.BasePlugin_Field {

		/// <summary>
		/// Expression run on every firing of the chosen event. It must be assigned before that
		/// event first fires, because ExecuteExpress calls it directly.
		/// </summary>
		private Welroren.MDA.Base.IExpr<Boolean, Object> _Event;

		/// <summary>
		/// 表达式的返回，是否表示通过
		/// </summary>
		public Welroren.MDA.Base.IExpr<Boolean, Object> Event {
			get { return this._Event; }
			set { this._Event = value; }
		}
		///<summary>
		/// 待拦截事件
		/// </summary>
		private MDFieldEventType _EventType;

		/// <summary>
		/// Chooses which single owner event DoConnect subscribes. A value with no case in the
		/// switch leaves the plugin subscribed to nothing.
		/// </summary>
		public MDFieldEventType EventType {
			get { return this._EventType; }
			set { this._EventType = value; }
		}

		/// <summary>
		/// 构造插件函数
		/// </summary>
		/// <param name="sender">关联的字段名对象</param>
		public MDFieldEventPlugin(Welroren.MDA.Base.MDField sender)
			:
			base(sender) {
		}

		/// <summary>
		/// Connects only after the base activation has run, so the owner is in place when handlers
		/// are added.
		/// </summary>
		protected override void Activate() {
			base.Activate();
			this.DoConnect(true);

		}

		/// <summary>
		/// Disconnects before the base deactivation, while Owner is still reachable.
		/// </summary>
		protected override void Deactivate() {
			this.DoConnect(false);
			base.Deactivate();
		}

		/// <summary>
		/// Always removes all fifteen handlers first, then adds back only the one matching
		/// EventType when IsMount is true. Removing a delegate that is not subscribed does nothing
		/// in C#, so repeated calls never stack duplicate subscriptions. Switching EventType
		/// between activations also cannot leave the old handler attached.
		/// </summary>
		private void DoConnect(Boolean IsMount)
		{
			// Without an owner field there are no events to attach to or detach from.
			if ((base.Owner == null))return;
			base.Owner.BindChanging -= new EventHandler<Welroren.MDA.Base.TFieldBindChangeArgs>(Field_BindChanging);
			base.Owner.BindEditing -= new EventHandler<Welroren.MDA.Base.TFieldEditArgs>(Field_BindEditing);
			base.Owner.Changed -= new EventHandler<Welroren.MDA.Base.TFieldChangeArgs>(Field_Changed);
			base.Owner.Changing -= new EventHandler<Welroren.MDA.Base.TFieldChangeArgs>(Field_Changing);
			base.Owner.GettingColor -= new EventHandler<Welroren.MDA.Base.TDataColorArgs>(Field_GettingColor);
			base.Owner.GettingQryOperators -= new EventHandler<Welroren.MDA.Base.TFieldGetQryOperatorsArgs>(Field_GettingQryOperators);
			base.Owner.GettingRefCondition -= new EventHandler<Welroren.MDA.Base.TFieldRefConditionArgs>(Field_GettingRefCondition);
			base.Owner.FieldValueFormating -= new EventHandler<Welroren.MDA.Base.FieldFormatValueEventArgs>(Field_GettingRowText);
			base.Owner.QrySeeking -= new EventHandler<Welroren.MDA.Base.TFieldQrySeekArgs>(Field_QrySeeking);
			base.Owner.Relationing -= new EventHandler<Welroren.MDA.Base.TFieldRelationArgs>(Field_Relationing);
			base.Owner.RowCoping -= new EventHandler<Welroren.MDA.Base.TFieldRowCopyArgs>(Field_RowCoping);
			base.Owner.Seeking -= new EventHandler<Welroren.MDA.Base.TFieldSeekArgs>(Field_Seeking);
			base.Owner.FieldValueParsing -= new EventHandler<Welroren.MDA.Base.FieldParseValueEventArgs>(Field_SettingRowText);
			base.Owner.UpdatableChanged -= new EventHandler(Field_UpdatableChanged);
			base.Owner.GettingMask -= new EventHandler<Welroren.MDA.Base.TFieldMaskArgs>(Field_GettingMask);
			// On unmount the work ends once every handler has been removed.
			if (!IsMount)return;
			switch (EventType) {
				case MDFieldEventType.BindChanging:
					base.Owner.BindChanging += new EventHandler<Welroren.MDA.Base.TFieldBindChangeArgs>(Field_BindChanging);
					break;
				case MDFieldEventType.BindEditing:

					base.Owner.BindEditing += new EventHandler<Welroren.MDA.Base.TFieldEditArgs>(Field_BindEditing);

					break;
				case MDFieldEventType.Changed:
					base.Owner.Changed += new EventHandler<Welroren.MDA.Base.TFieldChangeArgs>(Field_Changed);
					break;
				case MDFieldEventType.Changing:
					base.Owner.Changing += new EventHandler<Welroren.MDA.Base.TFieldChangeArgs>(Field_Changing);
					break;
				case MDFieldEventType.GettingColor:
					base.Owner.GettingColor += new EventHandler<Welroren.MDA.Base.TDataColorArgs>(Field_GettingColor);
					break;
				case MDFieldEventType.GettingQryOperators:
					base.Owner.GettingQryOperators += new EventHandler<Welroren.MDA.Base.TFieldGetQryOperatorsArgs>(Field_GettingQryOperators);
					break;
				case MDFieldEventType.GettingRefCondition:
					base.Owner.GettingRefCondition += new EventHandler<Welroren.MDA.Base.TFieldRefConditionArgs>(Field_GettingRefCondition);
					break;
				// The GettingRowText choice maps to the owner's FieldValueFormating event, and
				// SettingRowText maps to FieldValueParsing. The enum names do not match the event
				// names.
				case MDFieldEventType.GettingRowText:
					base.Owner.FieldValueFormating += new EventHandler<Welroren.MDA.Base.FieldFormatValueEventArgs>(Field_GettingRowText);
					break;
				case MDFieldEventType.QrySeeking:
					base.Owner.QrySeeking += new EventHandler<Welroren.MDA.Base.TFieldQrySeekArgs>(Field_QrySeeking);
					break;
				case MDFieldEventType.Relationing:
					base.Owner.Relationing += new EventHandler<Welroren.MDA.Base.TFieldRelationArgs>(Field_Relationing);
					break;
				case MDFieldEventType.RowCoping:
					base.Owner.RowCoping += new EventHandler<Welroren.MDA.Base.TFieldRowCopyArgs>(Field_RowCoping);
					break;
				case MDFieldEventType.Seeking:
					base.Owner.Seeking += new EventHandler<Welroren.MDA.Base.TFieldSeekArgs>(Field_Seeking);
					break;
				case MDFieldEventType.SettingRowText:
					base.Owner.FieldValueParsing += new EventHandler<Welroren.MDA.Base.FieldParseValueEventArgs>(Field_SettingRowText);
					break;
				case MDFieldEventType.UpdatableChanged:
					base.Owner.UpdatableChanged += new EventHandler(Field_UpdatableChanged);
					break;

				case MDFieldEventType.GettingMask:
					base.Owner.GettingMask += new EventHandler<Welroren.MDA.Base.TFieldMaskArgs>(Field_GettingMask);
					break;

			}
		}

		private void Field_GettingMask(Object sender, Welroren.MDA.Base.TFieldMaskArgs e)
		{
			this.ExecuteExpress(e);
		}

		/// <summary>
		/// This event carries plain EventArgs, so the expression receives no field-specific data
		/// here.
		/// </summary>
		private void Field_UpdatableChanged(Object sender, System.EventArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_SettingText(Object sender, Welroren.MDA.Base.TFieldParseArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_SettingRowText(Object sender, Welroren.MDA.Base.FieldParseValueEventArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_Seeking(Object sender, Welroren.MDA.Base.TFieldSeekArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_RowCoping(Object sender, Welroren.MDA.Base.TFieldRowCopyArgs e)
		{
			this.ExecuteExpress(e);
		}

		private void Field_Relationing(Object sender, Welroren.MDA.Base.TFieldRelationArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_QrySeeking(Object sender, Welroren.MDA.Base.TFieldQrySeekArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_GettingSeekView(Object sender, Welroren.MDA.Base.TFieldSeekViewArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_GettingRowText(Object sender, Welroren.MDA.Base.FieldFormatValueEventArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_GettingRefCondition(Object sender, Welroren.MDA.Base.TFieldRefConditionArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_GettingQryOperators(Object sender, Welroren.MDA.Base.TFieldGetQryOperatorsArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_GettingColor(Object sender, Welroren.MDA.Base.TDataColorArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_Changing(Object sender, Welroren.MDA.Base.TFieldChangeArgs e)
		{
			this.ExecuteExpress(e);
		}

		private void Field_Changed(Object sender, Welroren.MDA.Base.TFieldChangeArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_BindEditing(Object sender, Welroren.MDA.Base.TFieldEditArgs e) {
			this.ExecuteExpress(e);
		}

		private void Field_BindChanging(Object sender, Welroren.MDA.Base.TFieldBindChangeArgs e)
		{
			this.ExecuteExpress(e);
		}

		/// <summary>
		/// The owner field is passed as the first argument and the raw event object as the second.
		/// Any effect on the event has to come from what the expression does with that object.
		/// </summary>
		private Boolean ExecuteExpress(Object e) {

			return this.Event.GetValue(base.Owner, e);
		}
	}
}
