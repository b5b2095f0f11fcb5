/*
 * Static string helpers for case-insensitive comparison, joining and splitting, quoting,
 * comma-text parsing, command-line escaping and marker-based extraction through TStrTag, plus
 * three small classes: TClassName, TObjText and TStringList. Comma text is meant to round-trip:
 * ToCommaText quotes risky items with QuotedStr, and SplitCommaText undoes that with UnQuotedStr.
 * The character scanners share NextChar, which returns cEnd once past the end, so every scan loop
 * stops on that sentinel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace Welroren.MDA.Utils
{
    public static class TStringHelper
    {
        public const char cQuote = '\'';
        public const char cDQuote = '"';
        /// <summary>
        /// Because scanners stop on cEnd, a literal '\0' inside the text also ends a scan.
        /// </summary>
        public const char cEnd = '\0';

        /// <summary>
        /// Uses the current culture and ignores case. Two nulls compare equal, and null never
        /// equals a non-null string.
        /// </summary>
        public static bool Equal(this string str1, string str2)
        {
            return string.Compare(str1, str2, true) == 0;
        }

        /// <summary>
        /// 字符串为空判断
        /// 如果str为Null或者str.Length是0则表示为空，返回true
        /// </summary>
        public static bool IsEmpty(this string str)
        {
            if (str != null)
            {
                return str.Length == 0;
            }
            return true;
        }

        /// <summary>
        /// 去掉字符串前后的空字符后返回，如果为空返回null
        /// </summary>       
        public static string Trim(string str)
        {
            if (str == null) return null;

            string tempStr = str.Trim();

            if (tempStr == string.Empty) return null;
            
            return tempStr;
        }

        /// <summary>
        /// Reads the whole file, opened read-only with shared read access, and returns its MD5 as
        /// 32 uppercase hex digits. BitConverter produces "AB-CD-…" and the dashes are dropped. Any
        /// failure is rethrown as a plain Exception carrying only the message.
        /// </summary>
        public static string md5_hash(string path)
        {
            try
            {
                using (FileStream get_file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    MD5CryptoServiceProvider get_md5 = new MD5CryptoServiceProvider();
                    byte[] hash_byte = get_md5.ComputeHash(get_file);
                    string result = System.BitConverter.ToString(hash_byte);
                    result = result.Replace("-", "");
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 把文件过滤字符转化为正则表达式。如: .doc 转化为 \.doc$
        /// </summary>
        /// <param name="filter">文件过滤字符</param>
        public static string FileFilter2RegMax(string filter)
        {
            // Leading dots are trimmed and every inner dot escaped, so "tar.gz" and ".tar.gz" both
            // give \.tar\.gz$.
            return string.Format(@"\.{0}$", filter.TrimStart('.').Replace(".", @"\."));
        }

        /// <summary>
        /// 连接对象集合中的字符，中间以逗号隔开。如：a,b,c
        /// </summary>
        public static string Merge(ICollection<string> strs)
        {
            // Binds to the ICollection<string>, char overload, so a null or empty collection gives
            // an empty string.
            return Merge(strs, ',');
        }

        /// <summary>
        /// 用分隔符把列表中的字符连接起来
        /// </summary>
        /// <param name="strs">字符串列表</param>
        /// <param name="sepaChar">分隔符</param>
        /// <returns>使用分隔符连接后的字符串</returns>
        public static string Merge(TStringList strs, char sepaChar)
        {
            // Each item is appended with a trailing separator, then the last separator is removed.
            // The Count check guards that removal on an empty builder. A null item adds only its
            // separator: a, null, b gives "a,,b".
            if (strs == null || strs.Count == 0)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (string s in strs)
                sb.Append(s + sepaChar);
            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        /// <summary>
        /// 用分隔符把列表中的字符连接起来
        /// </summary>
        /// <param name="strs">字符串列表</param>
        /// <param name="sepaChar">分隔符</param>
        /// <returns>使用分隔符连接后的字符串</returns>
        public static string Merge(this ICollection<string> strs, char sepaChar)
        {
            // Empty strings are kept here, so {"a","","b"} gives "a,,b". Merge(list, string) skips
            // them instead.
            if (strs == null || strs.Count == 0)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (string s in strs)
                sb.Append(s + sepaChar);
            sb.Remove(sb.Length - 1, 1);

            return sb.ToString();
        }

        /// <summary>
        /// The sequence may be empty, so the last separator is removed only if something was
        /// written. {1,2,3} with ';' gives "1;2;3".
        /// </summary>
        public static string Merge(this IEnumerable<int> ints, char sepaChar)
        {
            if (ints == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (int item in ints)
                sb.Append(item.ToString() + sepaChar);
            if (sb.Length > 0)
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// Removes the final separator by its full length. With " - " and {4,5} the builder holds
        /// "4 - 5 - " and ends as "4 - 5".
        /// </summary>
        public static string Merge(IEnumerable<int> ints, string sepaStr)
        {
            if (ints == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (int item in ints)
                sb.Append(item.ToString() + sepaStr);
            if (sb.Length > 0)
                sb.Remove(sb.Length - sepaStr.Length, sepaStr.Length);
            return sb.ToString();
        }

        /// <summary>
        /// 根据分割字符分割string
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="sepaChar">分割符</param>
        /// <param name="removeEmpty">是否删除空字符串</param>
        public static string[] Split(string str, char sepaChar, bool removeEmpty)
        {
            // Null comes back both for null input and when no parts remain. The latter can happen
            // only with removeEmpty, e.g. ",,", because a plain String.Split always yields at
            // least one element.
            if (str == null)
                return null;
            string[] tempStrs = null;
            if (removeEmpty)
                tempStrs = str.Split(new char[] { sepaChar }, StringSplitOptions.RemoveEmptyEntries);
            else
                tempStrs = str.Split(new char[] { sepaChar });

            //如果分割后数组的长度等于0，则返回null
            if (tempStrs.Length == 0)
                tempStrs = null;

            return tempStrs;

        }
        /// <summary>
        /// 批量分隔string
        /// </summary>
        /// <param name="str">被分割的字符串 str。str == null 返回 null</param>
        /// <param name="sepaChar">分隔字符，如 , ; 空格 \t等</param>
        public static string[] Split(string str, char sepaChar)
        {
            return Split(str, sepaChar, false);
        }
        /// <summary>
        /// 批量分隔string以逗号(,)为步长
        /// </summary>
        /// <param name="str">被分割的字符串 str。str == null 返回 null</param>
        /// <param name="removeEmpty">是否删除空字符串</param>
        public static string[] Split(string str, bool removeEmpty)
        {
            return Split(str, ',', removeEmpty);
        }
        /// <summary>
        /// 批量分隔string以逗号(,)为步长
        /// </summary>
        /// <param name="str">被分割的字符串 str。str == null 返回 null</param> 
        public static string[] Split(string str)
        {
            return Split(str, ',', false);
        }

        /// <summary>
        /// 依次从Str的start开始查找数字字符，到不是数字结束，
        /// </summary>
        /// <param name="start">当SplitNumStr成功时，start为查找到的最后一个字符，如果为null返回str和修改start的值</param>
        /// <param name="maxLen">最大查找字符长度，当str的查找字符长度大于maxLen时，不在是连续的字符,比如从str = "100MB"，maxLen=2那么返回10而不是100,返回str时start=2</param>
        public static string SplitNumStr(string str, ref int start, int maxLen)
        {
            // The first loop moves start onto the first digit at or after it. The second loop
            // collects digits until a non-digit, the end, or maxLen characters. If no digit
            // follows a start inside the string, the result is an empty string.
            bool isEnd = false;
            int p = start;
            //定位到数字字符位置
            for (; p < str.Length; p++)
            {
                if (char.IsNumber(str, p))
                {
                    start = p;
                    break;
                }
            }
            //查找数字字符
            p = start;
            // The loop runs up to p == Length so the end can act as a stop. isEnd is tested first,
            // which keeps char.IsNumber from being called at that out-of-range index.
            for (; p <= str.Length; p++)
            {
                isEnd = (p >= str.Length || (p - start >= maxLen));
                if (isEnd || !char.IsNumber(str, p))
                {
                    string tempStr = str.Substring(start, p - start);
                    // Stopping on a non-digit moves start past that character, consuming it.
                    // Stopping at the end or at maxLen leaves start on the next unread character.
                    // "v12ab" from 0 returns "12" with start 4; "100MB" with maxLen 2 returns "10"
                    // with start 2.
                    if (isEnd)
                        start = p;
                    else
                        start = p + 1;
                    return tempStr;
                }
            }
            return null;
        }

        public static string Merge(IEnumerable<string> list, string prefix,string seperate)
        {
            StringBuilder sb = new StringBuilder();
            bool isf = true;
            foreach (string s in list)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    if (!isf)
                        sb.Append(seperate);
                    sb.Append(prefix);
                    sb.Append(s);
                    isf = false;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 合并
        /// </summary>
        public static string Merge(this IEnumerable<string> list, string seperate)
        {
            // A null list, or one holding only null or empty strings, gives an empty string.
            if (list == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            bool isf = true;
            foreach (string s in list)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    if (!isf)
                        sb.Append(seperate);
                    sb.Append(s);
                    isf = false;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Converts the digits SplitNumStr returns; start advances exactly as described there.
        /// </summary>
        public static int SplitInt(string str, ref int start, int maxLen)
        {
            return TConvert.ToInt(SplitNumStr(str, ref start, maxLen));
        }

        /// <summary>
        /// Both comparers use the invariant culture; ignoreCase selects the case-insensitive one.
        /// TStringList sorts and looks up with this comparer.
        /// </summary>
        public static System.Collections.Generic.IComparer<string> GetComparer(bool ignoreCase)
        {
            return ignoreCase ? StringComparer.InvariantCultureIgnoreCase : StringComparer.InvariantCulture;
        }

        public static IEqualityComparer<string> GetEqualityComparer(bool ignoreCase)
        {
            return ignoreCase ? StringComparer.InvariantCultureIgnoreCase : StringComparer.InvariantCulture;
        }

        /// <summary>
        /// Requires at least two characters so that a lone quote is not counted as both opening and
        /// closing. Inner quotes are not examined.
        /// </summary>
        public static bool IsQuotedStr(string str,bool singleQuote)
        {
            char quote = singleQuote ? '\'' : '\"';
            return (str.Length > 1) && (str[0] == quote)
                && (str[str.Length - 1] == quote);
        }

        public static bool IsQuotedStr(string str)
        {
            return IsQuotedStr(str, true);
        }

        /// <summary>
        /// Doubles every embedded quote and then wraps the text: it's becomes 'it''s'. UnQuotedStr
        /// reverses both steps.
        /// </summary>
        public static string QuotedStr(string str, bool singleQuote)
        {
            char quote = singleQuote ? '\'' : '\"';
            return quote + str.Replace(new string(quote, 1), new string(quote, 2)) + quote;
        }

        public static string QuotedStr(string str)
        {
            return QuotedStr(str, true);
        }

        /// <summary>
        /// Strips only when both ends carry the quote. Otherwise the input comes back unchanged,
        /// doubled quotes included.
        /// </summary>
        public static string UnQuotedStr(string str, bool singleQuote)
        {
            char quote = singleQuote ? '\'' : '\"';
            if (str.Length > 1 && str[0] == quote && str[str.Length - 1] == quote)
                return str.Substring(1, str.Length - 2).Replace(new string(quote, 2), new string(quote, 1));
            return str;
        }

        public static string UnQuotedStr(string str)
        {
            return UnQuotedStr(str, true);
        }

        /// <summary>
        /// Escapes and quotes each argument with GetCommandLineArg and joins them with single
        /// spaces. No arguments give an empty string.
        /// </summary>
        public static string GetCommandLineArgs(params string[] args)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string a in args)
                sb.Append(GetCommandLineArg(a) + " ");
            if (sb.Length > 0) sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// args are appended verbatim, and only others are escaped, so args must already be in
        /// command-line form.
        /// </summary>
        public static string GetCommandLineArgs(string[] args, params string[] others)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string a in args)
                sb.Append(a + " ");
            foreach (string a in others)
                sb.Append(GetCommandLineArg(a) + " ");
            if (sb.Length > 0) sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// Wraps the argument in double quotes, following the usual Windows command-line parsing
        /// rules. Each quote becomes \", and a run of backslashes is doubled only when a quote or
        /// the end (the closing quote) follows it. Other backslashes stay single. a\"b gives
        /// "a\\\"b", and c:\dir\ gives "c:\dir\\".
        /// </summary>
        public static string GetCommandLineArg(string arg)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('\"');
            int len = arg.Length;
            int p = -1;
            int start = 0;
            char ch = NextChar(arg, len, ref p);
            while (ch != cEnd)
            {
                if (ch == '\\')
                {
                    sb.Append(arg.Substring(start, p - start));
                    start = p;
                    while (ch == '\\')
                        ch = NextChar(arg, len, ref p);
                    if (ch == '\"' || ch == cEnd)
                    {
                        // p - start is the length of the backslash run. Doubling it makes the
                        // parser read that many literal backslashes before the quote that follows.
                        sb.Append(new string('\\', (p - start) * 2));
                        if (ch == cEnd)
                        {
                            start = p;
                            break;
                        }
                        else
                        {
                            start = p + 1;
                            sb.Append("\\" + '\"');
                        }
                    }
                }
                else if (ch == '\"')
                {
                    sb.Append(arg.Substring(start, p - start));
                    start = p + 1;
                    sb.Append("\\" + '\"');
                }
                ch = NextChar(arg, len, ref p);
            }
            // Flushes text after the last escape. When the loop ends on cEnd, p equals the length,
            // so this reaches the end of arg.
            sb.Append(arg.Substring(start, p - start));
            sb.Append('\"');
            return sb.ToString();
        }

        /// <summary>
        /// Pre-increments pos, so callers begin with pos = -1. Past the end it returns cEnd, and
        /// pos keeps growing by one per call.
        /// </summary>
        public static char NextChar(string str, int len, ref int pos)
        {
            if (++pos < len) return str[pos];
            return cEnd;
        }

        /// <summary>
        /// A single item is returned unquoted, even if it holds commas or spaces. With two or more
        /// items, each one IsCommaSepa flags is wrapped by QuotedStr: {"a b","c"} gives 'a b',c.
        /// </summary>
        public static string ToCommaText(this System.Collections.ICollection list)
        {
            if (list.Count == 0) return string.Empty;
            if (list.Count == 1)
            {
                foreach (object item in list)            
                    return TConvert.ToString(item); 
            }
            object value;
            StringBuilder sb = new StringBuilder();
            string str;
            foreach (object item in list)
            {
                value = item;
                str = TConvert.ToString(value);
                if (IsCommaSepa(str)) str = QuotedStr(str);
                sb.Append(str + ',');
            }
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// Flags text that needs quoting: a space or control character (code 32 or below), a comma,
        /// or either quote. Null and empty give false.
        /// </summary>
        public static bool IsCommaSepa(string str)
        {
            if (str == null) return false;
            char ch;
            foreach (char c in str)
            {
                ch = c;
                if (ch <= ' ' || ch == ',' || ch == '\'' || ch == '\"') return true;
            }
            return false;
        }

        /// <summary>
        /// Tokens are separated by runs of commas, spaces or control characters, so empty fields
        /// vanish: "a,,b" gives a and b. Empty or null input gives an empty list.
        /// </summary>
        public static List<string> SplitCommaText(string str)
        {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(str)) return list;
            int len = str.Length;
            int p = -1,
                rp;
            rp = p;
            char ch = NextChar(str, len, ref p);
            // Each pass skips separators, then reads one token. ch > cEnd keeps the sentinel out
            // of the whitespace test, so the skip halts at the end.
            while (ch != cEnd)
            {
                while ((ch > cEnd && ch <= ' ') || ch == ',') ch = NextChar(str, len, ref p);
                if (ch == cEnd) break;
                rp = p;
                // A quoted token runs to a closing quote that is not doubled. In 'it''s',x the
                // pair '' is kept inside, the token is 'it''s', and UnQuotedStr turns it into
                // it's. A missing closing quote reaches TUtility.TrigFalse.
                if (ch == '\'' || ch == '\"')
                {
                    char quote = ch;
                    ch = NextChar(str, len, ref p);
                    while (true)
                    {
                        if (ch == cEnd) TUtility.TrigFalse("missing right quoted char");
                        if (ch == quote)
                        {
                            ch = NextChar(str, len, ref p);
                            if (ch != quote)
                                break;
                        }
                        ch = NextChar(str, len, ref p);
                    }
                    list.Add(UnQuotedStr(str.Substring(rp, p - rp), quote == '\''));
                }
                else
                {
                    // An unquoted token ends at the first space, control character or comma;
                    // quotes inside it are kept.
                    while (ch > ' ' && ch != ',')
                        ch = NextChar(str, len, ref p);
                    list.Add(str.Substring(rp, p - rp));
                }
            }
            return list;
        }

        /// <summary>
        /// Each token splits at its first '='. The value is unquoted but the key is not, and a
        /// token without '=' maps to itself: "k=v,flag" gives k→v and flag→flag. Keys ignore case,
        /// so a repeat in any case makes Dictionary.Add throw. Empty input gives null.
        /// </summary>
        public static Dictionary<string, string> CommaTextToDict(string str)
        {
            List<string> list = SplitCommaText(str);
            if (list.Count == 0) return null;
            Dictionary<string, string> dict = new Dictionary<string, string>(list.Count,
                StringComparer.InvariantCultureIgnoreCase);
            int p;
            foreach (string s in list)
            {
                p = s.IndexOf('=');
                if (p >= 0)
                    dict.Add(s.Substring(0, p), UnQuotedStr(s.Substring(p + 1)));
                else
                    dict.Add(UnQuotedStr(s), UnQuotedStr(s));

            }
            return dict;
        }

        /// <summary>
        /// Splits plainly on any of the given characters, so quotes do not protect separators.
        /// Tokens without '=' are dropped, and the result is null only when no non-empty token
        /// remains.
        /// </summary>
        public static Dictionary<string, string> CommaTextToDict(string str, char[] splitStr)
        {
            string[] list = str.Split(splitStr, StringSplitOptions.RemoveEmptyEntries);
            if (list.Length == 0) return null;
            Dictionary<string, string> dict = new Dictionary<string, string>(list.Length,
                StringComparer.InvariantCultureIgnoreCase);
            int p;
            foreach (string s in list)
            {
                p = s.IndexOf('=');
                if (p >= 0)
                    dict.Add(s.Substring(0, p), UnQuotedStr(s.Substring(p + 1)));
            }
            return dict;
        }

        /// <summary>
        /// The parsed list becomes the backing store itself. The result is unsorted with
        /// case-insensitive lookup.
        /// </summary>
        public static TStringList CommaTextToList(string str)
        {
            List<string> list = SplitCommaText(str);
            return new TStringList(list, true);
        }

        /// <summary>
        /// Fills parallel key and value arrays in the dictionary's enumeration order. Both stay
        /// null when the text yields no tokens.
        /// </summary>
        public static void CommaTextToArray(string str, out string[] keys, out string[] values)
        {
            Dictionary<string, string> dict = CommaTextToDict(str);
            keys = null;
            values = null;
            if (dict != null)
            {
                keys = new string[dict.Count];
                values = new string[dict.Count];
                int p = 0;
                foreach (KeyValuePair<string, string> pair in dict)
                {
                    keys[p] = pair.Key;
                    values[p] = pair.Value;
                    p++;
                }
            }
        }

        /// <summary>
        /// Linear, case-insensitive search. The foreach casts every element to string, so a
        /// non-string element throws.
        /// </summary>
        public static bool Exist(System.Collections.ICollection strs, string str)
        {
            foreach (string s in strs)
            {
                if (string.Compare(s, str, true) == 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Pads on the right with ch, then cuts to exactly StrLen: ("ab",'0',4) gives "ab00" and
        /// ("abcdef",'0',4) gives "abcd".
        /// </summary>
        public static string StrLeft(string str, char ch, int StrLen)
        {
            while (str.Length < StrLen) str += ch;
            return str.Substring(0, StrLen);
        }

        /// <summary>
        /// Pads on the left and keeps the last StrLen characters: ("7",'0',3) gives "007" and
        /// ("12345",'0',3) gives "345".
        /// </summary>
        public static string StrRight(string str, char ch, int StrLen)
        {
            while (str.Length < StrLen) str = ch + str;
            return str.Substring(str.Length - StrLen, StrLen);
        }

        /// <summary>
        /// String arguments are swapped for their single-quoted form before formatting, and other
        /// types are formatted as they are. ("n={0} and id={1}", "it's", 5) gives n='it''s' and
        /// id=5. QuoteArgs writes into the array itself, so an array passed directly comes back
        /// changed.
        /// </summary>
        public static string SqlQuoteFormat(string format, params object[] args)
        {
            QuoteArgs(args);
            return string.Format(format, args);
        }

        private static void QuoteArgs(object[] objs)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i] is string)
                    objs[i] = QuotedStr((string)objs[i]);
            }
        }

        /// <summary>
        /// 替换开始和结束之间的字符串为 replacestr
        /// 开始和结束的字符串除外
        /// </summary>
        public static string Replace(string fromstr, string startMark, string endMark, string replacestr)
        {
            // The replacement text travels in st.Data. Replace_GettingVar reads it back through
            // sender and sets it as e.Value for each GettingVar event.
            TStrTag st = new TStrTag(startMark, endMark);
            st.Data = replacestr;
            st.GettingVar += new EventHandler<TStrTagArgs>(Replace_GettingVar);
            return st.Exec(fromstr);
        }

        private static void Replace_GettingVar(object sender, TStrTagArgs e)
        {
            e.Value = (sender as TStrTag).Data as string;
        }

        /// <summary>
        /// Takes the first entry SubStringList collected, or an empty string when none was found.
        /// </summary>
        public static string SubString(string content,string startMark,string endMark)
        {
            List<string> subList = SubStringList(content, startMark, endMark);
            if (subList != null && subList.Count > 0)
                return subList[0];
            return string.Empty;
        }
        /// <summary>
        /// 自定义的Substring，带有长度检测
        /// </summary>
        public static string SubString(string content, int Start, int length)
        {
            // A start past the last index gives an empty string, and the length is clipped to what
            // remains: ("abcde", 3, 10) gives "de".
            if (Start > content.Length - 1) return string.Empty;
            int remainLen = content.Length - Start;
            length = Math.Min(length, remainLen);
            return content.Substring(Start, length);
        }

        /// <summary>
        /// The handler gets this list through st.Data and adds e.Name on each GettingVar event, so
        /// entries keep event order.
        /// </summary>
        public static List<string> SubStringList(string content,string startMark,string endMark)
        {
            TStrTag st = new TStrTag(startMark, endMark);
            List<string> data = new List<string>();
            st.Data = data;
            st.GettingVar += new EventHandler<TStrTagArgs>(SubString_GettingVar);
            st.Exec(content);
            return data;
        }

        private static void SubString_GettingVar(object sender, TStrTagArgs e)
        {
            List<string> data = (sender as TStrTag).Data as List<string>;
            data.Add(e.Name);
        }

        /// <summary>
        /// 把字符串转换成 Byte 数组
        /// </summary>
        public static byte[] StringToBytes(string StrValue)
        {
            // Produces one byte per char through TConvert.ToByte, so the array length equals the
            // string length.
            if (StrValue == null)
                return null;

            byte[] bt = new byte[StrValue.Length];
            int iI = 0;
            foreach (char ch in StrValue.ToCharArray())
            {
                bt[iI] = TConvert.ToByte(ch);
                iI++;
            }
            return bt;
        }

        /// <summary>
        /// 从一个字符串中提取两个子字符串中间的源码
        /// </summary>
        /// <param name="findStr">要查找的字符、字符串</param>
        /// <param name="startStr">开始的字符、字符串</param>
        /// <param name="endStr">结束的字符、字符串</param>
        public static string GetCodeStr(string findStr, string startStr, string endStr)
        {
            // Takes the text between the first startStr and the first endStr, both searched from
            // the start; endStr must lie after that startStr. ("x[ab]y", "[", "]") gives "ab".
            // Null means startStr is absent.
            string rStr = string.Empty;
            if (findStr.IndexOf(startStr) >= 0)
            {
                int startLoc = findStr.IndexOf(startStr) + startStr.Length;
                int endLoc = findStr.IndexOf(endStr);
                return findStr.Substring(startLoc, endLoc - startLoc);
            }
            else return null;
        }


        /// <summary>
        /// 从一个字符串中提取两个子字符串中间的源码
        /// 从字符串的开始处循环提取，将获取到数据保存到Hashtable中
        /// HashTable 的key为开始标记字符串中间的字符，值为
        /// 结束符左侧字符串和右侧去掉空格后的剩余字符
        /// </summary>        
        public static void GetCodeArr(Dictionary<string, string> ht, string findStr
            , string startLeftStr, string startRightStr
            , string endLeftStr, string endRightStr)
        {
            // Feeds the position each single step returns back in, until it reaches the string
            // length.
            int StartPos = 0;
            while (true)
            {
                StartPos = GetCodeArr(ht, StartPos, findStr, startLeftStr, startRightStr, endLeftStr, endRightStr);
                if (StartPos >= findStr.Length) break;
            }
        }

        /// <summary>
        /// 从一个字符串中提取两个子字符串中间的源码
        /// 从开始处开始提取一条数据
        /// </summary>       
        /// <param name="StartPos">起始查找位置</param>
        /// <param name="findStr">要查找的字符、字符串</param>
        /// <param name="startLeftStr">开始的字符、字符串</param>
        /// <param name="startRightStr">开始的字符、字符串</param>
        /// <param name="endLeftStr">结束的字符、字符串</param>
        /// <param name="endRightStr">结束的字符、字符串</param>
        public static int GetCodeArr(Dictionary<string, string> ht, int StartPos, string findStr
            , string startLeftStr, string startRightStr
            , string endLeftStr, string endRightStr)
        {
            // One step reads a key between the start markers, builds the end marker
            // endLeftStr+key+endRightStr, and takes the text up to it as the value. With "<", ">",
            // "</", ">" on "<a>x1</a>", the key is a and the value x1. The step returns 6, one
            // past where "</a>" begins.
            string globv = string.Empty;
            string keystr = string.Empty;
            string endStr = string.Empty;
            if (findStr.IndexOf(startLeftStr, StartPos) >= 0 && findStr.IndexOf(startRightStr, StartPos) >= 0)
            {
                int startLoc = findStr.IndexOf(startLeftStr, StartPos) + startLeftStr.Length;
                int endLoc = findStr.IndexOf(startRightStr, StartPos);
                keystr = findStr.Substring(startLoc, endLoc - startLoc).Trim();
            }
            if (findStr.IndexOf(startLeftStr, StartPos) >= 0 && findStr.IndexOf(startRightStr, StartPos) >= 0
                )
            {
                endStr = endLeftStr + keystr + endRightStr;
                globv = findStr.Substring(findStr.IndexOf(startRightStr, StartPos) + startRightStr.Length);
                // If the end marker is missing, the value runs to the end of the string.
                if (globv.IndexOf(endStr) >= 0)
                {
                    globv = globv.Substring(0, globv.IndexOf(endStr));
                }
            }
            // An empty key with an empty value adds nothing. A key already present makes Add
            // throw.
            if (!string.IsNullOrEmpty(keystr) || !string.IsNullOrEmpty(globv))
            {
                ht.Add(keystr.Trim(), globv.Trim());
            }
            // When no end marker follows, returning the length ends the loop in the other
            // overload.
            if (findStr.IndexOf(endStr, StartPos) > 0)
            {
                return StartPos = findStr.IndexOf(endStr, StartPos) + 1;
            }
            else
            {
                return findStr.Length;
            }
        }

        /// <summary>
        /// 合并字符串，如果string1或者string2为空时，没有多余的分隔符
        /// </summary>
        /// <param name="string1">将被合并的字符串，可能为null或者空。如果为空，那么不存在</param>
        /// <param name="string2">将被合并的字符串，可能为null或者空。如果为空，那么不存在</param>
        /// <param name="sperator">中间的分隔符</param>
        /// <returns>合并的字符串</returns>
        public static string Merge(string string1,string string2,string sperator)
        {
            // When both are null or empty, string1 itself comes back, so null stays null and empty
            // stays empty.
            if (string.IsNullOrEmpty(string1)&&string.IsNullOrEmpty(string2))
                return string1;
            else if (string.IsNullOrEmpty(string1))
                return string2;
            else if (string.IsNullOrEmpty(string2))
                return string1;
            else
                return string1 + sperator + string2;
        }

        /// <summary>
        /// A times value of zero or below gives an empty string.
        /// </summary>
        public static string Replicate(string astr, int times)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < times; i++)
                sb.Append(astr);
            return sb.ToString();
        }



    }


    public class TClassName
    {
        public string AssemblyName;

        public string ClassName;

        /// <summary>
        /// Splits "assembly/class" at '/'. The first part becomes AssemblyName, the second
        /// ClassName, and any later parts are ignored. Null or fewer than two parts go to
        /// TUtility.TrigFalse.
        /// </summary>
        public static TClassName GetClassName(string name)
        {
            if (name == null)
                TUtility.TrigFalse("ClassName is null");
            string[] names = name.Split('/');
            if (names.Length < 2) TUtility.TrigFalse("ClassName error {0}",name);
            TClassName cls = new TClassName();
            cls.AssemblyName = names[0];
            cls.ClassName = names[1];
            return cls;
        }
    }

    public class TObjText
    {
        private string FName = string.Empty;
        private string FText = string.Empty;

        /// <summary>
        /// With only a name, the name doubles as the text.
        /// </summary>
        public TObjText(string name)
        {
            this.FName = name;
            this.FText = name;
        }

        public TObjText(string name, string text)
        {
            this.FName = name;
            this.FText = text;
        }

        public string Name
        {
            get { return FName; }
            set { FName = value; }
        }

        public string Text
        {
            get { return FText; }
            set { FText = value; }
        }

    }

    /// <summary>
    /// A string list over List&lt;string&gt;. In sorted mode Add inserts at the BinarySearch
    /// position of FComparer; otherwise Add appends. Lookups use the same comparer,
    /// case-insensitive invariant culture by default.
    /// </summary>
    [Serializable]
    public class TStringList:IList
    {
        /// <summary>
        /// Set only by the first constructor; the list-based constructors leave it false.
        /// </summary>
        private bool FSorted;
        private IComparer<string> FComparer;
        /// <summary>
        /// Holds the value IsMatch compares against, because the predicate given to FindIndex and
        /// Exists receives only the item.
        /// </summary>
        private string FFindStr;

        private List<string> FList;

        public TStringList(bool sorted, IComparer<string> comparer)
        {
            FSorted = sorted;
            this.FList = new List<string>();
            this.FComparer=comparer;
        }

        public TStringList( bool sorted, bool ignoreCase)
            : this(sorted, TStringHelper.GetComparer(ignoreCase))
        { }

        public TStringList()
            : this(false,true) { }

        /// <summary>
        /// Keeps the given list as storage, so changes made through either reference are seen by
        /// both.
        /// </summary>
        public TStringList(List<string> list, bool ignoreCase)
        {
            FList = list;
            FComparer = TStringHelper.GetComparer(ignoreCase);
        }

        public TStringList(List<string> list)
            : this(list, true) { }

        /// <summary>
        /// Copies the array into a new list.
        /// </summary>
        public TStringList(string[] list)
            : this(new List<string>(list), true) { }

        protected IList InnerList {
            get { return FList; }
        }

        public int Count {
            get { return FList.Count; }
        }

        private bool IsMatch(string value)
        {
            return FComparer.Compare(FFindStr, value) == 0;
        }

        /// <summary>
        /// Sorted lists use BinarySearch and return -1 on any miss; with duplicates, any matching
        /// index may come back. Unsorted lists return the first comparer match.
        /// </summary>
        public int IndexOf(string value)
        {
            if (FSorted)
            {
                int p = FList.BinarySearch(value, FComparer);
                return p < 0 ? -1 : p;
            }
            else
            {
                FFindStr = value;
                return FList.FindIndex(IsMatch);
            }
        }

        /// <summary>
        /// Assigns in place without re-sorting, on sorted lists too.
        /// </summary>
        public string this[int index] {
            get { return FList[index]; }
            set { FList[index] = value; }
        }

        /// <summary>
        /// On a miss BinarySearch returns the complement of the insertion point, so ~p keeps the
        /// order. Adding "b" to {"a","c"} gives ~1, and "b" is inserted at 1. An equal item already
        /// present gets the new one at its found index.
        /// </summary>
        public int Add(string value)
        {
            if (FSorted)
            {
                int p = FList.BinarySearch(value, FComparer);
                if (p < 0) p = ~p;
                FList.Insert(p, value);
                return p;
            }
            else
            {
                FList.Add(value);
                return FList.Count - 1;
            }
        }
        public void Add(string value,params object[] objs)
        {
            Add(string.Format(value, objs));
        }

        /// <summary>
        /// Each element is cast to string and goes through Add, so a sorted list stays ordered.
        /// </summary>
        public void AddRange(System.Collections.IEnumerable values)
        {
            foreach (string value in values)
                Add(value);
        }

        /// <summary>
        /// Positional inserts are allowed only when unsorted. A sorted list calls
        /// TUtility.TrigFalse instead.
        /// </summary>
        public void Insert(int index, string value)
        {
            if (!FSorted)
                FList.Insert(index, value);
            else
                TUtility.TrigFalse("SortedList can't support insert method.");
        }
        public void Insert(int index, string value,params object[] objs)
        {
            Insert(index, string.Format(value, objs));
        }

        public void RemoveAt(int index)
        {
            FList.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the index IndexOf finds, matched case-insensitively by default.
        /// </summary>
        public bool Remove(string value)
        {
            int p = IndexOf(value);
            if (p == -1) return false;
            FList.RemoveAt(p);
            return true;
        }

        public bool Contains(string value)
        {
            if (FSorted)
                return FList.BinarySearch(value, FComparer) >= 0;
            else
            {
                FFindStr = value;
                return FList.Exists(IsMatch);
            }
        }

        public void Clear()
        {
            FList.Clear();
        }

        /// <summary>
        /// Lets the IList members accept only strings; null is not a string here either, and both
        /// go to TUtility.TrigFalse.
        /// </summary>
        private string ToString(object value)
        {
            if (value is string)
                return value as string;
            TUtility.TrigFalse("object must be string type.");
            return null;
        }

        /// <summary>
        /// Returns the inner List's enumerator, so modifying the list during enumeration throws.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return FList.GetEnumerator();
        }

        #region IList Members

        /// <summary>
        /// These IList and ICollection members pass straight through to the inner
        /// List&lt;string&gt;.
        /// </summary>
        bool IList.IsFixedSize
        {
            get { return InnerList.IsFixedSize; }
        }

        bool IList.IsReadOnly
        {
            get { return InnerList.IsReadOnly; }
        }

        #endregion

        /// <summary>
        /// The setter writes at the index directly, bypassing sorted insertion.
        /// </summary>
        object IList.this[int index]
        {
            get
            {
                return FList[index];
            }
            set
            {
                FList[index] = ToString(value);
            }
        }

        int IList.Add(object value)
        {
            return Add(ToString(value));
        }

        bool IList.Contains(object value)
        {
            return Contains(ToString(value));
        }

        int IList.IndexOf(object value)
        {
            return IndexOf(ToString(value));
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, ToString(value));
        }

        void IList.Remove(object value)
        {
            Remove(ToString(value));
        }
        #region ICollection Members

        bool System.Collections.ICollection.IsSynchronized
        {
            get { return InnerList.IsSynchronized; }
        }

        object System.Collections.ICollection.SyncRoot
        {
            get { return InnerList.SyncRoot; }
        }

        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            InnerList.CopyTo(array, index);
        }

        #endregion
    }
}
