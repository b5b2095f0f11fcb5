using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// 排序信息: the ordering terms of a query, in order.
    /// </summary>
    [Serializable]
    public class TOrderByInfo : List<TOrderByItem>
    {
        public TOrderByItem Add(string fieldName, bool isDesc)
        {
            TOrderByItem item = new TOrderByItem();
            item.FieldName = fieldName;
            item.IsDesc = isDesc;
            Add(item);
            return item;
        }

        public bool IsEmpty
        {
            get { return Count == 0; }
        }

        /// <summary>
        /// The order-by clause (without "order by") with the fields named as the record source names them.
        /// </summary>
        public string GetOrder(IRecordSource recordSource)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TOrderByItem item in this)
            {
                if (sb.Length > 0) sb.Append(",");
                sb.Append(recordSource == null ? item.FieldName : recordSource.GetFieldName(item.FieldName));
                if (item.IsDesc) sb.Append(" desc");
            }
            return sb.ToString();
        }

        public void GetUsedFields(IList fields)
        {
            foreach (TOrderByItem item in this)
                if (!fields.Contains(item.FieldName))
                    fields.Add(item.FieldName);
        }

        /// <summary>
        /// The sort as a table's SortFields text: "Field1,Field2 desc".
        /// </summary>
        public string ToStrs()
        {
            return GetOrder(null);
        }
    }
}
