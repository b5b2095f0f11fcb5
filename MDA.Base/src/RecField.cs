/*
 * An abstract field of a record context: subclasses supply the definition, the owning record and
 * the name. Every typed getter converts the result of GetValue with TConvert, and every typed
 * setter passes the value to SetValue. By default both call back into the record's GetFieldValue
 * and SetFieldValue with this field, so the record decides where the data lives. The reference
 * helpers build a KeyIDContext on the referenced table. BillField2 is the field BillIDContext
 * creates; it has no change tracking, so IsModified is false and writes fail in that context.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
using System.Data;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 记录上下文中的一个域
    /// </summary>
    [Serializable]
    public abstract class RecField
    {
        /// <summary>
        /// 获取字段定义
        /// </summary>
        /// <returns></returns>
        protected abstract FieldDefine GetDefine();

        /// <summary>
        /// 域所属的记录
        /// </summary>
        /// <returns></returns>
        public abstract IRecContext GetRecord();

        /// <summary>
        /// 获取值
        /// </summary>
        /// <returns></returns>
        protected virtual object GetValue()
        {
            // Default read path: the owning record resolves this field; subclasses may override to
            // read from elsewhere.
            return GetRecord().GetFieldValue(this);
        }
        /// <summary>
        /// 域的名称
        /// </summary>
        public abstract string FieldName{get;}

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="value"></param>
        protected virtual void SetValue(object value)
        {
            this.GetRecord().SetFieldValue(this, value);
        }

        /// <summary>
        /// 获取引用的记录
        /// </summary>
        /// <returns></returns>
        public IRecContext GetRefRecord()
        {
            // The referenced table comes from the definition's RefTable_ID and the key is this
            // value as an int, so this suits integer-keyed references; each call builds a new
            // context.
            return new KeyIDContext(TableDefine.GetByID(Define.RefTable_ID, true), AsInt);

        }

        /// <summary>
        /// 指定引用的表名称和引用字段
        /// </summary>
        /// <param name="refTable">引用的表名称</param>
        /// <param name="refField">引用的表的域</param>
        /// <returns></returns>
        public IRecContext GetRefRecord(string refTable, string refField)
        {
            // Matches refField in the named table against this field's raw value instead of
            // converting it to an integer ID.
            return new KeyIDContext(TableDefine.GetByName(refTable, true), refField, this.Value);
        }
        /// <summary>
        /// 获取域的定义
        /// </summary>
        public FieldDefine Define
        {
            get { return GetDefine(); }
        }
        /// <summary>
        /// 获取域的标题
        /// </summary>
        public virtual string Title
        {
            get
            {
                FieldDefine define = GetDefine();
                // With no definition the field name serves as the title.
                if (define != null)
                    return GetDefine().Title;
                else
                    return FieldName;
            }
        }

        /// <summary>
        /// 获取域的SQL，通常为<域名>，总有些特殊的SQL需要特殊解析<para />譬如子业务的数量需要特殊段才可以代表
        /// </summary>
        public virtual string Sql
        {
            get
            {
                // For example a field named Qty gives "<Qty>".
                return "<" + FieldName + ">";
            }
        }

        /// <summary>
        /// 域值
        /// </summary>
        public virtual object Value { get { return GetValue(); } set { SetValue(value); } }

        /// <summary>
        /// 获取引用的记录
        /// </summary>
        public IRecContext Ref { get { return GetRefRecord(); } }
        /// <summary>
        /// 获取当前记录的上下文
        /// </summary>
        public IRecContext Record { get { return GetRecord(); } }
        /// <summary>
        /// 获取是否为空值
        /// </summary>
        public virtual bool IsNull { get { return TConvert.IsNull(GetValue()); } }
        /// <summary>
        /// 获取域的整数值
        /// </summary>
        public virtual int AsInt { get { return TConvert.ToInt(GetValue()); } set { SetValue(value); } }
        /// <summary>
        /// 获取域的字符串值
        /// </summary>
        public virtual string AsString { get { return TConvert.ToString(GetValue()); } set { SetValue(value); } }
        /// <summary>
        /// 获取整数值
        /// </summary>
        public virtual Int16 AsInt16
        {
            // Each typed accessor reads afresh through GetValue, so every read reaches the record
            // again; setters pass the typed value unchanged and leave storage to the record.
            get { return TConvert.ToInt16(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取日期时间
        /// </summary>
        public virtual DateTime AsDateTime
        {
            get { return TConvert.ToDateTime(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取无符号字节
        /// </summary>
        public virtual byte AsByte
        {
            get { return TConvert.ToByte(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取有符号字节
        /// </summary>
        public virtual sbyte AsSByte
        {
            get { return TConvert.ToSByte(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取布尔值
        /// </summary>
        public virtual bool AsBool
        {
            get { return TConvert.ToBoolean(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取字符值
        /// </summary>
        public virtual char AsChar
        {
            get { return TConvert.ToChar(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取长整数值
        /// </summary>
        public virtual Int64 AsInt64
        {
            get { return TConvert.ToInt64(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取日期时间
        /// </summary>
        public virtual DateTime AsDate
        {
            // Same as AsDateTime: the time part is not removed here.
            get { return TConvert.ToDateTime(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 无符号长整数值
        /// </summary>
        public virtual UInt64 AsUInt64
        {
            get { return TConvert.ToUInt64(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取单精度值
        /// </summary>
        public virtual float AsSingle
        {
            get { return TConvert.ToSingle(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取双精度值
        /// </summary>
        public virtual double AsDouble
        {
            get { return TConvert.ToDouble(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 域的值是否已经修改
        /// </summary>
        public virtual bool IsModified { get { return false; } }

        /// <summary>
        /// 获取此域原始修改前的表域，用于处理域值被修改后，获取原始值
        /// </summary>
        public virtual RecField OriginalField
        {
            // Without change tracking a field is its own original.
            get { return this; }
        }

        /// <summary>
        /// 获取长精度值
        /// </summary>
        public virtual decimal AsDecimal
        {
            get { return TConvert.ToDecimal(GetValue()); }
            set { SetValue(value); }
        }

        /// <summary>
        /// 域的旧值， 对于已经修改的域
        /// </summary>
        public virtual object OldValue { get { return DBNull.Value; } }

        /// <summary>
        /// 域的新值，对于已经修改的域
        /// </summary>
        public virtual object NewValue { get { return GetValue(); } }

        /// <summary>
        /// 获取全局唯一编码
        /// </summary>
        public virtual Guid AsGuid
        {
            get { return TConvert.ToGuid(GetValue()); }
            set { SetValue(value); }
        }

        /// <summary>
        /// 获取二进制串类型
        /// </summary>
        public virtual byte[] AsBinary
        {
            get { return TConvert.ToBinary(GetValue()); }
            set { SetValue(value); }
        }
        /// <summary>
        /// 获取作为SQL对象的值
        /// </summary>
        public virtual string AsSql
        {
            get
            {
                // Formatting the value as SQL text is left to TConvert.ValueToSqlStr.
                return TConvert.ValueToSqlStr(GetValue());
            }
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        public virtual long AsTimestamp
        {
            get { return TConvert.ToTimestamp(GetValue()); }
            set { SetValue(value);}
        }

        /// <summary>
        /// 获取作为文本形式的值
        /// 如，数字/枚举两者转换为文本形式，如果是引用值则返回相应的值
        /// </summary>
        public virtual string AsText
        {
            get
            {
                // Only a numerical field with an enum gets a named text: the value is converted to
                // int and looked up in the enum; any other field, including an enum over a
                // non-numerical atom, falls back to plain string conversion.
                if (Define != null && Define.Enum != null && Define.Atom.IsNumerical)
                    return EnumHelper.Current.ValueToString(Define.Enum, TConvert.ToInt(GetValue()));
                else
                    return TConvert.ToString(GetValue());
            }
        }

        /// <summary>
        /// 转换一组域为对象
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public static object[] GetValues(List<RecField> values)
        {
            // Values keep the list's order, one per field, each read through Value; an empty list
            // gives an empty array.
            object[] objs = new object[values.Count];
            int i = 0;
            foreach (RecField field in values)
            {
                objs[i] = field.Value;
                i++;
            }
            return objs;
        }
    }

    /// <summary>
    /// 面向对象保存的域
    /// </summary>
    public class BillField2 : RecField
    {
        /// <summary>
        /// 域的定义
        /// </summary>
        FieldDefine m_Define;
        /// <summary>
        /// 对应的记录
        /// </summary>
        BillIDContext m_Record;

        /// <summary>
        /// 新加域
        /// </summary>
        /// <param name="rec"></param>
        /// <param name="field"></param>
        public BillField2(BillIDContext rec, FieldDefine field)
        {
            // Stored as given; FieldName dereferences the definition, so a field built with a null
            // definition fails on name-based reads.
            this.m_Define = field;
            this.m_Record = rec;
        }

        /// <summary>
        /// 获取记录的上下文
        /// </summary>
        /// <returns></returns>
        public override IRecContext GetRecord() { return m_Record; }

        /// <summary>
        /// 获取域的定义
        /// </summary>
        /// <returns></returns>
        protected override FieldDefine GetDefine() { return m_Define; }
        /// <summary>
        /// 获取域名
        /// </summary>
        public override string FieldName { get { return GetDefine().Field_Name; } }
        /// <summary>
        /// 是否修改
        /// </summary>
        public override bool IsModified { get { return false; } }

    }
}
