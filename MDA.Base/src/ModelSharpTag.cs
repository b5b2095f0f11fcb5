/*
 * Turns template tag text into C# expressions over a record variable, and lists the field names
 * that templates use. Init fills two case-insensitive lookup tables with the public instance
 * property names of IRecContext and RecField. It must run before any conversion, because with
 * empty tables every first word becomes an indexer. The Gen methods split text on "<#" and ">"
 * through TStrTag or TCodeTag, run each tag body through ConvertTagToCode and DoTageCode, and hand
 * the pieces back to TCodeTag to assemble.
 */
namespace Welroren.MDA.Base
{
    using System;
    using Welroren.MDA.Utils;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;

    class ModelSharpTag
    {
        public const string StartTag  = "<#";
        public const string EndTag    = ">";

        static Hashtable FProps = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
        static Dictionary<string, string> FRecProps = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
        static Dictionary<string, string> FFieldProps = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// Clears and refills both tables, so a second call does no harm; lookups ignore case and
        /// return the declared spelling, so a tag word in any casing maps to the real property
        /// name.
        /// </summary>
        public static void Init()
        {
            AddProperty(typeof(IRecContext), FRecProps);
            AddProperty(typeof(RecField), FFieldProps);
        }

        private static void AddProperty(Type t, Dictionary<string, string> propList)
        {
            propList.Clear();
            PropertyInfo[] info = t.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo prop in info)
                propList[prop.Name] = prop.Name;
        }

        
        /// <summary>
        /// Skips leading space separators, then returns the run up to the next separator or '.',
        /// leaving pos on that stop character. char.IsSeparator does not match tabs or '\n'.
        /// Returns empty at the end of the text or when the word would start with '.'.
        /// </summary>
        private static string GetNextWord(string str, ref int pos)
        {
            if (pos >= str.Length) return string.Empty;
            while ((pos < str.Length) && char.IsSeparator(str, pos)) pos++;
            if (pos >= str.Length) return string.Empty;
            int start = pos;
            while (pos < str.Length)
            {
                if (char.IsSeparator(str, pos) || (str[pos] == '.')) break;
                pos++;
            }
            return str.Substring(start, pos - start);
        }

        /// <summary>
        /// Consumes the run of separators and dots after a word and returns it, e.g. "." for "a.b"
        /// or " . " for "a . b"; DoTageCode uses that text as the joiner before the next word.
        /// </summary>
        private static string SkipNextWord(string str, ref int pos)
        {
            if (pos >= str.Length) return string.Empty;
            int start = pos;
            while (pos < str.Length)
            {
                if (!char.IsSeparator(str, pos) && (str[pos] != '.')) break;
                pos++;
            }
            return str.Substring(start, pos - start);
        }

        /// <summary>
        /// The first word becomes contextVar.Property for an IRecContext property,
        /// contextVar["word"] otherwise, or X["Y"] when written X$Y. Later words become the joiner
        /// plus a known property name, or a bare ["word"]. Example with "e" and no property
        /// matches: "Amount.Foo" gives e["Amount"]["Foo"].
        /// </summary>
        private static void DoTageCode(string str, ref int pos, StringBuilder outstr, string contextVar)
        {
            string DivChar = string.Empty;
            while (true)
            {
                string word = GetNextWord(str, ref pos);
                if (string.IsNullOrEmpty(word)) return;
                if (DivChar == string.Empty)
                {
                    if (FRecProps.ContainsKey(word))
                    {
                        outstr.Append(contextVar);
                        outstr.Append('.');
                        outstr.Append(FRecProps[word]);
                    }
                    else
                    {
                        string[] names;
                        // A word made only of '$' splits into no parts and appends nothing; with
                        // three or more parts only the first two are written.
                        names = word.Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
                        if (names.Length == 1)
                        {
                             outstr.Append(contextVar);
                             outstr.Append("[\"");
                             outstr.Append(word);
                             outstr.Append("\"]");
                        }
                        else if (names.Length >= 2)
                        {
                            outstr.Append(names[0]);
                            outstr.Append("[\"");
                            outstr.Append(names[1]);
                            outstr.Append("\"]");
                        }
                    }
                }
                else
                {
                    if (FRecProps.ContainsKey(word))
                    {
                        outstr.Append(DivChar);
                        outstr.Append(FRecProps[word]);
                    }
                    else if (FFieldProps.ContainsKey(word))
                    {
                        outstr.Append(DivChar);
                        outstr.Append(FFieldProps[word]);
                    }
                    else
                    {
                        // The joiner is not written here, so the indexer attaches directly to the
                        // previous output.
                        outstr.Append("[\"");
                        outstr.Append(word);
                        outstr.Append("\"]");
                    }                        
                }                

                DivChar = SkipNextWord(str, ref pos);
            }
        }

