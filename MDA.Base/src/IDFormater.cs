/*
 * Formats a field that refers to another table by showing a looked-up title instead of the stored
 * ID. Build returns a formatter only when the field's definition names a reference table whose
 * code is not TableFromCode.Original, and returns null otherwise. Once activated, the handler on
 * the owner's FieldValueFormating event turns null-like values into an empty string and otherwise
 * asks DataService.GetTitle for the referenced row's text, marking the event as applied in both
 * cases.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 自动显示关连的名称,按类名
    /// </summary>
    [Obsolete("Delete it,jdoe")]
    public class IDFormater : BasePlugin_Field
    {
        /// <summary>
        /// 显示的字段内容
        /// </summary>
        public string ShowField { get; set; }
        /// <summary>
        /// 外挂的源头
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public static IDFormater Build(MDField sender)
        {
            if (sender.TDefine.RefTable == null || sender.TDefine.RefTable_Code == TableFromCode.Original)
                return null;
            FieldDefine defField = sender.TDefine;
            IDFormater result = new IDFormater(sender, defField);
            return result;
        }

        /// <summary>
        /// 构造函数,默认显示关键字段
        /// </summary>
        /// <param name="sender"></param>
        public IDFormater(MDField sender)
            : base(sender)
        { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="KeyFieldDefine"></param>
        internal IDFormater(MDField sender, FieldDefine KeyFieldDefine)
            : this(sender)
        {

        }

        /// <summary>
        /// 激活
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            Owner.FieldValueFormating += new EventHandler<FieldFormatValueEventArgs>(Owner_FieldValueFormating);
        }

        private void Owner_FieldValueFormating(object sender, FieldFormatValueEventArgs e)
        {
            if (TConvert.IsAsNull(e.Value))
            {
                e.DisplayValue = "";
                e.Applied = true;
            }
            else
            {
                // The value is converted to an int and looked up through the referenced field's
                // name; ShowField stays null unless set and is passed on unchanged.
                e.DisplayValue = DataService.GetTitle(Owner.TDefine.RefTable, Owner.TDefine.RefField.Field_Name, TConvert.ToInt(e.Value),
                                                     ShowField);
                e.Applied = true;
            }
        }
    }

}
