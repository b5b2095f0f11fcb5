/*
 * A named parameter inside a ParamContext, holding a direction and a value, and exposed to the
 * record API as a RecField. Setting Direction or Value calls the owner's OnChange before the new
 * value is stored, so OnChange still sees the old value. The constructor uses those setters, so
 * the owner must be non-null when the field is built. Renaming through ObjectName does not notify
 * the owner.
 */
using System;
using System.Runtime.Serialization;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 参数上下文字段
    /// </summary>
    [DataContract]
    public sealed class ParamContextField : RecField, ISupportName
    {
        private ParamContext owner;
        private string _Name;
        private ParamDirection _Direction;
        private Object _Value;

        /// <summary>
        /// 初始化ParamContextField类的新实例
        /// </summary>
        /// <param name="Owner">字段所属的参数上下文</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="direction">参数方向</param>
        /// <param name="value">字段值</param>
        public ParamContextField(ParamContext Owner, string fieldName, ParamDirection direction, object value)
        {
            this.owner = Owner;
            this._Name = fieldName;
            // Going through the property setters makes construction itself call Owner.OnChange
            // twice.
            this.Direction = direction;
            this.Value = value;

        }

        /// <summary>
        /// 字段所属的参数上下文
        /// </summary>
        public ParamContext Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }
        /// <summary>
        /// 字段名
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
        }

        /// <summary>
        /// 参数方向
        /// </summary>
        public ParamDirection Direction
        {
            get { return _Direction; }
            set
            {
                // OnChange runs even when the new direction equals the old one.
                Owner.OnChange();
                _Direction = value;
            }
        }

        /// <summary>
        /// 字段值
        /// </summary>
        public Object Value
        {
            get { return _Value; }
            set
            {
                // The owner is notified before _Value changes, so its handler sees the previous
                // value.
                Owner.OnChange();
                _Value = value;
            }
        }

        #region ISupportName 成员

        public string ObjectName
        {
            get
            {
                return this.Name;
            }
            set
            {
                // This bypasses OnChange, so the owner is not told about a rename.
                this._Name = value;
            }
        }

        #endregion
        #region RecField抽象成员
        protected override Welroren.MDA.Base.FieldDefine GetDefine()
        {
            // The field has no FieldDefine; callers of GetDefine get null.
            return null;
        }

        public override IRecContext GetRecord()
        {
            // The owning ParamContext serves as the record this field belongs to.
            return Owner;
        }

        public override string FieldName
        {
            get { return this.Name; }
        }

        public override bool IsModified
        {
            // Always false: changes are reported through Owner.OnChange rather than tracked on the
            // field.
            get { return false; }
        }

        #endregion
    }
}
