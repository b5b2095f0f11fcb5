/*
 * Turns text containing tags, marked by a start and an end string, into a composite format string
 * plus the list of tag names, and renders such a list as C# source for a string.Format call.
 * GenerateCodeList runs a TStrTag over the text twice with different GettingVar handlers. Both
 * handlers share the FTagList and FCurrIndex fields, so calls on one instance must not overlap.
 * GenerateCode feeds the resulting list to CodeListToCode, and the static helpers only build
 * indented code text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Welroren.MDA.Utils
{
    public class TCodeTag
    {
        private int FCurrIndex = 0;
        private string FStartTag = "";
        private string FEndTag = "";
        public const char TabChar = '\t';

        public TCodeTag(string startTag, string endTag)
        {
            FStartTag = startTag;
            FEndTag = endTag;
        }

        private List<string> FTagList = new List<string>();

        private void DoGetTag(object sender, TStrTagArgs e)
        {
            FTagList.Add(e.Name);
            // Pre-incrementing from the -1 set in GenerateCodeList numbers the tags 0, 1, 2 in
            // order. Each value handed back names the tag by its position in FTagList, so with
            // markers "<%" and "%>" the text "a<%x%>b" becomes "a<%0%>b" and "x" is recorded at
            // index 0.
            e.Value = string.Format("{0}{1}{2}", FStartTag, ++FCurrIndex, FEndTag);
        }

        private void DoGetTag2(object sender, TStrTagArgs e)
        {
            // On the second pass the tag names are those indices, so "<%0%>" becomes the format
            // item "{0}".
            e.Value = string.Format("{{{0}}}", e.Name);
        }

        public List<string> GenerateCodeList(string str)
        {
            FCurrIndex = -1;
            FTagList.Clear();
            List<string> result = new List<string>();
            TStrTag tag = new TStrTag(FStartTag, FEndTag);
            tag.GettingVar += new EventHandler<TStrTagArgs>(DoGetTag);
            string str1 = tag.Exec(str);
            // With no tags the list holds only the original text, and its braces are not doubled.
            if (FTagList.Count == 0)
                result.Add(str);
            else
            {
                // Literal braces are doubled before the placeholders turn into format items, so
                // they still print as single braces once string.Format runs.
                str1 = str1.Replace("{", "{{");
                str1 = str1.Replace("}", "}}");
                tag.GettingVar -= new EventHandler<TStrTagArgs>(DoGetTag);
                tag.GettingVar += new EventHandler<TStrTagArgs>(DoGetTag2);
                result.Add(tag.Exec(str1));
                foreach (string s in FTagList)
                    result.Add(s);
            }
            return result;
        }

        public string GenerateCode(string str)
        {
            List<string> list = GenerateCodeList(str);
            return CodeListToCode(list, true, 0);
        }

        private void DoGetOnlyTag(object sender, TStrTagArgs e)
        {
            FTagList.Add(e.Name);
        }

        public List<string> GetTagList(string str)
        {
            FTagList.Clear();
            TStrTag tag = new TStrTag(FStartTag, FEndTag);
            tag.GettingVar += new EventHandler<TStrTagArgs>(DoGetOnlyTag);
            tag.Exec(str);
            // Returns the shared FTagList itself, which the next GetTagList or GenerateCodeList
            // call clears.
            return FTagList;
        }

        public static string GetIndentStr(int indent)
        {
            return new string(TabChar, indent);
        }

        public static string CodeListToCode(List<string> list)
        {
            return CodeListToCode(list, true, 0);
        }

        public static string CodeListToCode(List<string> list, bool IsQuote, int indent)
        {
            if (list.Count == 0) return "";
            string s = list[0];
            if (IsQuote)
            {
                s = "@" + TStringHelper.QuotedStr(list[0], false);
                // Emits a verbatim literal. At each CRLF the literal is closed, an escaped "\r\n"
                // string is concatenated, and a new verbatim literal opens on the next line,
                // indented with tabs and starting with "+".
                s = s.Replace("\r\n", "\" + \"\\r\\n\"\r\n" + GetIndentStr(indent) + "+ @\"");
            }
            if (list.Count == 1) return s;
            System.Text.StringBuilder sb = new StringBuilder();
            for (int i = 1; i < list.Count; i++)
                sb.Append(",\r\n" + GetIndentStr(indent) + list[i]);
            // Later items become format arguments, each after a comma on its own indented line.
            // For example ["a{0}b", "x"] yields string.Format(<quoted a{0}b>,\r\n x).
            return string.Format("string.Format({0}{1})", s, sb.ToString());
        }

        public static string GenCodeByCode(string codeStr, int indent)
        {
            // Indents every line except the first by the given number of tabs; null text, or an
            // indent of zero or less, comes back unchanged.
            if (codeStr == null || indent <= 0) 
                return codeStr;
            return codeStr.Replace("\r\n", "\r\n" + GetIndentStr(indent));
        }

    }
}
