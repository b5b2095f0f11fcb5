/*
 * Supplies a starting value for one field whenever its table binds a new row, in one of two modes.
 * With UseLastInput off, Table_BindAdding copies the field's value from the default source's
 * current row into lastValue, and Table_BindNewRow writes that value into the new row. With
 * UseLastInput on, Table_Posted stores posted values through FieldValueHelper for the current
 * user, and Table_BindNewRow reads the stored value back. Activate subscribes the three table
 * handlers and Deactivate removes them.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using System;
using System.Data;

namespace Welroren.MDA.PlugIn
{
	public class DefaultValuePlugin : BasePlugin_Field
	{
        /// <summary>
        /// Selects the mode. Every handler reads it when its event fires, so switching it takes
        /// effect at the next event without any re-wiring.
        /// </summary>
        private bool useLastInput;
        public bool UseLastInput
        {
            get { return this.useLastInput; }
            set { this.useLastInput = value; }
        }
        /// <summary>
        /// Holds the value copied by the last BindAdding. It is never cleared, so a BindAdding with
        /// no current row keeps the previous value.
        /// </summary>
        private object lastValue = null;

        public DefaultValuePlugin(MDField sender)
            : base(sender)
        {
        }

        public static DefaultValuePlugin Build(MDField sender)
        {
            // Any other replicate code gives null, so callers must check the result.
            if ((sender.TDefine.Replicate_Code == FieldReplicateCode.用户默认值))
                return new DefaultValuePlugin(sender);
            return null;
        }

        protected override void Activate()
        {
            base.Activate();
            this.DoConnect(true);
        }

        protected override void Deactivate()
        {
            this.DoConnect(false);
            base.Deactivate();
        }

        private void DoConnect(bool active)
        {
            if (active)
            {
                // Removing before adding keeps activation from stacking handlers: removing a
                // delegate that is not attached does nothing, so a second Activate still leaves
                // one subscription per event.
                base.Owner.Table.BindAdding -= new EventHandler<TAddNewArgs>(this.Table_BindAdding);
                base.Owner.Table.BindNewRow -= new EventHandler<TRowArgs>(this.Table_BindNewRow);
                base.Owner.Table.Posted -= new EventHandler<TDataRowChangeArgs>(this.Table_Posted);
                base.Owner.Table.BindAdding += new EventHandler<TAddNewArgs>(this.Table_BindAdding);
                base.Owner.Table.BindNewRow +=new EventHandler<TRowArgs>(this.Table_BindNewRow);
                base.Owner.Table.Posted += new EventHandler<TDataRowChangeArgs>(this.Table_Posted);
            }
            else
            {
                base.Owner.Table.BindAdding -= new EventHandler<TAddNewArgs>(this.Table_BindAdding);
                base.Owner.Table.BindNewRow -= new EventHandler<TRowArgs>(this.Table_BindNewRow);
                base.Owner.Table.Posted -= new EventHandler<TDataRowChangeArgs>(this.Table_Posted);
            }
        }

		private void Table_Posted(object sender, TDataRowChangeArgs e)
		{
            // Saves unless the row is Modified and this field still equals its original value. For
            // example, an Added row is saved, and an edit that leaves this field unchanged is
            // skipped.
            if (this.UseLastInput && !(e.Row.RowState == DataRowState.Modified && TUtility.Equal(base.Owner[e.Row], base.Owner[e.Row, DataRowVersion.Original])))
				FieldValueHelper.SavePreferValue(e.Row, base.Owner, 0, AppEnv.Current.UserID);
		}

        private void Table_BindNewRow(object sender, TRowArgs e)
        {
            // In last-value mode, a null or DBNull lastValue falls through to the else branch,
            // which does nothing because UseLastInput is false.
            if (!this.UseLastInput && this.lastValue != null && this.lastValue != DBNull.Value)
            {
                base.Owner[e.Row] = this.lastValue;
            }
            else
            {
                if (this.UseLastInput)
                {
                    FieldValue obj = FieldValueHelper.Current.GetFieldValue(base.Owner.TDefine, false);
                    if (obj != null)
                    {
                        // The result is cast to RecField, so a FieldValue of any other type throws
                        // InvalidCastException here.
                        object value = ((RecField)obj).Value;
                        if (value != null && value != DBNull.Value)
                            base.Owner[e.Row] = value;
                    }
                }
            }
        }

        private void Table_BindAdding(object sender, TAddNewArgs e)
        {
            if (!this.UseLastInput && base.Owner.Table.DefaultSource.Row != null)
                this.lastValue = base.Owner[base.Owner.Table.DefaultSource.Row];
        }
    }
}
