/*
 * Converts loosely typed values into CLR types, SQL literal text and ADO.NET type codes. Most To*
 * methods follow one pattern: return the value if it already has the target type, map null and
 * DBNull to zero, empty or DateTimeHelper.MinDate, and otherwise defer to System.Convert.
 * CompareValue orders values of mixed types by converting the second operand to the first one's
 * type with those same methods. StrToValue, the type-mapping switches and NumberToChinese
 * translate between strings, TypeCode, TDataType, SqlDbType and DbType. The class is static and
 * holds only constants.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Welroren.MDA.Utils
{
    public static class TConvert
    {
        /// <summary>
        /// Returns the value itself when it is null, DBNull or already of the target type. Anything
        /// else goes through Convert.ChangeType, which needs IConvertible and throws on a failed or
        /// overflowing conversion.
        /// </summary>
        public static object ChangeType(object value, Type type)
        {
            if (value == null || value == DBNull.Value || value.GetType() == type)
                return value;
            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// null and DBNull read as 0. Other values go through Convert.ToByte, so 300 or "abc" throw
        /// rather than wrap.
        /// </summary>
        public static byte ToByte(object value)
        {
            if (value is byte)
                return (byte)value;
            if (value == null || value == DBNull.Value)
                return (byte)0;
            return Convert.ToByte(value);
        }

        public static sbyte ToSByte(object value)
        {
            if (value is sbyte)
                return (sbyte)value;
            if (value == null || value == DBNull.Value)
                return (sbyte)0;
            return Convert.ToSByte(value);
        }

        /// <summary>
        /// Characters that make StrToBoolean return true when one of them is the first character of
        /// its input.
        /// </summary>
        private const string YesString = "TtYy1是Oo对對√☉■◆●";
        private const string NoString = "FfNn0否Cc错錯×○□◇○";

        /// <summary>
        /// Unlike StrToBoolean, non-bool input goes through Convert.ToBoolean. A string must
        /// therefore read "True" or "False", so "Y" throws FormatException, and numbers map nonzero
        /// to true.
        /// </summary>
        public static bool ToBoolean(this object value)
        {
            if (value is bool)
                return (bool)value;
            if (value == null || value == DBNull.Value)
                return false;
            return Convert.ToBoolean(value);
        }

        public static char ToChar(object value)
        {
            if (value is char)
                return (char)value;
            if (value == null || value == DBNull.Value)
                return (char)0;
            return Convert.ToChar(value);
        }

        public static int CompareValue(object value1, object value2)
        {
            // Both values must be non-null, because GetType on null throws NullReferenceException
            // before any comparison happens.
            TypeCode code1 = Type.GetTypeCode(value1.GetType());
            TypeCode code2 = Type.GetTypeCode(value2.GetType());
            if (code1 == code2)
            {
                // When the type codes match, IComparable on either side decides; the second side's
                // result has its sign flipped. Arrays compare element by element, and anything
                // else throws ApplicationException.
                if (value1 is IComparable)
                    return ((IComparable)value1).CompareTo(value2);
                else if (value2 is IComparable)
                    return -((IComparable)value2).CompareTo(value1);
                else if (value1 is Array)
                {
                    Array array1 = value1 as Array;
                    Array array2 = value2 as Array;
                    // An array sorts before a second operand that is not an array.
                    if (array2 == null) return -1;
                    // Recurses on the shared positions. If one array is a prefix of the other, the
                    // length difference decides, so {1,2} against {1,2,3} gives -1.
                    for (int i = 0; i < Math.Min(array1.Length, array2.Length); i++)
                    {
                        int r = CompareValue(array1.GetValue(i), array2.GetValue(i));
                        if (r != 0) return r;
                    }
                    if (array1.Length == array2.Length) return 0;
                    return array1.Length - array2.Length;
                }
                else if (value1 == DBNull.Value || value2 == DBNull.Value)
                {
                    if (value1 == DBNull.Value && value2 == DBNull.Value)
                        return 0;
                    if (value1 == DBNull.Value)
                        return -1;
                    return 1;
                }
                else
                    throw new ApplicationException(string.Format("Cannot compare {0} and {1}", value1, value2));
            }
            // When the type codes differ, value2 is converted to value1's type and compared there.
            // Int32 5 against Int64 7 gives ToInt(7L) = 7 and 5.CompareTo(7) = -1. A value2 that
            // does not fit, such as Int64 5000000000 against an Int32, makes Convert throw
            // OverflowException.
            switch (code1)
            {
                case TypeCode.Boolean:
                    return ToBoolean(value1).CompareTo(ToBoolean(value2));
                case TypeCode.Byte:
                    return ToByte(value1).CompareTo(ToByte(value2));
                case TypeCode.Char:
                    return ToChar(value1).CompareTo(ToChar(value2));
                case TypeCode.DBNull:
                    return ToString(value1).CompareTo(ToString(value2));
                case TypeCode.DateTime:
                    return ToDateTime(value1).CompareTo(ToDateTime(value2));
                case TypeCode.Decimal:
                    return ToDecimal(value1).CompareTo(ToDecimal(value2));
                case TypeCode.Double:
                    return ToDouble(value1).CompareTo(ToDouble(value2));
                case TypeCode.Empty:
                    return ToString(value1).CompareTo(ToString(value2));
                case TypeCode.Int16:
                    return ToInt16(value1).CompareTo(ToInt16(value2));
                case TypeCode.Int32:
                    return ToInt(value1).CompareTo(ToInt(value2));
                case TypeCode.Int64:
                    return ToInt64(value1).CompareTo(ToInt64(value2));
                case TypeCode.SByte:
                    return ToSByte(value1).CompareTo(ToSByte(value2));
                case TypeCode.Single:
                    return ToSingle(value1).CompareTo(ToSingle(value2));
                case TypeCode.String:
                    return ToString(value1).CompareTo(ToString(value2));
                // Unsigned first operands are compared in the next wider type (UInt16 as int,
                // UInt32 as long, UInt64 as decimal), so their full range fits.
                case TypeCode.UInt16:
                    return ToInt(value1).CompareTo(ToInt(value2));
                case TypeCode.UInt32:
                    return ToInt64(value1).CompareTo(ToInt64(value2));
                case TypeCode.UInt64:
                    return ToDecimal(value1).CompareTo(ToDecimal(value2));
                // Only first operands with TypeCode.Object reach here; IComparable on either side
                // decides, otherwise an exception is thrown.
                default:
                    if (value1 is IComparable)
                        return (value1 as IComparable).CompareTo(value2);
                    else if (value2 is IComparable)
                        return -(value2 as IComparable).CompareTo(value1);
                    else
                        throw new ApplicationException(string.Format("Cannot compare {0} and {1}", value1, value2));
            }
        }

        /// <summary>
        /// Follows the shared pattern but also maps an empty string to 0. Whitespace or other
        /// non-numeric text still throws from Convert.ToInt32.
        /// </summary>
        public static int ToInt(this object value)
        {
            if (value is int)
                return (int)value;
            if (value == null || value == DBNull.Value)
                return 0;
            if (value is string && (string)value == "")
                return 0;

            return Convert.ToInt32(value);
        }
        public static Int16 ToInt16(object value)
        {
            if (value is Int16)
                return (Int16)value;
            if (value == null || value == DBNull.Value)
                return (Int16)0;
            return Convert.ToInt16(value);
        }
        public static Int64 ToInt64(object value)
        {
            if (value is Int64)
                return (Int64)value;
            if (value == null || value == DBNull.Value)
                return (Int64)0;
            return Convert.ToInt64(value);
        }
        /// <summary>
        /// Treats null, DBNull, any numeric zero and the empty string as null; false, '\0' and
        /// whitespace strings do not count.
        /// </summary>
        public static bool IsAsNull(this object value)
        {
            if (value == null)
                return true;
            if (value is DBNull)
                return true;
            if (IsZero(value))
                return true;
            if (value is string)
            {
                if (string.IsNullOrEmpty(value as string))
                    return true;
            }
            return false;
        }
        public static UInt64 ToUInt64(object value)
        {
            if (value is UInt64)
                return (UInt64)value;
            if (value == null || value == DBNull.Value)
                return (UInt64)0;
            return Convert.ToUInt64(value);
        }
        public static Int64 ToLong(this object value)
        {
            if (value is long)
                return (long)value;
            if (value == null || value == DBNull.Value)
                return (long)0;
            return Convert.ToInt64(value);
        }

        public static Single ToSingle(object value)
        {
            if (value is Single)
                return (Single)value;
            if (value == null || value == DBNull.Value)
                return (Single)0;
            return Convert.ToSingle(value);
        }

        public static double ToDouble(object value)
        {
            if (value is Double)
                return (Double)value;
            if (value == null || value == DBNull.Value)
                return (Double)0;
            return Convert.ToDouble(value);
        }

        public static Decimal ToDecimal(object value)
        {
            if (value is Decimal)
                return (Decimal)value;
            if (value == null || value == DBNull.Value)
                return (Decimal)0;
            return Convert.ToDecimal(value);
        }

        public static DateTime ToDateTime(this object value)
        {
            return ToDateTime(value, false);
        }
        public static DateTime ToDateTime(object value, bool fromText)
        {
            if (value is DateTime)
                return (DateTime)value;
            // null and DBNull become DateTimeHelper.MinDate.
            if (value == null || value == DBNull.Value)
                return DateTimeHelper.MinDate;
            // fromText picks DateTimeHelper.StrToDateTime for strings; otherwise
            // DateTimeHelper.StdStrToDateTime parses them.
            if (value is String)
            {
                if (fromText)
                    return DateTimeHelper.StrToDateTime((String)value);
                else
                    return DateTimeHelper.StdStrToDateTime((string)value);
            }
            return Convert.ToDateTime(value);
        }

        public static string ToString(object value)
        {
            return ToString(value, false);
        }
        /// <summary>
        /// DateTime is formatted by DateTimeHelper in its standard form unless toText is set. Byte
        /// arrays become hex text through TEncode.ByteToHexStr with the "0x" argument, and other
        /// types use their own ToString.
        /// </summary>
        public static string ToString(object value, bool toText)
        {
            if (value is string)
                return (string)value;
            if (value == null || value == DBNull.Value)
                return "";
            if (value is DateTime)
            {
                if (!toText)
                    return DateTimeHelper.DateTimeToStdStr((DateTime)value);
                else
                    return DateTimeHelper.DateTimeToStr((DateTime)value, true);
            }
            if (value is byte[])
                return TEncode.ByteToHexStr((byte[])value, "0x");
            return value.ToString();
        }
        /// <summary>
        /// Strings go through the Guid constructor, which throws FormatException on malformed text.
        /// Other non-null types call TUtility.TrigFalse and, if control returns, yield Guid.Empty.
        /// </summary>
        public static Guid ToGuid(object value)
        {
            if (value is Guid)
                return (Guid)value;
            if (value is string)
                return new Guid((string)value);
            if (value == null || value == DBNull.Value)
                return Guid.Empty;
            TUtility.TrigFalse("convert guid error");
            return Guid.Empty;
        }

        /// <summary>
        /// Only byte arrays pass through; null and DBNull give null. Anything else calls
        /// TUtility.TrigFalse and returns null if control comes back.
        /// </summary>
        public static Byte[] ToBinary(this object value)
        {
            if (value is Byte[])
                return (byte[])value;
            if (value == null || value == DBNull.Value)
                return null;
            TUtility.TrigFalse("convert bytes error");
            return null;
        }
        /// <summary>
        /// Stores the value big-endian, the low byte last, so 0x01020304 gives {0x01, 0x02, 0x03,
        /// 0x04}. Masking with 0xFF keeps each byte in range for negative input.
        /// </summary>
        public static Byte[] ToByteArray(int value)
        {
            Byte[] bytes = new Byte[4];
            for (int i = 0; i < 4; i++)
                bytes[3 - i] = Convert.ToByte((int)((value >> (i * 8)) & 0xFF));
            return bytes;
        }
        /// <summary>
        /// Same big-endian layout over eight bytes.
        /// </summary>
        public static Byte[] ToByteArray(long value)
        {
            Byte[] bytes = new Byte[8];
            for (int i = 0; i < 8; i++)
                bytes[7 - i] = Convert.ToByte((int)((value >> (i * 8)) & 0xFF));
            return bytes;
        }
        public static Image ToImage(Byte[] value)
        {
            if (value == null)
                return null;
            // Wraps the array in a read-only MemoryStream. Image.FromStream throws
            // ArgumentException when the bytes are not a recognised image.
            return Image.FromStream(new MemoryStream(value, false));
        }
        public static bool IsNull(object value)
        {
            return value == null || value == DBNull.Value;
        }

        /// <summary>
        /// Decided by TypeCode, so Boolean and Char are excluded. An enum type reports its
        /// underlying integer TypeCode and so counts as numeric.
        /// </summary>
        public static bool IsNumeric(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsNumeric(object obj)
        {
            if (obj == null)
                return false;
            return IsNumeric(obj.GetType());
        }

        /// <summary>
        /// Same test restricted to the integer codes; Single, Double and Decimal give false.
        /// </summary>
        public static bool IsInt(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsInt(object obj)
        {
            if (obj == null)
                return false;
            return IsInt(obj.GetType());
        }

        /// <summary>
        /// value must be non-null. Each boxed number is unboxed with the cast matching its TypeCode
        /// and compared with zero; Boolean, Char, strings and other types give false.
        /// </summary>
        public static bool IsZero(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                    return (Byte)value == 0;
                case TypeCode.Int16:
                    return (Int16)value == 0;
                case TypeCode.Int32:
                    return (int)value == 0;
                case TypeCode.Int64:
                    return (Int64)value == 0;
                case TypeCode.Decimal:
                    return (Decimal)value == 0;
                case TypeCode.Double:
                    return (Double)value == 0;
                case TypeCode.SByte:
                    return (SByte)value == 0;
                case TypeCode.Single:
                    return (Single)value == 0;
                case TypeCode.UInt16:
                    return (UInt16)value == 0;
                case TypeCode.UInt32:
                    return (UInt32)value == 0;
                case TypeCode.UInt64:
                    return (UInt64)value == 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Every numeric type and Char gets a boxed Int32 0, not a zero of the requested type, so a
        /// Decimal column receives an int. DateTime gets DateTimeHelper.MinDate and anything else
        /// gets null.
        /// </summary>
        public static object GetDefaultValue(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return false;
                case TypeCode.Char:
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return 0;
                case TypeCode.DateTime:
                    return DateTimeHelper.MinDate;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Same rule keyed by TDataType; values without a case, such as String, Guid and Binary,
        /// give null.
        /// </summary>
        public static object GetDefaultValue(TDataType dataType)
        {
            switch (dataType)
            {
                case TDataType.Boolean:
                    return false;
                case TDataType.Char:
                case TDataType.Byte:
                case TDataType.Int16:
                case TDataType.Int32:
                case TDataType.Int64:
                case TDataType.UInt64:
                case TDataType.Single:
                case TDataType.Double:
                case TDataType.Decimal:
                    return 0;
                case TDataType.DateTime:
                    return DateTimeHelper.MinDate;
                default:
                    return null;
            }
        }


        /// <summary>
        /// Only the first character decides: "Yes", "true" and "1" give true. null, "" and every
        /// first character outside YesString give false.
        /// </summary>
        public static bool StrToBoolean(String value)
        {
            if (String.IsNullOrEmpty(value))
                return false;
            char c = value[0];
            if (YesString.IndexOf(c) >= 0)
                return true;
            return false;
        }

        public static object StrToValue(String value, Type type)
        {
            return StrToValue(value, type, false);
        }

        /// <summary>
        /// Numbers go straight to System.Convert, so malformed text throws FormatException and a
        /// null string gives 0. Booleans use the first-character rule of StrToBoolean, and DateTime
        /// honours FromText.
        /// </summary>
        public static object StrToValue(String value, Type type, bool FromText)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return StrToBoolean(value);
                case TypeCode.Byte:
                    return Convert.ToByte(value);
                case TypeCode.Char:
                    return Convert.ToChar(value);
                case TypeCode.DateTime:
                    return ToDateTime(value, FromText);
                case TypeCode.Decimal:
                    return Convert.ToDecimal(value);
                case TypeCode.Double:
                    return Convert.ToDouble(value);
                case TypeCode.Int16:
                    return Convert.ToInt16(value);
                case TypeCode.Int32:
                    return Convert.ToInt32(value);
                case TypeCode.Int64:
                    return Convert.ToInt64(value);
                case TypeCode.SByte:
                    return Convert.ToSByte(value);
                case TypeCode.Single:
                    return Convert.ToSingle(value);
                case TypeCode.String:
                    return value;
                case TypeCode.UInt16:
                    return Convert.ToUInt16(value);
                case TypeCode.UInt32:
                    return Convert.ToUInt32(value);
                case TypeCode.UInt64:
                    return Convert.ToUInt64(value);
                default:
                    // Guid and byte[] have TypeCode.Object, so they are matched by exact type. Hex
                    // text for byte[] is decoded by TEncode.HexStrToByte with the "0x" argument,
                    // and any other type returns null.
                    if (type == typeof(Guid))
                        return new Guid(value);
                    else if (type == typeof(byte[]))
                        return TEncode.HexStrToByte(value, "0x");
                    else
                        return null;
            }
        }


        public static object StrToValue(String value, TDataType dataType)
        {
            return StrToValue(value, dataType, false);
        }

        /// <summary>
        /// The TDataType counterpart of the Type overload; any value without a case here returns
        /// null.
        /// </summary>
        public static object StrToValue(String value, TDataType dataType, bool FromText)
        {

            switch (dataType)
            {
                case TDataType.Boolean:
                    return StrToBoolean(value);
                case TDataType.Char:
                    return Convert.ToChar(value);
                case TDataType.Byte:
                    return Convert.ToByte(value);
                case TDataType.Int16:
                    return Convert.ToInt16(value);
                case TDataType.Int32:
                    return Convert.ToInt32(value);
                case TDataType.Int64:
                    return Convert.ToInt64(value);
                case TDataType.UInt64:
                    return Convert.ToUInt64(value);
                case TDataType.Single:
                    return Convert.ToSingle(value);
                case TDataType.Double:
                    return Convert.ToDouble(value);
                case TDataType.Decimal:
                    return Convert.ToDecimal(value);
                case TDataType.DateTime:
                    return ToDateTime(value, FromText);
                case TDataType.String:
                    return value;
                case TDataType.Guid:
                    return new Guid(value);
                case TDataType.Binary:
                    return TEncode.HexStrToByte(value, "0x");
                default:
                    return null;
            }
        }
 
        /// <summary>
        /// Renders a value as SQL literal text: null and DBNull as null, bool as 1 or 0, and enums
        /// as their Int32 value. Strings are single-quoted with embedded quotes doubled, so it's
        /// becomes 'it''s'. Guids are quoted, DateTime goes through
        /// DateTimeHelper.DateTimeToSqlStr, and other values use ToString.
        /// </summary>
        public static string ValueToSqlStr(this object value)
        {
            if (value == null || value == DBNull.Value)
                return "null";
            if (value is DateTime)
                return DateTimeHelper.DateTimeToSqlStr((DateTime)value);
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is Enum)
                return Convert.ToInt32(value).ToString();
            string str = ToString(value);
            if (value is string)
                return "'" + str.Replace("'", "''") + "'";
            if (value is Guid)
                return "'" + str + "'";
            else
                return str;
        }

        /// <summary>
        /// Same rules as ValueToSqlStr, except that DateTime goes through
        /// DateTimeHelper.DateTimeToFilterStr.
        /// </summary>
        public static string ValueToFilterStr(object value)
        {
            if (value == null || value == DBNull.Value)
                return "null";
            if (value is DateTime)
                return DateTimeHelper.DateTimeToFilterStr((DateTime)value);
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is Enum)
                return Convert.ToInt32(value).ToString();
            string str = ToString(value);
            if (value is string)
                return "'" + str.Replace("'", "''") + "'";
            if (value is Guid)
                return "'" + str + "'";
            else
                return str;
        }

        /// <summary>
        /// UInt64 shares BigInt with Int64, and unmapped values become Variant.
        /// </summary>
        public static SqlDbType ToSqlType(TDataType dataType)
        {
            switch (dataType)
            {
                case TDataType.Boolean:
                    return SqlDbType.Bit;
                case TDataType.Char:
                    return SqlDbType.NChar;
                case TDataType.Byte:
                    return SqlDbType.TinyInt;
                case TDataType.Int16:
                    return SqlDbType.SmallInt;
                case TDataType.Int32:
                    return SqlDbType.Int;
                case TDataType.Int64:
                    return SqlDbType.BigInt;
                case TDataType.UInt64:
                    return SqlDbType.BigInt;
                case TDataType.Single:
                    return SqlDbType.Real;
                case TDataType.Double:
                    return SqlDbType.Float;
                case TDataType.Decimal:
                    return SqlDbType.Decimal;
                case TDataType.DateTime:
                    return SqlDbType.DateTime;
                case TDataType.String:
                    return SqlDbType.NVarChar;
                case TDataType.Guid:
                    return SqlDbType.UniqueIdentifier;
                case TDataType.Binary:
                    return SqlDbType.VarBinary;
                default:
                    return SqlDbType.Variant;
            }
        }
 
        /// <summary>
        /// The character and text types collapse to String, and Binary, Image, Timestamp and
        /// VarBinary become Binary; other SQL types give Object.
        /// </summary>
        public static TDataType FromSqlType(SqlDbType sqlType)
        {
            switch (sqlType)
            {
                case SqlDbType.Bit:
                    return TDataType.Boolean;
                case SqlDbType.Char:
                case SqlDbType.NChar:
                case SqlDbType.NText:
                case SqlDbType.NVarChar:
                case SqlDbType.Text:
                case SqlDbType.VarChar:
                    return TDataType.String;
                case SqlDbType.TinyInt:
                    return TDataType.Byte;
                case SqlDbType.SmallInt:
                    return TDataType.Int16;
                case SqlDbType.Int:
                    return TDataType.Int32;
                case SqlDbType.BigInt:
                    return TDataType.Int64;
                case SqlDbType.Real:
                    return TDataType.Single;
                case SqlDbType.Float:
                    return TDataType.Double;
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney:
                    return TDataType.Decimal;
                case SqlDbType.DateTime:
                case SqlDbType.SmallDateTime:
                    return TDataType.DateTime;
                case SqlDbType.UniqueIdentifier:
                    return TDataType.Guid;
                case SqlDbType.Binary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp:
                case SqlDbType.VarBinary:
                    return TDataType.Binary;
                default:
                    return TDataType.Object;
            }
        }
 
        /// <summary>
        /// Char maps to DbType.String; Object and any unlisted value map to DbType.Binary.
        /// </summary>
        public static DbType ToDbType(TDataType type)
        {
            switch (type)
            {
                case TDataType.Boolean:
                    return DbType.Boolean;
                case TDataType.Char:
                    return DbType.String;
                case TDataType.Byte:
                    return DbType.Byte;
                case TDataType.Int16:
                    return DbType.Int16;
                case TDataType.Int32:
                    return DbType.Int32;
                case TDataType.Int64:
                    return DbType.Int64;
                case TDataType.UInt64:
                    return DbType.UInt64;
                case TDataType.Single:
                    return DbType.Single;
                case TDataType.Double:
                    return DbType.Double;
                case TDataType.Decimal:
                    return DbType.Decimal;
                case TDataType.DateTime:
                    return DbType.DateTime;
                case TDataType.String:
                    return DbType.String;
                case TDataType.Guid:
                    return DbType.Guid;
                case TDataType.Binary:
                    return DbType.Binary;
                case TDataType.Object:
                    return DbType.Binary;
                default:
                    return DbType.Binary;
            }
        }

        /// <summary>
        /// Char maps to DbType.UInt16, SByte to Byte, and UInt16, UInt32 and UInt64 to the signed
        /// DbType of the same width. Guid and byte[] are matched by exact type; anything else gives
        /// DbType.Object.
        /// </summary>
        public static DbType ToDbType(this Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return DbType.Boolean;
                case TypeCode.Byte:
                    return DbType.Byte;
                case TypeCode.Char:
                    return DbType.UInt16;
                case TypeCode.DateTime:
                    return DbType.DateTime;
                case TypeCode.Decimal:
                    return DbType.Decimal;
                case TypeCode.Double:
                    return DbType.Double;
                case TypeCode.Int16:
                    return DbType.Int16;
                case TypeCode.Int32:
                    return DbType.Int32;
                case TypeCode.Int64:
                    return DbType.Int64;
                case TypeCode.SByte:
                    return DbType.Byte;
                case TypeCode.Single:
                    return DbType.Single;
                case TypeCode.String:
                    return DbType.String;
                case TypeCode.UInt16:
                    return DbType.Int16;
                case TypeCode.UInt32:
                    return DbType.Int32;
                case TypeCode.UInt64:
                    return DbType.Int64;
                default:
                    if (type == typeof(Guid))
                        return DbType.Guid;
                    else if (type == typeof(byte[]))
                        return DbType.Binary;
                    else
                        return DbType.Object;
            }
        }

        /// <summary>
        /// SByte, UInt16 and UInt32 fold into Byte, Int16 and Int32, while UInt64 keeps its own
        /// TDataType. Guid and byte[] are matched by exact type, and anything else gives Object.
        /// </summary>
        public static TDataType FromType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean:
                    return TDataType.Boolean;
                case TypeCode.Byte:
                    return TDataType.Byte;
                case TypeCode.Char:
                    return TDataType.Char;
                case TypeCode.DateTime:
                    return TDataType.DateTime;
                case TypeCode.Decimal:
                    return TDataType.Decimal;
                case TypeCode.Double:
                    return TDataType.Double;
                case TypeCode.Int16:
                    return TDataType.Int16;
                case TypeCode.Int32:
                    return TDataType.Int32;
                case TypeCode.Int64:
                    return TDataType.Int64;
                case TypeCode.SByte:
                    return TDataType.Byte;
                case TypeCode.Single:
                    return TDataType.Single;
                case TypeCode.String:
                    return TDataType.String;
                case TypeCode.UInt16:
                    return TDataType.Int16;
                case TypeCode.UInt32:
                    return TDataType.Int32;
                case TypeCode.UInt64:
                    return TDataType.UInt64;
                default:
                    if (type == typeof(Guid))
                        return TDataType.Guid;
                    else if (type == typeof(byte[]))
                        return TDataType.Binary;
                    else
                        return TDataType.Object;
            }
        }
        
        /// <summary>
        /// Digit glyphs indexed by digit value, twelve integer place units from the ones place
        /// upward, and three fractional units.
        /// </summary>
        public const string ChineseNumbers = "零壹贰参肆伍陆柒捌玖";
        public const string ChineseNumberUnits = "元拾佰仟万拾佰仟亿拾佰仟";
        public const string ChineseDecimalUnits = "角分厘";
        public static string NumberToChinese(decimal value, bool dispUnit, int decimalNum, int gapNum)
        {
            // "f3" rounds the absolute value to three decimals, so the ones digit sits at Length -
            // 5 and the first decimal at Length - 3.
            string str = Math.Abs(value).ToString("f3");
            string gap = "";
            if (gapNum > 0)
                gap = new String(' ', gapNum);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int p = str.Length - 5;
            // Walks the integer digits right to left, prepending each digit and then its unit. It
            // stops after the leading digit or after twelve places, so higher digits are dropped.
            // Zero digits are written with their units. Example: 1234.5 becomes "1234.500" and
            // yields digit-unit pairs for 1, 2, 3, 4 ending in the ones unit.
            for (int l = 0; l < TConvert.ChineseNumberUnits.Length; l++)
            {
                if (dispUnit)
                    sb.Insert(0, TConvert.ChineseNumberUnits[l] + gap);
                sb.Insert(0, TConvert.ChineseNumbers[str[p] - '0'] + gap);
                p--;
                if (p < 0)
                {
                    break;
                }
            }
            p = str.Length - 3;
            // decimalNum must stay between 0 and 3; past 3 the index runs beyond both the
            // formatted digits and ChineseDecimalUnits. With 1234.5 and decimalNum 2 this appends
            // 5 and 0 with the first two fractional units.
            for (int l = 0; l < decimalNum; l++)
            {
                sb.Append(TConvert.ChineseNumbers[str[p] - '0'] + gap);
                if (dispUnit) sb.Append(TConvert.ChineseDecimalUnits[l] + gap);
                p++;
            }
            // The minus sign is prepended after all digits are built, and Trim drops the gap
            // padding at both ends.
            if (value < 0) sb.Insert(0, "负");
            return sb.ToString().Trim();
        }

        /// <summary>
        /// null maps to Object; otherwise the runtime type goes through FromType.
        /// </summary>
        public static TDataType GetDataType(object value)
        {
            if (value == null) return TDataType.Object;
            return TConvert.FromType(value.GetType());
        }

        /// <summary>
        /// Eight bytes, most significant first, returned typed as object; 258 gives
        /// {0,0,0,0,0,0,1,2}.
        /// </summary>
        public static object ToBytes(long l)
        {
            byte[] bs = new byte[8];
            for (int i = 7; i >= 0; i--)
            {
                bs[i] = Convert.ToByte(l & 0xFF);
                l = l >> 8;
            }
            return bs;
        }

        /// <summary>
        /// Fills eight bytes, most significant first, by repeated division by 256; 258 gives
        /// {0,0,0,0,0,0,1,2}.
        /// </summary>
        public static byte[] ToBinary(long value)
        {
            byte[] bs = new byte[8];
            for (int i = 0; i <= 7; i++)
            {
                bs[7 - i] = (byte)(value % 256);
                value = value / 256;
            }
            return bs;
        }

        /// <summary>
        /// null and DBNull give 0, byte arrays are folded by the byte[] overload, and other values
        /// go through ToInt64.
        /// </summary>
        public static long ToTimestamp(this object value)
        {
            if (IsNull(value))
                return 0;
            if (value is byte[])
                return ToTimestamp((byte[])value);
            return ToInt64(value);
        }

        /// <summary>
        /// Folds bytes most significant first, so {0,0,0,0,0,0,1,0} gives 256. A shorter array
        /// stops at its end, so {1,0} also gives 256.
        /// </summary>
        public static long ToTimestamp(byte[] value)
        {
            long l = 0;
            for (int i = 0; i <= 8; i++)
            {
                if (i >= value.Length) break;
                l = l * 256 + Convert.ToInt64(value[i]);
            }
            return l;
        }

        /// <summary>
        /// Parses name=value lines. Splitting is on '\n', and Trim also removes the '\r' of CRLF
        /// text. Blank lines are skipped, the first '=' splits name from value, and only the name
        /// is trimmed again, so "a = 1\r\nb" gives {"a": " 1", "b": ""}. Duplicate names throw
        /// ArgumentException from Dictionary.Add.
        /// </summary>
        public static Dictionary<string, string> ToStringList(string str)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string[] strs = str.Split(new char[] { '\n' });
            foreach (string s in strs)
            {
                string s1 = s.Trim();
                if (string.IsNullOrEmpty(s1)) continue;
                int p = s1.IndexOf('=');
                string name;
                string val;
                if (p < 0)
                {
                    name = s1;
                    val = "";
                }
                else
                {
                    name = s1.Substring(0, p);
                    val = s1.Substring(p + 1);
                }
                result.Add(name.Trim(), val);
            }
            return result;
        }


        /// <summary>
        /// Reads one row, advancing the reader. With isDft, DBNull fields become GetDefaultValue of
        /// the column type, and an exhausted reader still yields a FieldCount-sized row of
        /// defaults. Without isDft, an exhausted reader gives null and DBNull stays in the array.
        /// </summary>
        public static object[] LoadObjs(IDataReader reader, bool isDft)
        {
            object[] objs = null;
            if (reader.Read())
            {
                objs = new object[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (isDft && reader.IsDBNull(i))
                        objs[i] = GetDefaultValue(reader.GetFieldType(i));
                    else
                        objs[i] = reader.GetValue(i);
                }
            }
            else
            {
                if (isDft)
                {
                    objs = new object[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                        objs[i] = GetDefaultValue(reader.GetFieldType(i));
                }
            }
            return objs;
        }
        public static DateTime StrToDateTime(string Text)
        {
            // Uses the one-argument ToDateTime, so text is parsed by
            // DateTimeHelper.StdStrToDateTime, not DateTimeHelper.StrToDateTime.
            return ToDateTime(Text);
        }
    }
}