        private static string ConvertTagToCode(string name)
        {
            StringBuilder code = new StringBuilder(name.Length * 2);
            int pos = 0;

            // The record variable is always named "e", so the generated code expects a variable of
            // that name in scope.
            DoTageCode(name, ref pos, code, "e");
            return code.ToString();
        }

        /// <summary>
        /// Handler for TStrTag.GettingVar: replaces the tag name in the event args with its
        /// generated C# expression.
        /// </summary>
        static private void DoGetTag(object sender, TStrTagArgs e)
        {
            e.Value = ConvertTagToCode(e.Name);            
        }

        #region 模板解释相关
        /// <summary>
        /// Returns "" for null or empty input; otherwise TStrTag runs with DoGetTag attached, and
        /// its output goes on to TCodeTag.GenCodeByCode with the indent.
        /// </summary>
        public static string GenCodeByCode(string str, int indent)
        {
            if (string.IsNullOrEmpty(str)) return "";
            TStrTag tag = new TStrTag(StartTag, EndTag);
            tag.GettingVar += new EventHandler<TStrTagArgs>(DoGetTag);

            return TCodeTag.GenCodeByCode(tag.Exec(str), indent);
        }

        /// <summary>
        /// The first piece from GenerateCodeList is kept as is, each later piece goes through
        /// ConvertTagToCode and GenCodeByCode, and CodeListToCode joins them; an empty list gives
        /// "".
        /// </summary>
        public static string GenCodeByStr(string str, int indent)
        {
            TCodeTag tag = new TCodeTag(StartTag, EndTag);
            List<string> cs = tag.GenerateCodeList(str);
            if (cs.Count == 0) return "";

            List<string> ret = new List<string>(cs.Count);
            ret.Add(cs[0]);
            for (int i = 1; i < cs.Count; i++)
                ret.Add(GenCodeByCode(ConvertTagToCode(cs[i]), indent));

            return TCodeTag.CodeListToCode(ret, true, indent);
        }

        public static bool HasTag(string str)
        {
            if (string.IsNullOrEmpty(str)) return false;
            TStrTag tag = new TStrTag(StartTag, EndTag);
            return tag.HasTag(str);
        }

        #endregion

        #region 使用的字段解释
        /// <summary>
        /// The GetUsedFields names joined into one string with ','.
        /// </summary>
        public static string GetUsedFieldNames(string str)
        {
            List<string> list = GetUsedFields(str);
            return TStringHelper.Merge(list, ',');
        }

        /// <summary>
        /// Drops the part after the last '.', lowercases the rest and keeps first occurrences in
        /// order: "Order.Amount" and "ORDER.Qty" both give "order", and "a.b.c" gives "a.b".
        /// </summary>
        public static List<string> GetUsedFields(string str)
        {
            TCodeTag tag = new TCodeTag(StartTag, EndTag);
            List<string> list = tag.GetTagList(str);

            List<string> ret = new List<string>(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                string name = list[i].Trim();
                int pos = name.LastIndexOf('.');
                string dstName;
                if (pos == -1) dstName = name;
                else dstName = name.Substring(0, pos);
                if (!ret.Contains(dstName.ToLower())) ret.Add(dstName.ToLower());
            }
            return ret;            

        }

        /// <summary>
        /// Same reduction as GetUsedFields, but tags open with a plain "&lt;".
        /// </summary>
        public static List<string> GetSelectFields(string str)
        {
            TCodeTag tag = new TCodeTag("<", EndTag);
            List<string> list = tag.GetTagList(str);

            List<string> ret = new List<string>(list.Count);
            for (int i = 0; i < list.Count; i++)
            {
                string name = list[i].Trim();
                int pos = name.LastIndexOf('.');
                string dstName;
                if (pos == -1) dstName = name;
                else dstName = name.Substring(0, pos);
                if (!ret.Contains(dstName.ToLower())) ret.Add(dstName.ToLower());
            }
            return ret;

        }
        #endregion

        /// <summary>
        /// Runs the same steps as GenCodeByStr.
        /// </summary>
        public static string GenTemplaterByCode(string str, int indent)
        {
            TCodeTag tag = new TCodeTag(StartTag, EndTag);
            List<string> cs = tag.GenerateCodeList(str);
            if (cs.Count == 0) return "";

            List<string> ret = new List<string>(cs.Count);
            ret.Add(cs[0]);
            for (int i = 1; i < cs.Count; i++)
                ret.Add(GenCodeByCode(ConvertTagToCode(cs[i]), indent));

            return TCodeTag.CodeListToCode(ret, true, indent);
        }

    }
}
