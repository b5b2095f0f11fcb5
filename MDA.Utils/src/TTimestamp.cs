/*
 * A value type wrapping a 64-bit row-version number. It can be built from a long, from the first
 * eight bytes of an array, or from a decimal or 0x-prefixed hex string, and it compares and hashes
 * by that number alone. Null is 0, which is also the struct's default value, Min is 1 and Max is
 * long.MaxValue. The IConvertible conversions defer to System.Convert on the stored long.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Welroren.MDA.Utils
{
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true)]
    public struct TTimestamp : IComparable, IFormattable, IConvertible, IComparable<TTimestamp>, IEquatable<TTimestamp>
    {
        private const string InvalidCast_FromTo = "Invalide Cast Form {0} to {1}";
        private const string Arg_MustTTimestamp = "Argument must be TTimestamp";
        
        private long m_value;

        public static readonly TTimestamp Null;
        public static readonly TTimestamp Min;
        public static readonly TTimestamp Max;
        
        static TTimestamp()
        {
            Null = new TTimestamp(0);
            Min = new TTimestamp(1);
            Max = new TTimestamp(long.MaxValue);
        }

        public override string ToString()
        {
            return Convert.ToString(m_value);
        }

        public TTimestamp(long value)
        {
            m_value = value;
        }

        public TTimestamp(byte[] value)
        {
            // BitConverter reads eight bytes from index 0 in machine byte order, so on
            // little-endian Windows the bytes 01 00 00 00 00 00 00 00 give 1; an array shorter
            // than eight bytes throws.
            m_value = BitConverter.ToInt64(value, 0);
        }

        public TTimestamp(TTimestamp value)
        {
            m_value = value.m_value;
        }

        // Interface implementations

        TypeCode IConvertible.GetTypeCode()
        {
            return TypeCode.UInt64;
        }

        bool IConvertible.ToBoolean(IFormatProvider provider)
        {
            // Any nonzero value gives true.
            return Convert.ToBoolean(m_value);
        }

        byte IConvertible.ToByte(IFormatProvider provider)
        {
            // Narrowing conversions are checked by Convert: a value of 300 throws
            // OverflowException for ToByte, and a negative value throws for every unsigned target.
            return Convert.ToByte(m_value);
        }

        char IConvertible.ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(m_value);
        }

        /// <summary>
        /// DateTime and SByte conversions throw InvalidCastException whatever the value.
        /// </summary>
        DateTime IConvertible.ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException(String.Format(CultureInfo.CurrentCulture, InvalidCast_FromTo, "TTimestamp", "DateTime"));
        }

        decimal IConvertible.ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(m_value);
        }

        double IConvertible.ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(m_value);
        }

        short IConvertible.ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(m_value);
        }

        int IConvertible.ToInt32(IFormatProvider provider)
        {
            return Convert.ToInt32(m_value);
        }

        long IConvertible.ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(m_value);
        }

        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            throw new InvalidCastException(String.Format(CultureInfo.CurrentCulture, InvalidCast_FromTo, "TTimestamp", "ToSByte"));
        }

        float IConvertible.ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(m_value);
        }

        string IConvertible.ToString(IFormatProvider provider)
        {
            return ToString();
        }

        Object IConvertible.ToType(Type conversionType, IFormatProvider provider)
        {
            return Convert.ChangeType(m_value, conversionType, provider);
        }

        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(m_value);
        }

        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(m_value);
        }

        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(m_value);
        }

        string IFormattable.ToString(string format, IFormatProvider formatProvider)
        {
            // The format string is ignored; the output is always the plain decimal form of the
            // stored value.
            return ToString();
        }

        public bool Equals(TTimestamp obj)
        {
            return m_value == obj.m_value;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is TTimestamp)) {
                // An object of another type matches only a boxed long of the same value:
                // Equals((object)5L) is true for 5, while Equals((object)5) with an int is false.
                return m_value.Equals(obj);
            }
            return m_value == ((TTimestamp)obj).m_value;
        }

        public static implicit operator TTimestamp(byte[] x)
        {
            // A null array converts to Null rather than throwing.
            if (x != null)
            {
                return new TTimestamp(x);
            }
            return TTimestamp.Null;
        }

        public static TTimestamp Parse(string s)
        {
            // Only a lowercase 0x prefix selects hex: "0x1F" gives 31, and sixteen hex digits can
            // set the sign bit, so "0xFFFFFFFFFFFFFFFF" gives -1; any other text is parsed as a
            // signed decimal.
            if (s.StartsWith("0x"))
                return new TTimestamp(long.Parse(s.Substring(2), NumberStyles.HexNumber));
            else
                return new TTimestamp(long.Parse(s));
        }

        bool IEquatable<TTimestamp>.Equals(TTimestamp other)
        {
            return m_value == other.m_value;
        }

        public int CompareTo(object value)
        {
            // Null sorts before every timestamp, and an object of another type throws
            // ArgumentException.
            if (value != null)
            {
                if (!(value is TTimestamp))
                {
                    throw new ArgumentException(Arg_MustTTimestamp);
                }
                return m_value.CompareTo(((TTimestamp)value).m_value);
            }
            return 1;
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public int CompareTo(TTimestamp other)
        {
            return m_value.CompareTo(other.m_value);
        }
    }
}
