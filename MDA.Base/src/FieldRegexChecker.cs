/*
 * Validates a field's proposed new value against a named regular expression definition. Build
 * creates the checker only when the field's type definition carries a regex. Activate subscribes
 * to the owner's Changing event and Deactivate unsubscribes. On each change, a non-empty value
 * that does not match is reported through the owner's TrigFalse, using the configured message or a
 * default one.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base {
	/// <summary>
	/// Validate with regular expression, such as email or webpage.
	/// </summary>
	public class FieldRegexChecker : BasePlugin_Field {
		private string _RegExpr_Name;

		/// <summary>
		/// 校验表达式的名字.        
		/// </summary>
		public string RegExpr_Name {
			get { return _RegExpr_Name; }
			set { _RegExpr_Name = value; }
		}
		/// <summary>
		/// 不符合给定规则时的提示信息
		/// </summary>
		private IExpr<string, IRecContext> _Msg;

		/// <summary>
		/// 不符合给定规则时的提示信息
		/// </summary>
		public IExpr<string, IRecContext> Msg {
			get {
				return _Msg;
			}
			set {
				_Msg = value;
			}
		}

		protected override void Activate() {
			base.Activate();
			Owner.Changing += new EventHandler<TFieldChangeArgs>(owner_Changing);
		}

		/// <summary>
		/// new FieldRegexChecker
		/// </summary>
		/// <param name="sender">ignore null check</param>
		public FieldRegexChecker(MDField sender)
			: base(sender) {
		}

		/// <summary>
		/// Get RgularExpr object.
		/// </summary>
		public RegExprDefine Define {
			get {
				// The definition is looked up by name on every access, so each check uses whatever
				// definition is current at that time.
				return RegExprDefine.GetByName(this.RegExpr_Name, true);
			}
		}

		private void owner_Changing(object sender, TFieldChangeArgs e) {
			// Changes already cancelled by another handler are skipped, as are null or empty
			// values, so an empty field always passes this rule.
			if (e.Cancel) return;
			string TestStr = TConvert.ToString(e.ProposedValue);
			if (string.IsNullOrEmpty(TestStr)) return;
			RegExprDefine Rgx = this.Define;
			if (!Rgx.IsMatch(TConvert.ToString(e.ProposedValue))) {
				string Msg = null;
				if (this.Msg != null) Msg = this.Msg.GetValue(this.Owner, new FieldEventContext(e));
				if (string.IsNullOrEmpty(Msg)) Msg = string.Format("字段值 {0} 不是合适的 {1}!", e.ProposedValue, Rgx.Title);
				this.Owner.TrigFalse(e.Row, Msg);
			}
		}

		protected override void Deactivate() {
			// A new delegate for the same instance method compares equal to the one added in
			// Activate, so this removes that handler.
			this.Owner.Changing -= new EventHandler<TFieldChangeArgs>(owner_Changing);
			base.Deactivate();
		}

		public static FieldRegexChecker Build(MDField sender) {
			if (sender.TDefine.RegExpr != null) {
				FieldRegexChecker result = new FieldRegexChecker(sender);
				result.Owner = sender;
				result.RegExpr_Name = sender.TDefine.RegExpr.Name;
				return result;
			}
			return null;
		}
	}
}
