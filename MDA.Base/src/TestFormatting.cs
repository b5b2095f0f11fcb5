/*
 * Main prints sample values through AcctNumberFormat, both plain and with the "H" format.
 * AcctNumberFormat makes each value exactly 12 characters, padding or cutting as needed, and with
 * "H" splits them into 5-3-4 groups.
 */
using System;

namespace Welroren.MDA.Base {
    public class TestFormatting {
        public static void Main() {
            Int64 vlan_id = 104254567890;
            Console.WriteLine(string.Format(new AcctNumberFormat(), "{0:H}", vlan_id));//输出 10425-456-7890
            Console.WriteLine(string.Format(new AcctNumberFormat(), "{0}", vlan_id));//输出 104254567890

            vlan_id=14567890;
            Console.WriteLine(string.Format(new AcctNumberFormat(), "{0:H}", vlan_id));//输出 00001-456-7890
            Console.WriteLine(string.Format(new AcctNumberFormat(), "{0}", vlan_id));//输出 000014567890
            vlan_id=18779887654111;
            Console.WriteLine(string.Format(new AcctNumberFormat(), "{0:H}", vlan_id));//输出 18779-887-6541
            Console.WriteLine(string.Format(new AcctNumberFormat(), "{0}", vlan_id));//输出 187798876541
        }
    }
    public class AcctNumberFormat : IFormatProvider, ICustomFormatter {
        private const int ACCT_LENGTH = 12;

        public object GetFormat(Type formatType) {
            if (formatType == typeof(ICustomFormatter)) return this;
            return null;
        }
        /// <summary>
        /// A null arg would throw NullReferenceException at the ToString call.
        /// </summary>
        public string Format(string fmt, object arg, IFormatProvider formatProvider) {
            string num = arg.ToString();
            // Short values are padded on the left with zeros, for example 14567890 (8 digits)
            // becomes 000014567890.
            if(num.Length<ACCT_LENGTH)
                num = num.PadLeft(ACCT_LENGTH, '0');
            // Long values keep their first 12 characters, so 18779887654111 (14 digits) becomes
            // 187798876541 and its last two digits are dropped.
            if(num.Length>ACCT_LENGTH)
                num=num.Substring(0,ACCT_LENGTH);
            // The format check ignores case, so "h" works too, and 000014567890 splits as 00001,
            // 456, 7890.
            if(!string.IsNullOrEmpty(fmt) && fmt.ToUpper()=="H") {
                return num.Substring(0, 5) + "-" + num.Substring(5, 3) + "-" + num.Substring(8);
            }
            return num;
        }
    }//end class
}
