/*
 * Lets string arrays be edited and stored as a single string through the TypeConverter mechanism.
 * Text is split into an array by TStringHelper.Split with true as its second argument, and an
 * array is joined back with TStringHelper.Merge. Other source and destination types go to the base
 * TypeConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Welroren.MDA.Utils
{
    public class TStringArrayConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return TStringHelper.Split((string)value, true);
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value is string[])
                    return TStringHelper.Merge((ICollection<string>)(string[])value);
                // A value that is not a string array, including null, yields null when a string is
                // requested rather than an exception.
                return null;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
