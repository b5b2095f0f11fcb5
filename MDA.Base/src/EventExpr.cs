/*
 * Turns a delegate into an expression: GetValue passes the sender and context to the ExprEvent
 * callback and returns its result unchanged. The optional comma-separated dependency string
 * becomes RelFields, and IsConst is true exactly when that list is empty, so an expression built
 * without dependencies counts as constant even though it runs the callback on each call.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 事件表达式
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class EventExpr<T, C> : IExpr<T, C>
    {
        /// <summary>
        /// One list shared by every instance built without dependency fields, so anything added to
        /// RelFields of one such instance shows up in all of them.
        /// </summary>
        static List<string> EmptyRelFields = new List<string>();
        public ExprEvent<T, C> OnCalc { get; private set; }

        public List<string> RelFields { get; private set; }

        public EventExpr(ExprEvent<T, C> onCalc)
            : this(onCalc, null)
        {
        }

        public EventExpr(ExprEvent<T, C> onCalc, string dependFields)
        {
            OnCalc = onCalc;
            if (dependFields != null)
                RelFields = new List<string>(dependFields.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            else
                RelFields = EmptyRelFields;
        }

        public Type GetValueType()
        {
            return typeof(T);
        }

        public T GetValue(object sender, C e)
        {
            return OnCalc(sender, e);
        }

        #region IExpr<T> 成员

        public virtual bool IsConst
        {
            get { return RelFields == null || RelFields.Count == 0; }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("EventExpr<{0},{1}>:{2}", typeof(T), typeof(C), OnCalc);
        }
    }
}
