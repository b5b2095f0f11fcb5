// Part of the stand-in for the DevExpress WinForms controls (not the real suite): value formatting.
using System;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public IFormatProvider Format { get; set; }
        public void Assign(FormatInfo f) { FormatType = f.FormatType; FormatString = f.FormatString; Format = f.Format; }
        public bool IsEmpty => FormatType == FormatType.None && string.IsNullOrEmpty(FormatString);
        /// <summary>Formats a value with FormatString ("{0:...}" or a plain .NET format).</summary>
        public virtual string GetDisplayText(object val)
        {
            if (val == null || val is DBNull) return "";
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString)) return val.ToString();
            try
            {
                if (FormatString.Contains("{")) return string.Format(Format, FormatString, val);
                return val is IFormattable f ? f.ToString(FormatString, Format) : val.ToString();
            }
            catch (FormatException) { return val.ToString(); }
        }
    }
}
