/*
 * Adds the current user's name (Environment.UserName) to a comma-separated modifier column of a
 * DataRow, then tidies the commas.
 */
using System;
using System.Data;

namespace Welroren.MDA.Utils
{
    public class AssignDesigner
    {
        public static void AssignDesignerValue(DataRow Row, string ModifyerFieldName)
        {
            if (Row == null || !Row.Table.Columns.Contains(ModifyerFieldName)) return;
            // Only rows that already have an Original version count as edits. A newly added row
            // has none, so it takes the empty-field branch only.
            bool isEdit = Row.HasVersion(DataRowVersion.Original);
            // For edits the field is first reset to its Original value, so the name is appended to
            // the stored list rather than to an unsaved current value.
            if (isEdit)
                Row[ModifyerFieldName] = Row[ModifyerFieldName, DataRowVersion.Original];
            string str = TConvert.ToString(Row[ModifyerFieldName]);
            // The comma check below wraps both sides in commas so that only whole entries match.
            // For list "dl,m" and user "d", ",dl,m," does not contain ",d,", so d is appended.
            if (string.IsNullOrEmpty(str) || isEdit)
            {
                if (string.IsNullOrEmpty(str))
                    Row[ModifyerFieldName] = Environment.UserName;
                else
                {
                    //防止被重复赋值，用dl,m,d,l重复了
                    if (("," + str + ",").IndexOf("," + Environment.UserName + ",", StringComparison.CurrentCultureIgnoreCase) == -1)
                        Row[ModifyerFieldName] = Row[ModifyerFieldName] + "," + Environment.UserName;
                }
            }
            // For example, ",a,,b," becomes "a,b".
            Row[ModifyerFieldName] = ValidCommaStr(TConvert.ToString(Row[ModifyerFieldName]));
        }

        public static string ValidCommaStr(string str)
        {
            // Repeats until no ",," remains, because one Replace pass turns ",,," into ",,".
            // Afterward only one leading and one trailing comma are cut.
            while (str.IndexOf(",,") != -1)
                str = str.Replace(",,", ",");
            if (str.StartsWith(","))
                str = str.Substring(1, str.Length - 1);
            if (str.EndsWith(","))
                str = str.Substring(0, str.Length - 1);
            return str;

        }
    }
}
