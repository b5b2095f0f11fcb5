/*
 * Turns script text from metadata into C# method source. Translate decides whether the text is
 * already a block, then has TranslateMethodBody write the body through DoHandleCode (plain code
 * with <# ... > tags) or DoHandleTemmplate (templates that mix literal text with <%= %>, <% %>, <#
 * > and <@ > tags). It then wraps the body with the method head, optional braces with PreText and
 * MarkID marker comments, and a declaration for every context variable the body introduced. Tag
 * contents become property or indexer access on the context object through VariantTranslator, and
 * every referenced field name is gathered into RefFields. m_VarList and the table stack are filled
 * while the body is written, so the body has to be produced before the declarations are emitted.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Text;
using Welroren.MDA.Utils;
using System.Collections.Generic;
using System.Reflection;

namespace Welroren.MDA.Base
{
    public class MDTranslator
    {
        /// <summary>
        /// Names of context variables the template has used; the value is true while the emitted
        /// code currently holds an assignment for that variable, and Translate declares each key
        /// once as a ContextType variable.
        /// </summary>
        private Dictionary<string, bool> m_VarList;
        /// <summary>
        /// m_CurrentTable is the table of the innermost open template loop; m_TableStack keeps the
        /// outer ones so that '/loop' can restore them.
        /// </summary>
        private string m_CurrentTable;
        private Stack<string> m_TableStack = new Stack<string>();
        #region 常量

        /// <summary>
        /// Line-start and line-end indent sequences, in tab and space forms, that PadScript strips
        /// from script text.
        /// </summary>
        private const string StartLine1 = "\r\n\t\t\t";
        private const string StartLine2 = "\r\n            ";
        private const string EndLine1 = "\r\n\t\t";
        private const string EndLine2 = "\r\n        ";

        /// <summary>
        /// Opening tags, index-aligned with EndTokens: 0 expression, 1 code, 2 extended variable, 3
        /// template command. '&lt;%=' comes before '&lt;%' so that when both match at the same
        /// position the lower index wins the strict less-than test in MoveToNextToken.
        /// </summary>
        private static readonly string[] StartTokens = new string[] {
                                                                        "<%=",
                                                                        "<%",
                                                                        "<#",
                                                                        "<@"
        };

        /// <summary>
        /// '&lt;#' and '&lt;@' close at the first '&gt;' after them, so their content cannot itself
        /// contain '&gt;'.
        /// </summary>
        private static readonly string[] EndTokens = new string[] {
                                                                      "%>",
                                                                      "%>",
                                                                      ">",
                                                                      ">"
        };
        #endregion
        #region 静态函数
		
		//从Text中读取一行
		private static bool GetLine(string text, ref int pos, out bool HasLineBreak, out string LineOut)
		{
			// Returns false only once pos has reached the end. Otherwise LineOut is the text up to
			// the next CRLF, without it, and pos moves past that CRLF; a last segment with no CRLF
			// comes back with HasLineBreak false. For example "a\r\nb" yields "a" (true), then "b"
			// (false); "a\r\n" yields only "a", with no empty final line.
			HasLineBreak = false;
			LineOut = null;
			
			if(pos>=text.Length) return false;
			
			string Result;
			
			string LineEnd = "\r\n";
			
			int LineEndPos = text.IndexOf(LineEnd, pos);
			if(LineEndPos == -1)
			{
				Result = text.Substring(pos);
				pos += text.Length;
			}
			else
			{
				Result = text.Substring(pos, LineEndPos - pos);
				
				pos = LineEndPos + LineEnd.Length;
				HasLineBreak = true;
			}
			
			LineOut = Result;
			return true;
		}
	
        /// <summary>
        /// The type whose public properties tags are resolved against, and whose full name is used
        /// to declare the template's context variables.
        /// </summary>
        public Type ContextType { get; private set; }

        public TCodeType ScriptType { get; private set; }

        public int MarkID { get; private set; }

        public MDTranslator(TCodeType scriptType, Type contextType, int MarkID)
        {
            ScriptType = scriptType;
            ContextType = contextType;
            this.MarkID = MarkID;
        }

        private void WriteText(IndentedTextWriter iw, string codes)
        {
            // Starts on a fresh line because the previous output may have ended mid-line.
            iw.WriteLine();
            int pos = 0;
			bool HasLineBreak;
			string Word;
			// A literal line becomes Response.WriteLine when a CRLF followed it in the source and
			// Response.Write when it did not, so the output keeps its line breaks. Quotes are
			// doubled because the text lands inside a verbatim string: say "hi" becomes @"say
			// ""hi""".
			while(GetLine(codes, ref pos, out HasLineBreak, out Word))
			{
				if(HasLineBreak)
					iw.WriteLine(@"Response.WriteLine(@""{0}"");", Word.Replace("\"", "\"\""));
				else
					iw.WriteLine(@"Response.Write(@""{0}"");", Word.Replace("\"", "\"\""));
			}
        }

        private void WriteCode(IndentedTextWriter iw, string codes,ref List<string> RefFields)
        {
            // Code that itself contains '<#' tags is first run through a nested Property-mode
            // translator with no method head and the same RefFields, so those tags are resolved
            // before the code is copied line by line.
            if (codes.IndexOf(StartTokens[2]) >= 0)
            {
                var tran = new MDTranslator(TCodeType.Property, this.ContextType, MarkID);
                codes = tran.Translate(null, codes,ref RefFields);
            }
            
			int pos = 0;
			bool HasLineBreak;
			string Word;
			while(GetLine(codes, ref pos, out HasLineBreak, out Word))
			{
				if (HasLineBreak)
					iw.WriteLine(Word);
				else
					iw.Write(Word);
			}
        }

        private void WriteExpr(IndentedTextWriter iw, string codes,ref List<string> RefFields)
        {
            if (codes.IndexOf(StartTokens[2]) >= 0)
            {
                var tran = new MDTranslator(TCodeType.Property, this.ContextType, MarkID);
                codes = tran.Translate(null, codes,ref RefFields);
            }
            
            // Wraps the expression in Response.Write( ... ); the lines of a multi-line expression
            // are emitted inside the call unchanged.
            iw.Write("Response.Write(");
            
            int pos = 0;
            bool HasLineBreak;
			string Word;
			while(GetLine(codes, ref pos, out HasLineBreak, out Word))
			{
				if (HasLineBreak)
					iw.WriteLine(Word);
				else
					iw.Write(Word);
			}
            
            iw.WriteLine(");");
        }

        private void CheckAddVar(IndentedTextWriter iw, string varName, string value)
        {
            if (m_VarList == null) { m_VarList = new Dictionary<string, bool>();}
            bool isAdded;
            // The first sighting of a name registers it as unassigned. An assignment is written
            // only while the variable is not marked assigned, using the given value or, when value
            // is null or empty, e.GetRec(name); repeat calls while it stays assigned emit nothing.
            if (!m_VarList.TryGetValue(varName,out isAdded))
            {
                m_VarList.Add(varName, false);
            }
            if (!isAdded)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    iw.WriteLine("{0} = {1};", varName, value);
                }
                else
                {
                    iw.WriteLine("{0} = e.GetRec(\"{0}\");", varName);
                }
                m_VarList[varName] = true;
            }
        }

        private void CheckRemoveVar(IndentedTextWriter iw, string varName)
        {
            if (m_VarList == null) { m_VarList = new Dictionary<string, bool>(); }
            bool isAdded;
            m_VarList.TryGetValue(varName, out isAdded);
            // Only marks the variable unassigned so that the next CheckAddVar writes a fresh
            // assignment; the name stays in m_VarList and is still declared by Translate.
            if (isAdded)
            {
                m_VarList[varName] = false;
            }
        }
        private void WriteTplCode(IndentedTextWriter iw, string codes, ref List<string> RefFields)
        {
            // Splits the command on '.', ',', ':' and space. A lone '/loop' closes the innermost
            // loop, and any other lone word is written as name.AsText. With two or more words,
            // 'loop Table' opens a loop and 'Var Field' writes Var["Field"].AsText after making
            // sure Var has been assigned from e.GetRec.
            var words = codes.Split(new char[] { '.', ',', ':',' ' },StringSplitOptions.RemoveEmptyEntries);
            string name;
            if (words.Length == 1)
            {
                name = words[0];
                if (string.Compare(name, "/loop") == 0)
                {
                    // Marking the loop variable unassigned means a later use outside the loop
                    // assigns it again from e.GetRec instead of keeping the last row.
                    CheckRemoveVar(iw, this.m_CurrentTable);
                    this.m_CurrentTable = m_TableStack.Count > 0 ? m_TableStack.Pop() : null;
                    iw.Indent -=1;
                    iw.WriteLine("}");
                }
                else iw.WriteLine("Response.Write({0}.AsText);", name);
            }
            else if (words.Length>=2)
            {
                 name = words[0];
                 string valueName = words[1];
                 // Example: '<@ loop Lines >', '<@ Lines.Amount >', '<@ /loop >' emit
                 // foreach(IRecContext __Item in e.Children("Lines")) {, then Lines = __Item;,
                 // then Response.Write(Lines["Amount"].AsText); with no second assignment because
                 // Lines is already marked, and finally }.
                 if (string.Compare(name, "loop") == 0)
                {
                    // The doubled brace comes out as a single '{' after formatting; the matching
                    // '}' is written when '/loop' is met.
                    string loopCode = "foreach(IRecContext __Item in e.Children(\"{0}\"))\r\n            {{";
                    
                    iw.WriteLine(loopCode, valueName);
                    iw.Indent += 1; 
                    CheckRemoveVar(iw, valueName);
                    CheckAddVar(iw, valueName, "__Item");
                    // Saves the enclosing table so that nested loops unwind in order.
                    m_TableStack.Push(this.m_CurrentTable);
                    this.m_CurrentTable =valueName;
                }
                else
                {
                    CheckAddVar(iw, name, null);
                    iw.WriteLine("Response.Write({0}[\"{1}\"].AsText);", name, valueName);
                }
            }
        }

        private void WriteExtendCode(IndentedTextWriter iw, string codes,ref List<string> RefFields)
        {
            // A new VariantTranslator for each tag turns the tag text into member or indexer
            // access on e and adds the field names it meets to RefFields.
            var varTran = new VariantTranslator(this.ContextType);
            var propStr = varTran.ConvertTagToCode(codes,ref RefFields);
            iw.Write(propStr);
        }
        #endregion
        public string PreText { get; set; }
        private string TranslateMethodBody(bool IsBlock, string text, ref List<string> RefFields)
        {
            using(TextWriter tw = new StringWriter() { NewLine = "\r\n" })
            {
                using (IndentedTextWriter iw = new IndentedTextWriter(tw, TCodeTag.GetIndentStr(1)))
                {
                    // The body starts at indent 3, one level deeper than the method head that
                    // Translate writes at indent 2.
                    iw.Indent = 3;
                    switch (ScriptType)
                    {
                        case TCodeType.Expression://表达式
                            #region 将表达式也转换为代码段
                            // An Expression that is not a brace block and contains neither 'return
                            // ' nor ';' is treated as a bare value and wrapped as a return
                            // statement, e.g. 'a + 1' becomes 'return a + 1;'.
                            if (!IsBlock && !text.Contains("return ") && !text.Contains(";"))
                            {
                                iw.Write("return ");//表达式转换为代码
                                DoHandleCode(text, ref RefFields, iw);
                                iw.Write(";");
                            }
                            else
                            #endregion
                                DoHandleCode(text, ref RefFields, iw);
                            break;

                        case TCodeType.Property:
                            DoHandleCode(text, ref RefFields, iw);
                            break;
                        case TCodeType.Template:
                            DoHandleTemmplate(text, ref RefFields, iw);
                            break;
                        case TCodeType.CodeSnip:
                            DoHandleCode(text, ref RefFields, iw);
                            break;
                    }

                }
                // Scans the original text, not the output, for literal e["..."] and
                // e.Parent["..."] uses; fields reached through tags were already added during
                // translation.
                GetRefFields(text,ref RefFields);
                return tw.ToString();
            }
        }
        public string Translate(string MethodHead, string text,ref List<string> RefFields)
        {
            bool IsBlock;
            // Code and Property text counts as a block already, an Expression only when it begins
            // with '{', and a Template never does, so Translate supplies the braces for it.
            switch (ScriptType)
            {
                case TCodeType.Code:
                    IsBlock = true;
                    break;
                case TCodeType.Expression:
                    IsBlock = text.TrimStart().StartsWith("{");
                    break;
                case TCodeType.Property:
                    IsBlock = true;
                    break;
                case TCodeType.Template:
                    IsBlock = false;
                    break;
                default:
                    IsBlock = true;
                    break;
            }
            string methodBody = TranslateMethodBody(IsBlock,text, ref RefFields);
            using (TextWriter sw = new StringWriter() { NewLine = "\r\n" })
            {
                using (IndentedTextWriter iw = new IndentedTextWriter(sw, TCodeTag.GetIndentStr(1)))
                {
                    iw.Indent = 2;

                    if (MethodHead != null)
                        iw.WriteLine(MethodHead);

                    // Non-block bodies get their own braces, the optional PreText and a pair of
                    // marker comments carrying MarkID around the body.
                    if (!IsBlock)
                    {
                        iw.Write("{");
                        iw.Indent += 1;
                        if (!string.IsNullOrEmpty(PreText))
                        {
                            iw.WriteLine();
                            iw.WriteLine(PreText);
                        }
                        iw.WriteLine("//++--++--++ plugin param {0} start ++--++--++//", MarkID);
                    }

                    // m_VarList is only filled by the TranslateMethodBody call above; each
                    // variable is declared with ContextType's full name, so a template that used
                    // Lines gets '<ContextType.FullName> Lines;' ahead of the body.
                    if (m_VarList != null)
                    {
                        foreach (var varItem in m_VarList)
                        {
                            iw.WriteLine("{0} {1};",this.ContextType.FullName,varItem.Key);
                        }
                    }
                    iw.Write(methodBody);

                    if (!IsBlock)
                    {
                        iw.WriteLine();
                        iw.Indent -= 1;
                        iw.WriteLine("//++--++--++ plugin param {0} end ++--++--++//", MarkID);
                        iw.WriteLine("}");
                    }
                }
                return sw.ToString();
            }
        }

        public void GetRefFields(string text, ref List<string> RefFields)
        {
            //获取用到了哪些字段
            var tagUsed = new TStrTag("e[\"", "\"]");
            // TStrTag receives RefFields as Data so that the static handlers can add to it. Each
            // name is added once, and e.Parent[...] fields are prefixed 'Parent.' to keep them
            // apart from the record's own fields.
            tagUsed.Data = RefFields;
            tagUsed.GettingVar += new EventHandler<TStrTagArgs>(GetRefFields_Handle);
            tagUsed.Exec(text);

            tagUsed = new TStrTag("e.Parent[\"", "\"]");
            tagUsed.Data = RefFields;
            tagUsed.GettingVar += new EventHandler<TStrTagArgs>(GetRefFields_Handle_Parent);
            tagUsed.Exec(text);
        }
        private static void GetRefFields_Handle(object sender, TStrTagArgs e)
        {
            List<string> RefFields = ((TStrTag)sender).Data as List<string>;
            if (!RefFields.Contains(e.Name)) RefFields.Add(e.Name);
        }

        private static void GetRefFields_Handle_Parent(object sender, TStrTagArgs e)
        {
            List<string> RefFields = ((TStrTag)sender).Data as List<string>;
            if (!RefFields.Contains("Parent." + e.Name)) RefFields.Add("Parent." + e.Name);
        }
        //代码
        private void DoHandleCode(string text, ref List<string> RefFields, IndentedTextWriter iw)
        {
            // Alternates between plain code up to the next '<#' and tag content up to the next
            // '>'. For example 'x = <# Qty > + 1' writes 'x = ', then the converted tag, then ' +
            // 1'.
            int pos = 0;
            string word = string.Empty;
            while (MoveToNextToken(text, ref pos, ref word, StartTokens[2]))
            {
                WriteCode(iw, word,ref RefFields);
                if (MoveToNextToken(text, ref pos, ref word, EndTokens[2]))
                    WriteExtendCode(iw, word,ref RefFields);
                else break;
            }
        }

        //模板
        private void DoHandleTemmplate(string text, ref List<string> RefFields, IndentedTextWriter iw)
        {
            int pos = 0;
            string word = string.Empty;
            
            while (true)
            {
                // Each pass writes the literal text before the earliest opening tag, reads up to
                // that tag's own closing token and dispatches on the tag index; a template with no
                // tags is written entirely as literal text.
                int token = MoveToNextToken(text, ref pos, ref word, StartTokens);
                if (!string.IsNullOrEmpty(word))
                    WriteText(iw, word);
                if (token == -1) return;
                
                MoveToNextToken(text, ref pos, ref word, EndTokens[token]);
                // An empty tag such as '<%%>' produces nothing; any other content is trimmed
                // before dispatch.
                if (string.IsNullOrEmpty(word)) continue;
                word = word.Trim();
                switch (token)
                {
                    case 0:
                        WriteExpr(iw, word,ref RefFields);
                        break;
                    case 1:
                        WriteCode(iw, word, ref RefFields);
                        break;
                    case 2://输出代码扩展
                        // In a template a '<# >' tag is output directly, by wrapping the converted
                        // access expression in Response.Write.
                        iw.Write("Response.Write(");
                        WriteExtendCode(iw, word, ref RefFields);
                        iw.WriteLine(");");
                        break;
                    case 3:
                        WriteTplCode(iw, word, ref RefFields);
                        break;
                }
            }
        }
        public static bool MoveToNextToken(string text, ref int pos, ref string word, string token)
        {
            // Returns false only when pos is already at or past the end. Otherwise word is the
            // text from pos up to the token, or to the end if the token is absent, and pos moves
            // past the token. For example text 'ab<#c', pos 0 and token '<#' give word 'ab' and
            // pos 4.
            if (pos >= text.Length)
                return false;

            int posToken = text.IndexOf(token, pos);
            if (posToken == -1)
            {
                word = text.Substring(pos);
                pos += text.Length;
            }
            else
            {
                word = text.Substring(pos, posToken - pos);
                pos = posToken + token.Length;
            }
            return true;
        }
        private static string RemoveStartStr(string ss, string StartStr)
        {
            if (ss.StartsWith(StartStr))
                return ss.Substring(StartStr.Length);
            else return ss;
        }
        public static string PadScript(string ss)
        {
            // Normalises line ends to CRLF first: a lone LF becomes CRLF, and the doubled CR this
            // creates from an existing CRLF is collapsed. It then strips one leading and one
            // trailing indent and replaces each remaining CRLF-plus-indent with a plain CRLF, so
            // "\r\n\t\t\tx=1;\r\n\t\t\ty=2;\r\n\t\t" becomes "x=1;\r\ny=2;".
            ss = ss.Replace("\n", "\r\n");
            ss = ss.Replace("\r\r\n", "\r\n");

            ss = RemoveStartStr(ss, StartLine1);
            ss = RemoveStartStr(ss, StartLine2);
            ss = RemoveEndStr(ss, EndLine1);
            ss = RemoveEndStr(ss, EndLine2);

            ss = ss.Replace(StartLine1, "\r\n");
            ss = ss.Replace(StartLine2, "\r\n");
            return ss;
        }
        private static string RemoveEndStr(string ss, string EndStr)
        {
            if (ss.EndsWith(EndStr))
                return ss.Substring(0, ss.Length - EndStr.Length);
            else return ss;
        }
        /// <summary>
        /// 移动到最先出现的 StartTokens 之后，返回其序号，未找到返回 -1
        /// </summary>
        public static int MoveToNextToken(string text, ref int pos, ref string word, string[] StartTokens)
        {
            // When no token is found, word gets the rest of the text (empty if already at the end)
            // and pos is set exactly to text.Length. For example 'Hi <%= x %>' from pos 0 returns
            // 0 with word 'Hi ' and pos 6.
            int findPos = -1;
            int tokenNo = -1;

            if (pos < text.Length)
            {
                for (int i = 0; i < StartTokens.Length; i++)
                {
                    var token = StartTokens[i];
                    int pos2 = text.IndexOf(token, pos);
                    if (pos2 >= 0 && (pos2 < findPos || findPos==-1))//如果找到了开始符号，并且
                    {
                        findPos = pos2;
                        tokenNo = i;
                    }
                }
            }
            
            if (tokenNo == -1)
            {
                if (pos < text.Length)
                    word = text.Substring(pos);
                else word = string.Empty;
                pos = text.Length;
                return tokenNo;
            }
            else
            {
                word = text.Substring(pos, findPos - pos);
                pos = findPos + StartTokens[tokenNo].Length;
                return tokenNo;
            }
        }
    }




    /// <summary>
    /// Rewrites a tag such as 'Qty' or 'Order.Customer' into C# access on a context variable by
    /// matching each word against the public instance properties of ContextType, then against those
    /// of each matched member's type in turn.
    /// </summary>
    public class VariantTranslator
    {
        /// <summary>
        /// Both maps ignore case; FRecPropNames maps any spelling of a property name to its
        /// declared spelling, so the emitted code uses the correct casing.
        /// </summary>
        private Dictionary<string, Type> FRecProps;
        private Dictionary<string, string> FRecPropNames;

        public Type ContextType { get; private set; }

        public VariantTranslator(Type ContextType)
        {
            this.ContextType = ContextType;
            FRecProps = new Dictionary<string, Type>(StringComparer.CurrentCultureIgnoreCase);
            FRecPropNames = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            AddProperty(ContextType, FRecProps, FRecPropNames);
        }

        private static void AddProperty(Type t, Dictionary<string, Type> propList, Dictionary<string, string> RecPropNames)
        {
            propList.Clear();
            RecPropNames.Clear();
            // Only public instance properties are indexed. An indexer appears under the name
            // 'Item', which DoTageCode uses to tell whether the type takes string keys; with
            // overloaded indexers the last one returned wins.
            PropertyInfo[] properties = t.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo pi in properties)
            {
                propList[pi.Name] = pi.PropertyType;
                RecPropNames[pi.Name] = pi.Name;

            }
        }

        private static string GetNextWord(string str, ref int pos)
        {
            // Skips separator characters, then returns the run up to the next separator or '.',
            // leaving pos on that stop character; returns empty when only separators remain.
            if (pos >= str.Length)
                return string.Empty;
            
            while(pos < str.Length && char.IsSeparator(str, pos)) pos++;
            if(pos >= str.Length)
                return string.Empty ;

            var newPos = pos;
           int Curpos = newPos;
            while (newPos < str.Length)
            {
                 bool Result= char.IsSeparator(str, newPos) || (str[newPos] == '.');
                if (Result)
                {
                    break;
                }
                
                newPos++;
               
            }
            string word =str.Substring(Curpos, newPos - Curpos);
            pos = newPos;
            
            return word;
        }

        private static string SkipNextWord(string str, ref int pos)
        {
            // Mirrors GetNextWord by moving pos over separators and dots so that the next
            // GetNextWord starts at a name; DoTageCode ignores the returned text.
            if (pos >= str.Length)
                return string.Empty;

            var newPos = pos;
            int Curpos = newPos;
            while (newPos < str.Length)
            {
                bool Result = !char.IsSeparator(str, newPos) && (str[newPos] != '.');
                if (Result)
                {
                    break;
                }

                newPos++;

            }
            string word = str.Substring(Curpos, newPos - Curpos);
            pos = newPos;

            return word;
        }


        private void DoTageCode(string str, ref int pos, ref StringBuilder outstr, string contextVar, ref List<string> refFields)
        {
            SkipNextWord(str, ref pos);

            var word = GetNextWord(str, ref pos);
            if (word == string.Empty)
                return;

            //加入对当前表另外表的定义
           string[] valueCode;
            // 'Table@Field' switches the context variable for this word, so 'Lines@Amount' is
            // emitted against Lines instead of e, while the lookup still uses this translator's
            // property maps.
            if ((valueCode = word.Split(new char[] { '@'}, StringSplitOptions.RemoveEmptyEntries)).Length > 1)
            {
                contextVar = valueCode[0];
                word = valueCode[1];
            }
            Type subType;
            // There are three outcomes. A known property becomes contextVar.Property in its
            // declared casing, and its type resolves the next word. With no such property and no
            // indexer, the word is still emitted as member access but resolution stops there.
            // Otherwise the word becomes the indexer lookup contextVar["word"], is recorded in
            // refFields, and the indexer's return type resolves the next word.
            if (FRecProps.ContainsKey(word))
            {
                outstr.Append(contextVar);
                outstr.Append('.');
                word = FRecPropNames[word];
                outstr.Append(word);
                subType = FRecProps[word];
            }
            else if (!FRecProps.ContainsKey("Item"))
            {
                outstr.Append(contextVar);
                outstr.Append('.');
                outstr.Append(word);
                subType = null;
            }
            else
            {
                outstr.Append(contextVar);
                outstr.Append("[\"");
                // 'A$B' is emitted as two indexer arguments, e["A","B"]; the whole text 'A$B', not
                // its pieces, is what goes into refFields.
                if (word.IndexOf('$') >= 0)//是标准代码
                {
                    var valueStr = word.Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries);
                    if (valueStr.Length >= 1)
                    {
                        outstr.Append(valueStr[0]);
                        if (valueStr.Length >= 2)
                        {
                            outstr.Append("\",\"");
                            outstr.Append(valueStr[1]);
                        }
                    }
                }
                else
                    outstr.Append(word);
                
                if (!refFields.Contains(word)) refFields.Add(word);
                outstr.Append("\"]");
                subType = FRecProps["Item"];
            }

            // The recursion passes an empty context variable, so the nested translator appends
            // '.Name' straight after what is already written; 'Order.Customer' becomes
            // e.Order.Customer.
            if (subType != null)
            {
                if (pos < str.Length)
                {
                    var subTran=new VariantTranslator(subType);
                    subTran.DoTageCode(str, ref pos, ref outstr, "",ref refFields);
                }
            }
            else
            {
                // When resolution cannot continue, the rest of the tag is copied after an Error
                // marker comment and pos is moved past the end so that no caller reads further.
                outstr.Append("/*  Error */");
                outstr.Append(str.Substring(pos));
                pos = str.Length + 1;
            }
        }

        public string ConvertTagToCode(string name,ref List<string> refFields)
        {
            // Every tag is resolved starting from the variable e.
            var code = new StringBuilder(name.Length * 2);
            int pos = 0;
            DoTageCode(name, ref pos, ref code, "e",ref refFields);
            return code.ToString();
        }
    }
}
