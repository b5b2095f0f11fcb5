/*
 * Keeps a table's field definitions in order and resolves field names through the table's own
 * fields and then its interface tables.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class FieldDefineList : NamedChildList<TableDefine, FieldDefine, int>
    {
        public FieldDefineList(TableDefine Owner)
            : base(Owner)
        {
        }

        /// <summary>
        /// 将字段按照字段顺序排序，并且显示为Field_No；
        /// </summary>
        internal void SortByFieldNo()
        {
            ((System.Collections.Generic.List<FieldDefine>)(this)).Sort(CompareFieldByNo);

            // After sorting, fields are renumbered from 1 with no gaps, for example numbers 5, 2,
            // 9 become 1, 2, 3 in that order.
            int i = 0;
            foreach (FieldDefine f in this)
            {
                i++;
                f.Field_No = i;
            }

        }

        private static int CompareFieldByNo(FieldDefine f1, FieldDefine f2)
        {
            return f1.Field_No - f2.Field_No;
        }

        /// <summary>
        /// Looks in this list first without throwing, then tries each interface of the owning table
        /// in order and returns the first hit; only if all fail does NeedExists decide between an
        /// exception and null.
        /// </summary>
        protected override FieldDefine ITemByName(string ItemName, bool NeedExists)
        {
            FieldDefine f = base.ITemByName(ItemName, false);
            if (f != null)
                return f;

            //try from parent interface table
            foreach (TableInterfaceDefine ifDefine in Parent.Interfaces)
            {
                f = Parent.GetFieldByInterface(ifDefine.FromTable, ItemName, false);
                if (f != null)
                    return f;
            }

            if (NeedExists)
                throw new Exception(string.Format("【{2}】及其继承的接口不包含名称为【{1}】的【{0}】", typeof(FieldDefine), ItemName, Parent));
            else
                return null;

        }



    }
}
