/*
 * Provides a popup date editor whose value is read back as a DateTime. A stored DateTime is
 * returned as it is, a string is parsed by DateTimeHelper.AppStrToDateTime using
 * Properties.Specify, and any other value falls back to MinValue. The popup form is
 * TPopupDateTimeEditForm. Values it hands back go through AcceptPopupValue, which drops the time
 * part under Date specificity and ignores a value equal to the current one. The popup opens only
 * when the base rules, Properties.ReadOnly and IsAllowEdit all agree; IsAllowEdit asks
 * OnEditorEditable subscribers until the editor has been modified.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using System.Globalization;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Drawing;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    [ToolboxItem(false)]
    public class MDBaseDateTimeEdit : PopupBaseEdit, IEditableEditor
    {
        public static string MAXDATECAPTION = "极大";
        public static string MINDATECAPTION = "极小";
        /// <summary>
        /// First day that TaiwanCalendar can represent. MinValue substitutes it when the helper's
        /// minimum lies earlier.
        /// </summary>
        private DateTime TaiwanMinValue = new DateTime(1912, 1, 1);

        public MDBaseDateTimeEdit()
            : base()
        {
        }

        [Browsable(false)]
        public override string EditorTypeName
        {
            get
            {
                return "MDBaseDateTimeEdit";
            }
        }


        protected override EditorClassInfo EditorClassInfo
        {
            get
            {
                // Registers the editor under the same name that EditorTypeName returns, with
                // MDRepositoryItemDataTimeEdit as its repository item, so the typed Properties
                // cast below yields that type.
                return new EditorClassInfo("MDBaseDateTimeEdit", typeof(MDBaseDateTimeEdit), typeof(MDRepositoryItemDataTimeEdit),
                    typeof(PopupBaseEditViewInfo), new ButtonEditPainter(),
                    true, EditImageIndexes.ButtonEdit, typeof(DevExpress.Accessibility.PopupEditAccessible));
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new MDRepositoryItemDataTimeEdit Properties
        {
            get
            {

                return base.Properties as MDRepositoryItemDataTimeEdit;
            }

        }

        protected override PopupBaseForm CreatePopupForm()
        {
            return new TPopupDateTimeEditForm(this);
        }
        /// <summary>
        /// 返回或设定DateTimeEdit编辑器所对应的一个DateTime类型数据(时间类型)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(false)]
        public DateTime DateTime
        {
            get
            {
                // Pending edit actions are flushed first, so the EditValue inspected below already
                // reflects them.
                FlushPendingEditActions();
                if (EditValue is DateTime)
                {
                    return (DateTime)EditValue;
                }
                else if (EditValue is string)
                {
                    DateTime parsed = DateTimeHelper.AppStrToDateTime(TConvert.ToString(EditValue), Properties.Specify);
                    // With Date specificity the parsed value is cut to midnight: text that parses
                    // to 14:30 on some day yields 00:00 of that day.
                    return Properties.Specify == DateTimeSpecificity.Date ? parsed.Date : parsed;
                }
                // Null, DBNull and any other value that is neither a date nor a string read as
                // MinValue rather than throwing.
                return MinValue;
            }
            set
            {
                this.EditValue = value;
            }
        }


        /// <summary>
        /// 获取时间类型可使用的最小值
        /// </summary>
        protected DateTime MinValue
        {
            get
            {
                // Under a TaiwanCalendar culture, a minimum earlier than 1912 cannot be shown, so
                // it is raised to TaiwanMinValue. For example, a helper minimum in 1900 returns 1
                // January 1912, while a minimum in 1950 is returned unchanged.
                if (System.Windows.Forms.Application.CurrentCulture.DateTimeFormat.Calendar is System.Globalization.TaiwanCalendar)
                {
                    if (DateTimeHelper.MinDate.Year < 1912)
                    {
                        return TaiwanMinValue;
                    }
                }

                return DateTimeHelper.MinDate;
            }

        }


        /// <summary>
        /// 获取时间类型所可使用的最大值
        /// </summary>
        protected DateTime MaxValue
        {
            get
            {
                return DateTimeHelper.MaxDate;
            }
        }

        protected override bool CanShowPopup
        {
            // Besides the base checks, the popup needs IsAllowEdit to agree and the editor not to
            // be read-only; evaluating this may raise OnEditorEditable.
            get { return base.CanShowPopup && IsAllowEdit() && !Properties.ReadOnly; }
        }

        public override void ShowPopup()
        {
            // The read-only check is repeated here so a direct call to ShowPopup also refuses to
            // open.
            if (Properties.ReadOnly)
                return;

            base.ShowPopup();
        }


        protected override void DoClosePopup(PopupCloseMode closeMode)
        {
            // While the repository item reports CanClosePopupForm as false, close requests are
            // ignored and the popup stays open.
            if (!this.Properties.CanClosePopupForm)
                return;

            base.DoClosePopup(closeMode);
        }
        protected override void AcceptPopupValue(object val)
        {
            // Under Date specificity the time part of the picked value is dropped before the
            // comparison below, so picking the same day at another time counts as no change.
            if (this.Properties.Specify == DateTimeSpecificity.Date && val != null )
                val = ((DateTime)val).Date;
            // A value equal to the current DateTime is not passed on, so EditValue is left
            // untouched.
            if (DateTime.Equals(val))
                return;
            base.AcceptPopupValue(val);
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            if (this.DataBindings.Count == 0)
                return;
            Binding eB = this.DataBindings[0];
            Object R = eB.DataSource;
            MDTable M = null;
            if (R is TBindSource)
                M = (R as TBindSource).Table;
            else if (R is MDTable)
                M = R as MDTable;
            if (R != null && M != null)
            {
                Welroren.MDA.Base.MDField field = M.Fields.Find(eB.BindingMemberInfo.BindingField);
                if (field != null)
                    return;
            }
        }
        private void field_GettingRowText(object sender, FieldFormatValueEventArgs e)
        {
            // The display text starts empty, so a null value shows as blank; Applied is set in
            // both cases.
            e.DisplayValue = string.Empty;
            if ((e.Value != null))
                e.DisplayValue = Properties.GetDisplayText(e.Value);
            e.Applied = true;
        }

        private void field_SettingRowText(object sender, FieldParseValueEventArgs e)
        {
            string text = e.Text.Trim();

            // Blank or whitespace-only text stores DBNull. Other text is parsed with the same
            // Specify rule the DateTime getter uses.
            if (string.IsNullOrEmpty(text.Trim()))
                e.Value = System.DBNull.Value;
            else
                e.Value = DateTimeHelper.AppStrToDateTime(text,Properties.Specify);
            e.Applied = true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (this.Events != null)
                this.Events.Dispose();
        }
        #region IEditableEditor 成员

        private EventHandler<EditorEditableEventArgs> IEditableEditor_OnEditorEditable;
        public event EventHandler<EditorEditableEventArgs> OnEditorEditable
        {
            add { IEditableEditor_OnEditorEditable += value; }
            remove { IEditableEditor_OnEditorEditable -= value; }
        }
        public bool IsAllowEdit()
        {
            // Once the value has been modified, subscribers are not asked again and editing stays
            // allowed.
            if (IsModified) return true;//修改过再检查
            // All subscribers receive one shared EditorEditableEventArgs, so the AllowEdit value
            // left after the last handler decides. With no subscribers, editing is allowed.
            if (IEditableEditor_OnEditorEditable != null)
            {
                EditorEditableEventArgs arg = new EditorEditableEventArgs();
                IEditableEditor_OnEditorEditable(this, arg);
                return arg.AllowEdit;
            }
            return true;
        }
        #endregion IEditableEditor 成员
    }
}
