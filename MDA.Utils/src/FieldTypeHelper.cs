/*
 * Translates a FieldType value into the other descriptions a field needs: whether it is stored,
 * its TDataType, the C# type name as text, the name of an As* conversion method, the CLR Type, and
 * a count of decimal places. Each method is an independent switch over the same enum, so adding a
 * FieldType means updating every switch. A value no switch matches falls back to the Int32 or int
 * form of each answer, and to 0 places in DecLen. Nothing is cached or shared, so the methods can
 * be called in any order.
 */
using System;

namespace Welroren.MDA.Utils
{
    /// <summary>
    /// TFieldType的一个帮助类。
    /// </summary>
    public static class FieldTypeHelper
    {
        /// <summary>
        /// 是否物理字段。
        /// </summary>
        public static bool IsPhysicalField(FieldType ft)
        {
            // Only Action and SubTable count as non-physical; every other value, including an
            // integer cast to FieldType that matches no named member, returns true.
            return (ft != FieldType.Action) && (ft != FieldType.SubTable);
        }

        /// <summary>
        /// 将TFieldType转化为TDataType
        /// </summary>
        public static TDataType DBType(this FieldType ft)
        {
            // Several field kinds share one TDataType, so the mapping cannot be reversed: ID,
            // Integer, Month, AutoID and SubTable all give Int32; NVarchar, NText and Action give
            // String; Date, Datetime and Time all give DateTime.
            switch (ft)
            {
                case FieldType.ID: return TDataType.Int32;
                case FieldType.NVarchar: return TDataType.String;
                case FieldType.NText: return TDataType.String;
                case FieldType.Int16: return TDataType.Int16;
                case FieldType.Integer: return TDataType.Int32;
                case FieldType.Bigint: return TDataType.Int64;
                case FieldType.CodeType: return TDataType.Int16;
                case FieldType.Bit: return TDataType.Boolean;
                case FieldType.Date: return TDataType.DateTime;
                case FieldType.Datetime: return TDataType.DateTime;
                case FieldType.Time: return TDataType.DateTime;
                case FieldType.Month: return TDataType.Int32;
                case FieldType.Money: return TDataType.Decimal;
                case FieldType.Rate: return TDataType.Double;
                case FieldType.Float: return TDataType.Double;
                case FieldType.Decimal: return TDataType.Decimal;
                case FieldType.Binary: return TDataType.Binary;
                case FieldType.Guid: return TDataType.Guid;
                case FieldType.AutoID: return TDataType.Int32;
                case FieldType.Timestamp: return TDataType.Timestamp;
                case FieldType.SubTable: return TDataType.Int32;
                case FieldType.Action: return TDataType.String;
                // A value not matched above, such as an integer cast to FieldType, maps to Int32
                // instead of throwing.
                default: return TDataType.Int32;
            }
        }

        /// <summary>
        /// 返回类型名称
        /// </summary>
        public static string TypeName(FieldType ft)
        {
            // Returns the spelling of a C# type as text, not a Type object. The forms differ
            // between methods: Month gives TMonth here, Int32 from DBType and int from DateType,
            // and Timestamp gives ulong here but Int64 from DateType. A caller needing one form
            // therefore cannot derive it from another.
            switch (ft)
            {
                case FieldType.ID: return "int";
                case FieldType.NVarchar: return "string";
                case FieldType.NText: return "string";
                case FieldType.Int16: return "short";
                case FieldType.Integer: return "int";
                case FieldType.Bigint: return "long";
                case FieldType.CodeType: return "short";
                case FieldType.Bit: return "bool";
                case FieldType.Date: return "DateTime";
                case FieldType.Datetime: return "DateTime";
                case FieldType.Time: return "DateTime";
                case FieldType.Month: return "TMonth";
                case FieldType.Money: return "decimal";
                case FieldType.Rate: return "double";
                case FieldType.Float: return "double";
                case FieldType.Decimal: return "decimal";
                case FieldType.Binary: return "byte[]";
                case FieldType.Guid: return "Guid";
                case FieldType.AutoID: return "int";
                case FieldType.Timestamp: return "ulong";
            }
            // SubTable, Action and any other unmatched value leave the switch and get int.
            return "int";
        }

        /// <summary>
        /// 返回Convert方法的名称
        /// </summary>
        public static string ConvertName(FieldType ft)
        {
            // Date is the only date kind mapped to AsDate; Datetime and Time both use AsDateTime,
            // and Month uses AsInt.
            switch (ft)
            {
                case FieldType.ID: return "AsInt";
                case FieldType.NVarchar: return "AsString";
                case FieldType.NText: return "AsString";
                case FieldType.Int16: return "AsInt16";
                case FieldType.Integer: return "AsInt";
                case FieldType.Bigint: return "AsInt64";
                case FieldType.CodeType: return "AsInt16";
                case FieldType.Bit: return "AsBool";
                case FieldType.Date: return "AsDate";
                case FieldType.Datetime: return "AsDateTime";
                case FieldType.Time: return "AsDateTime";
                case FieldType.Month: return "AsInt";
                case FieldType.Money: return "AsDecimal";
                case FieldType.Rate: return "AsDouble";
                case FieldType.Float: return "AsDouble";
                case FieldType.Decimal: return "AsDecimal";
                case FieldType.Binary: return "AsBinary";
                case FieldType.Guid: return "AsGuid";
                case FieldType.AutoID: return "AsInt";
                case FieldType.Timestamp: return "AsTimestamp";
            }
            // SubTable and Action are not matched above, so they, like any unknown value, get
            // AsInt.
            return "AsInt";
        }

        /// <summary>
        /// Gives the CLR Type for a field kind. Unlike TypeName and ConvertName, it lists SubTable
        /// and Action explicitly, mapping them to int and string as DBType does.
        /// </summary>
        public static Type DateType(FieldType ft)
        {
            switch (ft)
            {
                case FieldType.ID: return typeof(int);
                case FieldType.NVarchar: return typeof(string);
                case FieldType.NText: return typeof(string);
                case FieldType.Int16: return typeof(Int16);
                case FieldType.Integer: return typeof(Int32);
                case FieldType.Bigint: return typeof(Int64);
                case FieldType.CodeType: return typeof(Int16);
                case FieldType.Bit: return typeof(bool);
                case FieldType.Date: return typeof(DateTime);
                case FieldType.Datetime: return typeof(DateTime);
                case FieldType.Time: return typeof(DateTime);
                case FieldType.Month: return typeof(int);
                case FieldType.Money: return typeof(decimal);
                case FieldType.Rate: return typeof(double);
                case FieldType.Float: return typeof(double);
                case FieldType.Decimal: return typeof(decimal);
                case FieldType.Binary: return typeof(byte[]);
                case FieldType.Guid: return typeof(Guid);
                case FieldType.AutoID: return typeof(int);
                case FieldType.Timestamp: return typeof(Int64);
                case FieldType.SubTable: return typeof(int);
                case FieldType.Action: return typeof(string);
                default: return typeof(int);
            }
        }

        /// <summary>
        /// 精度类型的字段，返回精度。
        /// </summary>
        public static int DecLen(FieldType ft)
        {
            // Only the four fractional kinds carry a non-zero count: Money 4, Rate 6, Float 10 and
            // Decimal 20. Integer, date, text and every other kind return 0.
            switch (ft)
            {
                case FieldType.Money: return 4;
                case FieldType.Rate: return 6;
                case FieldType.Float: return 10;
                case FieldType.Decimal: return 20;
                default: return 0;
            }
        }
    }
}
