/*
 * Splits command-line arguments into named options and bare values when the object is constructed,
 * and keeps the raw array as well. The constructor runs the parser once. Arguments starting with
 * "/" or "-" go into a case-insensitive dictionary, and all other arguments go into a list.
 * GetParam reads from that dictionary, and GetArgString joins the raw array back into one string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Welroren.MDA.Utils
{
    public class CommandLineParams
    {
        private string[] args = null;
        public string[] Args
        {
            get { return args; }
            private set { args = value; }
        }

        private Dictionary<string, string> nameParams = null;
        public Dictionary<string, string> NameParams
        {
            get { return nameParams; }
            private set { nameParams = value; }
        }

        private List<string> noNameParams = null;
        public List<string> NoNameParams
        {
            get { return noNameParams; }
            private set { noNameParams = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="keyValueTexts">通常是程序的启动参数，以字符串数组的形式传入</param>
        public CommandLineParams(string[] keyValueTexts)
        {
            GetKeyValueStrings(keyValueTexts);
        }

        /// <summary>
        /// 通过参数名得到该参数的值，参数名忽略大小写
        /// </summary>
        /// <param name="ParamName">参数名，比如有参数-stop=100, 想得到参数名为stop的值，应该把stop传入，返回的是字符串100</param>
        /// <returns></returns>
        public string GetParam(string ParamName)
        {
            // The dictionary uses OrdinalIgnoreCase, so "STOP" finds the value stored from
            // "-stop=100"; an option given without a value yields an empty string, and an absent
            // option yields null.
            if (NameParams.ContainsKey(ParamName))
                return NameParams[ParamName];
            else
                return null;
        }

        #region Private Methods
        /// <summary>
        /// 主要的参数解析函数
        /// 用参数名-参数值对的方式存储在NameParams中，没有参数名的参数存在了NoNameParams中
        /// </summary>
        /// <param name="keyValueTexts"></param>
        private void GetKeyValueStrings(string[] keyValueTexts)
        {
            Args = keyValueTexts;
            // The collections are created before the null check, so GetParam works even when no
            // arguments were passed.
            NameParams = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            NoNameParams = new List<string>();

            if (keyValueTexts == null)
                return;

            foreach (string arg in keyValueTexts)
            {
                // Null or empty entries are skipped in both collections but still remain in Args.
                if (string.IsNullOrEmpty(arg))
                    continue;

                // “/”或“-”开头的参数才是有名参数：如/stop=random、/stop:random、-stop=random均有效
                if (arg.StartsWith("/") || arg.StartsWith("-"))
                {
                    string tmp = arg.Substring(1);
                    // Any of ':', '=' or ',' splits the text and empty pieces are removed, so
                    // "-stop" gives one piece and a bare "-" gives none.
                    string[] keyValues = tmp.Split(new char[] { ':', '=', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    switch (keyValues.Length)
                    {
                        case 2:
                            // Assigning through the indexer means a repeated name keeps its last
                            // value instead of throwing.
                            NameParams[keyValues[0]] = keyValues[1];
                            break;
                        case 1:
                            NameParams[keyValues[0]] = String.Empty;
                            break;
                        case 0:
                            break;
                        default:
                            // With more than two pieces, the value is all text after the name and
                            // its first separator, keeping later separators: "/a=b:c" gives key
                            // "a" and value "b:c".
                            NameParams[keyValues[0]] = tmp.Substring(keyValues[0].Length + 1);
                            break;
                    }
                }
                else
                {
                    NoNameParams.Add(arg);
                }
            }
        }

        public string GetArgString()
        {
            StringBuilder str = new StringBuilder();
            // Each argument is prefixed with one space, so {"a","b"} becomes " a b"; a null Args
            // gives "".
            foreach (var s in Args ?? new string[0])
            {
                str.Append(" ");
                str.Append(s);
            }

            return str.ToString();
        }

        #endregion Private Methods
    }
}
