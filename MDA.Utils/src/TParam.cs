/*
 * Defines a named parameter: data type, value, direction and an auto-bind flag, serialized through
 * ISerializable with five fixed keys. TParamConverter lets a property grid edit Value as text,
 * parsing it by the owning parameter's DataType through TConvert. The name is also exposed through
 * ISupportName and can be changed through ISupportNameEx.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data;


namespace Welroren.MDA.Utils {
    [Serializable()]
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class TParam : MarshalByValueComponent, ISupportNameEx, ISupportName, ISerializable {
        private string FParamName = "";
        private TDataType FDataType;
        private bool FAutoBind;
        private object FValue;
        private ParameterDirection FDirection;

        /// <summary>
        /// These defaults match the DefaultValue attributes on DataType, AutoBind and Direction, so
        /// designers treat a new parameter as unchanged.
        /// </summary>
        public TParam() {
            FAutoBind = true;
            FDataType = TDataType.String;
            FDirection = ParameterDirection.Input;
        }

        /// <summary>
        /// Reads the same five keys that GetObjectData writes; a key renamed on only one side
        /// breaks deserialization.
        /// </summary>
        protected TParam(SerializationInfo info, StreamingContext context) {
            FParamName = info.GetString("ParamName");
            FDataType = ((TDataType)(info.GetValue("DataType", typeof(TDataType))));
            FAutoBind = info.GetBoolean("AutoBind");
            FValue = info.GetValue("Value", typeof(object));
            FDirection = ((ParameterDirection)(info.GetValue("Direction", typeof(ParameterDirection))));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("ParamName", FParamName);
            info.AddValue("DataType", FDataType);
            info.AddValue("AutoBind", FAutoBind);
            info.AddValue("Value", FValue);
            info.AddValue("Direction", FDirection);
        }

        /// <summary>
        /// 参数名
        /// </summary>
        [DataMember]
        public string ParamName {
            get { return FParamName; }
            set { FParamName = value; }
        }

        /// <summary>
        /// 数据类型
        /// </summary>
        [DataMember]
        [DefaultValue(TDataType.String)]
        public TDataType DataType {
            get { return FDataType; }
            set {
                // Changing the type clears Value, so a value of the old type is not kept. Setting
                // the same type keeps it. Callers should therefore set DataType before Value.
                if (FDataType != value) {
                    FValue = null;
                    FDataType = value;
                }
            }
        }
        /// <summary>
        /// 参数值
        /// </summary>
        [TypeConverter(typeof(TParamConverter))]
        [DataMember]
        [DefaultValue(null)]
        public object Value {
            get { return FValue; }
            set { FValue = value; }
        }

        /// <summary>
        /// 是否自动绑定数据库，若为false，则在取回为null时不更新数据库字段值
        /// </summary>
        [DataMember]
        [DefaultValue(true)]
        public bool AutoBind {
            get { return FAutoBind; }
            set { FAutoBind = value; }
        }

        /// <summary>
        /// 参数方向
        /// </summary>
        [DefaultValue(ParameterDirection.Input)]
        [DataMember]
        public ParameterDirection Direction {
            get { return FDirection; }
            set { FDirection = value; }
        }

        /// <summary>
        /// Any direction other than Input counts as output, InputOutput and ReturnValue included.
        /// </summary>
        public bool IsOutput() {
            return FDirection != ParameterDirection.Input;
        }

        /// <summary>
        /// Copies everything except the name, so the target keeps its own name. It writes the
        /// fields directly, so a type change here does not clear the copied value.
        /// </summary>
        public void SetParamData(TParam param) {
            FDataType = param.DataType;
            FAutoBind = param.AutoBind;
            FValue = param.Value;
            FDirection = param.Direction;
        }

        /// <summary>
        /// Explicit implementation: the name is reachable through ISupportName as well as through
        /// ParamName.
        /// </summary>
        string ISupportName.ObjectName {
            get { return FParamName; }
        }

        void ISupportNameEx.ChangObjectName(string value) {
            FParamName = value;
        }
    }

    [Serializable]
    public class TParamConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            // Text is parsed only when the grid context's instance is a TParam, because the
            // parameter's DataType chooses the target type. In all other cases base behaviour
            // applies.
            if ((value is string) && context != null) {
                TParam param = context.Instance as TParam;
                if (param != null)
                    return TConvert.StrToValue((string)value, param.DataType);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            // A string value is returned unchanged, whatever the destination type.
            if (value is string)
                return value;
            if (destinationType == typeof(string))
                return TConvert.ToString(value);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

}
