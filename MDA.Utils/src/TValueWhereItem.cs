/*
 * TWhereFieldValue holds one condition: an operator, a value and a negation flag. TValueWhereItem
 * collects these conditions into an Or list and an And list for a single field. GetWhere turns
 * each condition into a TFieldWhereItem on the given field and joins the Or group, then " and ",
 * then the And group. XML serialization writes string values through StrValue under element
 * "Value" and other values through FieldValue. The ShouldSerialize methods leave out empty parts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Welroren.MDA.Utils {

    [Serializable]
    public class TWhereFieldValue {
        private bool FIsNeg;
        /// <summary>
        /// Equal matches the DefaultValue attribute, so an unchanged operator is not serialized.
        /// </summary>
        private TWhereOperator FOperator = TWhereOperator.Equal;
        private object FFieldValue;

        public TWhereFieldValue() {
        }

        public TWhereFieldValue(TWhereOperator aOperator, object value)
            : this() {
            FOperator = aOperator;
            FFieldValue = value;
        }

        /// <summary>
        /// 取反
        /// </summary>

        [DefaultValue(false)]
        public bool IsNeg {
            get { return FIsNeg; }
            set { FIsNeg = value; }
        }

        /// <summary>
        /// 查询操作符
        /// </summary>

        [DefaultValue(TWhereOperator.Equal)]
        public TWhereOperator Operator {
            get { return FOperator; }
            set { FOperator = value; }
        }

        /// <summary>
        /// 值
        /// </summary>

        [DefaultValue(null)]
        public object FieldValue {
            get { return FFieldValue; }
            set { FFieldValue = value; }
        }

        /// <summary>
        /// String values are written by StrValue instead, so each value appears in XML exactly
        /// once.
        /// </summary>
        public bool ShouldSerializeFieldValue() {
            return FFieldValue != null && !(FFieldValue is string);
        }

        /// <summary>
        /// 字符串形式的值
        /// </summary>
        [XmlElement("Value")]
        [DefaultValue(null)]
        public string StrValue {
            // Returns null for non-string values. Setting it replaces whatever value was held with
            // the string.
            get { return FFieldValue as string; }
            set { FFieldValue = value; }
        }

        /// <summary>
        /// The value reference is shared, not copied.
        /// </summary>
        public void AssignFrom(TWhereFieldValue item) {
            FIsNeg = item.IsNeg;
            FOperator = item.Operator;
            FFieldValue = item.FieldValue;
        }
    }

    /// <summary>
    /// 简化条件集
    /// </summary>
    [Serializable]
    public class TValueWhereItem {
        private List<TWhereFieldValue> FOrItems = new List<TWhereFieldValue>();
        private List<TWhereFieldValue> FAndItems = new List<TWhereFieldValue>();

        public TValueWhereItem() {
        }

        /// <summary>
        /// 添加一个Or查询条件
        /// </summary>
        /// <param name="aOperator">查询操作符</param>
        /// <param name="value">值</param>
        /// <returns>新建的查询条件</returns>
        public TWhereFieldValue Or(TWhereOperator aOperator, object value) {
            return Or(false, aOperator, value);
        }

        /// <summary>
        /// 添加一个Or查询条件
        /// </summary>
        /// <param name="isNeg">取反</param>
        /// <param name="aOperator">查询操作符</param>
        /// <param name="value">值</param>
        /// <returns>新建的查询条件</returns>
        public TWhereFieldValue Or(bool isNeg, TWhereOperator aOperator, object value) {
            TWhereFieldValue fv = new TWhereFieldValue(aOperator, value);
            fv.IsNeg = isNeg;
            FOrItems.Add(fv);
            return fv;
        }
        /// <summary>
        /// 添加一个And查询条件
        /// </summary>
        /// <param name="aOperator">查询操作符</param>
        /// <param name="value">值</param>
        /// <returns>新建的查询条件</returns>
        public TWhereFieldValue And(TWhereOperator aOperator, object value) {
            return And(false, aOperator, value);
        }

        /// <summary>
        /// 添加一个And查询条件
        /// </summary>
        /// <param name="isNeg">取反</param>
        /// <param name="aOperator">查询操作符</param>
        /// <param name="value">值</param>
        /// <returns>新建的查询条件</returns>
        public TWhereFieldValue And(bool isNeg, TWhereOperator aOperator, object value) {
            TWhereFieldValue fv = new TWhereFieldValue(aOperator, value);
            fv.IsNeg = isNeg;
            FAndItems.Add(fv);
            return fv;
        }

        /// <summary>
        /// 排除某些值，相当于And(true, aOperator, value)
        /// </summary>
        /// <param name="aOperator">查询操作</param>
        /// <param name="value">值</param>
        /// <returns>新建的查询条件</returns>
        public TWhereFieldValue Exclude(TWhereOperator aOperator, object value) {
            // Adds a negated condition to the And list, the same as And(true, aOperator, value).
            TWhereFieldValue fv = new TWhereFieldValue(aOperator, value);
            fv.IsNeg = true;
            FAndItems.Add(fv);
            return fv;
        }

        /// <summary>
        /// Or 查询条件集
        /// </summary>
        public List<TWhereFieldValue> OrItems {
            get { return FOrItems; }
        }
        /// <summary>
        /// And 查询条件集
        /// </summary>
        public List<TWhereFieldValue> AndItems {
            get { return FAndItems; }
        }

        /// <summary>
        /// Empty condition lists are left out of serialized output.
        /// </summary>
        public bool ShouldSerializeOrItems() {
            return FOrItems.Count > 0;
        }

        public bool ShouldSerializeAndItems() {
            return FAndItems.Count > 0;
        }

        /// <summary>
        /// 是否无条件
        /// </summary>
        public bool IsEmpty() {
            return FOrItems.Count == 0 && FAndItems.Count == 0;
        }
        
        /// <summary>
        /// Returns fixed placeholder text whatever conditions are held.
        /// </summary>
        public override string ToString() {
            return "...";
        }

        private void AddWhere(IRecordSource recordSource, string fieldName, StringBuilder sql, ICollection list, TWhereItemOperator relation) {
            if (list.Count > 0) {
                string strRelation = TWhereInfo.RelationToSql(relation);
                // Parentheses are added only for an Or group of two or more items, so the group
                // does not bind with a following " and ". An And group is never wrapped.
                if (relation == TWhereItemOperator.Or && list.Count > 1)
                    sql.Append("(");
                TFieldWhereItem disWi;
                foreach (TWhereFieldValue fv in list) {
                    disWi = new TFieldWhereItem(fieldName,fv.Operator, fv.FieldValue);
                    disWi.IsNeg = fv.IsNeg;
                    sql.Append(disWi.GetWhere(recordSource) + strRelation);
                }
                // Each pass appends a separator after the condition, so the last one is cut off by
                // its length. The list.Count > 0 check keeps this from running on an empty
                // builder.
                sql.Remove(sql.Length - strRelation.Length, strRelation.Length);
                if (relation == TWhereItemOperator.Or && list.Count > 1)
                    sql.Append(")");
            }
        }

        /// <summary>
        /// 获取查询条件的原始语句
        /// </summary>
        public string GetWhere(IRecordSource recordSource, string fieldName) {
            // With no conditions, "1>0" is returned, a condition that is always true.
            if(IsEmpty())
                return "1>0";
            StringBuilder sql = new StringBuilder();
            AddWhere(recordSource, fieldName, sql, FOrItems, TWhereItemOperator.Or);
            // " and " is added only when both groups produced text. Example: Or(Equal,1),
            // Or(Equal,2) and Exclude(Equal,3) give "(W1 R W2) and W3", where Wn is each
            // TFieldWhereItem's SQL and R is the Or separator.
            if (FOrItems.Count > 0 && FAndItems.Count > 0)
                sql.Append(" and ");
            AddWhere(recordSource, fieldName, sql, FAndItems, TWhereItemOperator.And);
            return sql.ToString();
        }
    }

}
