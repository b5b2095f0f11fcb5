/*
 * Enforces an optional lower and upper bound on a field's value by handling the owning field's
 * Changing event while the plugin is active. The bounds arrive as strings, through Build or the
 * MinValue and MaxValue setters, and are converted once to the field's data type, so each change
 * only compares stored objects. When a proposed value falls outside a bound, the owner's TrigFalse
 * is called with the row and a message. The message comes from the Msg expression or, if that
 * yields nothing, from a default text naming the caption and the bound.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 字段取值范围检查插件
    /// </summary>
    public class FieldValueRangeChecker : BasePlugin_Field
    {
        /// <summary>
        /// 最小值
        /// </summary>
        public string MinValue
        {
            // An unset bound reads back as an empty string, and assigning a null or empty string
            // clears it, so the text form round-trips.
            get { return MinObjValue==null ? string.Empty : MinObjValue.ToString(); }
            set
            {
                // The conversion reads Owner.TDefine, so Owner must be assigned before either
                // bound is set.
                if (string.IsNullOrEmpty(value))
                    MinObjValue = null;
                else
                    MinObjValue = TConvert.StrToValue(value, this.Owner.TDefine.Atom.DataType);
            }
        }
        /// <summary>
        /// 最大值
        /// </summary>
        public string MaxValue
        {
            get { return MaxObjValue == null ? string.Empty : MaxObjValue.ToString(); }
            set
            {
                if (string.IsNullOrEmpty(value))
                    MaxObjValue = null;
                else
                    MaxObjValue = TConvert.StrToValue(value, this.Owner.TDefine.Atom.DataType);
            }
        }

        /// <summary>
        /// 构造器
        /// <param name="sender">初始化载体</param>
        /// </summary>
        public FieldValueRangeChecker(MDField sender)
            : base(sender)
        {

        }
        /// <summary>
        /// 消息表达式,配合文档插件使用
        /// </summary>
        public IExpr<string, IRecContext> Msg { get; set; }

        /// <summary>
        /// Bounds already converted to the field's type; null means that side is not checked.
        /// </summary>
        private object MinObjValue, MaxObjValue;
        /// <summary>
        /// 激活
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // The handler added here is removed again in Deactivate, so checks run only between
            // the two calls.
            this.Owner.Changing += new EventHandler<TFieldChangeArgs>(owner_Changing);

        }

        void owner_Changing(object sender, TFieldChangeArgs e)
        {
            // A change that another handler has already cancelled, or a value TConvert treats as
            // null, is neither checked nor reported.
            if (e.Cancel) return;
            if (TConvert.IsAsNull(e.ProposedValue)) return;
            string Message;
            if (MinObjValue!=null)
            {
                // CompareValue(min, proposed) > 0 means the proposed value lies below the minimum;
                // with MinValue "10", a proposed 5 is rejected and 10 passes.
                if (TConvert.CompareValue(MinObjValue, e.ProposedValue)>0)
                {
                    Message = null;
                    if (Msg != null)
                        Message= Msg.GetValue(Owner, new FieldEventContext(e));
                    // A Msg result that is null or empty falls back to the default text, so Msg
                    // may decline by returning nothing.
                    if(string.IsNullOrEmpty(Message))
                        Message= string.Format("{0}必须大于等于 {1}!", Owner.Caption, MinObjValue);
                    Owner.TrigFalse(e.Row,Message);
                }
            }
            if (MaxObjValue != null)
            {
                // This is the mirrored test, where a negative result means the value exceeds the
                // maximum; with MaxValue "100", 101 is rejected and 100 passes. Both checks run in
                // turn, and Msg gives the same text for either bound.
                if (TConvert.CompareValue(MaxObjValue, e.ProposedValue) < 0)
                {
                    Message = null;
                    if (Msg != null)
                        Message = Msg.GetValue(Owner, new FieldEventContext(e));
                    if (string.IsNullOrEmpty(Message))
                        Message = string.Format("{0}必须小于等于 {1}!", Owner.Caption, MaxObjValue);
                    Owner.TrigFalse(e.Row,Message);
                }
            }

        }
        /// <summary>
        /// 停止
        /// </summary>
        protected override void Deactivate()
        {
            // A new delegate for the same instance and method compares equal to the one added in
            // Activate, so this removes that handler.
            this.Owner.Changing -= new EventHandler<TFieldChangeArgs>(owner_Changing);
            base.Deactivate();
        }
        /// <summary>
        /// 辅助生成插件实例
        /// </summary>
        /// <param name="sender">主控件</param>
        public static FieldValueRangeChecker Build(MDField sender)
        {
            // With neither bound defined there is nothing to check, so no plugin is created and
            // null is returned.
            if (!string.IsNullOrEmpty(sender.TDefine.MaxValueString) || !string.IsNullOrEmpty(sender.TDefine.MinValueString))
            {
                FieldValueRangeChecker plugin = new FieldValueRangeChecker(sender);
                // Owner is set before the two bound setters run, because they convert through
                // Owner.TDefine.
                plugin.Owner = sender;
                plugin.MaxValue = sender.TDefine.MaxValueString;
                plugin.MinValue = sender.TDefine.MinValueString;
                return plugin;
            }
            return null;
        }
    }
}
