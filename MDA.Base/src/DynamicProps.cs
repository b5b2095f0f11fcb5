/*
 * Holds named properties under upper-cased names. Each name either stores a plain value or an
 * expression that is evaluated on every read. Setting one kind of entry removes the other kind for
 * that name. Record-field reads and writes go to GetValue and SetValue, while members that need a
 * table definition, parent or child tables throw MDAException. Dispose disposes stored values that
 * implement IDisposable and leaves expressions alone.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    public class DynamicProps : BaseRecContext, IDisposable
    {
        private readonly object _Owner;

        public override object Owner
        {
            get { return _Owner; }
        }

        /// <summary>
        /// Expressions keyed by upper-cased name; each read calls GetValue with this context and
        /// the owner.
        /// </summary>
        protected Dictionary<string, IExpr<object, object>> Exprs { get; set; }

        /// <summary>
        /// Fixed values keyed by upper-cased name; they take precedence over Exprs in GetValue.
        /// </summary>
        protected Dictionary<string, object> Values { get; set; }

        public DynamicProps(object Owner)
            : base()
        {
            _Owner = Owner;
            Exprs = new Dictionary<string, IExpr<object, object>>();
            Values = new Dictionary<string, object>();
        }

        /// <summary>
        /// Lookups ignore case: after SetValue("price", 3), GetValue("Price") finds the key "PRICE"
        /// and returns 3. A null Name fails at ToUpper before either dictionary is searched.
        /// </summary>
        public object GetValue(string Name)
        {
            object result;
            if (Values.TryGetValue(Name.ToUpper(), out result))
                return result;
            IExpr<object, object> expr;
            if (Exprs.TryGetValue(Name.ToUpper(), out expr))
                return expr.GetValue(this, Owner);
            // A name found in neither dictionary throws instead of returning null.
            throw new MDAException("Property {0} not exists in {1}", Name, Owner);
        }

        public void SetValue(string Name, object value)
        {
            // Dropping the expression keeps the name in only one dictionary, so the stored value
            // is what later reads see.
            Values[Name.ToUpper()] = value;
            if (Exprs.ContainsKey(Name.ToUpper()))
                Exprs.Remove(Name.ToUpper());
        }

        public void AddExpr(string Name, IExpr<object, object> expr)
        {
            if (Values.ContainsKey(Name.ToUpper()))
                Values.Remove(Name.ToUpper());
            // Any stored value is removed first, because GetValue checks Values before Exprs and
            // would otherwise hide the expression.
            Exprs[Name.ToUpper()] = expr;
        }

        public void Remove(string Name)
        {
            if (Values.ContainsKey(Name.ToUpper()))
                Values.Remove(Name.ToUpper());
            if (Exprs.ContainsKey(Name.ToUpper()))
                Exprs.Remove(Name.ToUpper());
        }

        /// <summary>
        /// The indexer is read-only; writes must go through SetValue.
        /// </summary>
        public object this[String Name]
        {
            get { return GetValue(Name); }
        }

        public override string TableName
        {
            get { return "DynamicProperties"; }
        }

        protected override RecField GetField(FieldDefine define)
        {
            throw new MDAException("{0} doest not support feature", this);
        }

        public override object GetFieldValue(RecField Field)
        {
            return GetValue(Field.FieldName);
        }

        public override void SetFieldValue(RecField Field, object value)
        {
            SetValue(Field.FieldName, value);
        }

        protected override TableDefine GetDefine()
        {
            throw new MDAException("{0} doest not support feature", this);
        }

        protected override IRecContext GetParent()
        {
            throw new MDAException("{0} doest not support feature", this);
        }

        protected override RecContextList GetTables(string tableName)
        {
            throw new MDAException("{0} doest not support feature", this);
        }

        /// <summary>
        /// Reports a field as present if the upper-cased name is in either dictionary.
        /// </summary>
        protected override bool CheckField(string name)
        {
            return this.Values.ContainsKey(name.ToUpper()) || this.Exprs.ContainsKey(name.ToUpper());
        }

        /// <summary>
        /// Only stored values are disposed, and the dictionaries are not cleared.
        /// </summary>
        public void Dispose()
        {
            foreach (KeyValuePair<string, object> var in this.Values)
            {
                if (var.Value is IDisposable)
                {
                    (var.Value as IDisposable).Dispose();
                }
            }
        }
    }
}
