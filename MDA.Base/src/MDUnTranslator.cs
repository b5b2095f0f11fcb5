/*
 * Turns generated C# page code back into template text. The constructor converts the given string
 * at once and stores the result in UnTranslatorStr. Response.Write and Response.WriteLine calls
 * are found by the start tokens, cut at the matching end token, and rewritten as literal text or
 * as <%= %> expressions. The code between those calls is wrapped in <% %> blocks by WriteCodes.
 */
using System.IO;

namespace Welroren.MDA.Base {
	/// <summary>
	/// 页面反解析类，将生成的代码还原为模板
	/// 
	/// 模板语言示例：     
	/// // 一般的代码块：以&#60;%开头，%&#62;结尾，可跨越几行
	/// &#60;%      
	///    If True Then
	///       Response.Write "Hello"
	///    End If
	/// %&#62;
	/// 
	/// // 单行表达式代码块：以&#60;%=开头，%&#62;结尾
	/// Hello, the time is &#60;%= now %&#62;!
	/// </summary>
	public class MDUnTranslator {
		private static string[] StartTokens;

		private static string[] EndTokens;
		/// <summary>
		/// 页面解析类
		/// </summary>
		public MDUnTranslator(string unTranslatorStr) {
			_untranslatorstr = unTranslatorStr;
			// Sets the line break to CRLF so WriteLine output is the same on every platform.
			TextWriter Temp = new StringWriter() { NewLine = "\r\n" };
			DoHandleTemmplate(Temp, unTranslatorStr);
			UnTranslatorStr = Temp.ToString();
		}



		/// <summary>
		/// 执行转换
		/// </summary>
		/// <param name="iw"></param>
		/// <param name="text"></param>
		private void DoHandleTemmplate(TextWriter iw, string text) {
			int currentPos = 0;
			if (text == null) text = string.Empty;

			string section = string.Empty;
			while (true) {
				int foundToken = MDTranslator.MoveToNextToken(text, ref currentPos, ref section, StartTokens);
				WriteCodes(iw, section);
				if (foundToken == -1) return;

				// The same index selects both the end token and the switch case, so StartTokens,
				// EndTokens and the cases must stay aligned.
				MDTranslator.MoveToNextToken(text, ref currentPos, ref section, EndTokens[foundToken]);
				switch (foundToken) {
					case 0:
						iw.Write(")");
						break;
					case 1:  // a normal html  section  <%   %>
						if (!string.IsNullOrEmpty(section))
							iw.Write(section.Replace("\"\"", "\""));
						break;
					case 2:  // no return
						if (!string.IsNullOrEmpty(section)) {
							iw.Write("<%= ");
							iw.Write(section);
							iw.Write(" %>");
						}
						break;
					case 3: 
						iw.WriteLine(section.Replace("\"\"", "\""));
						break;
					case 4: 
						iw.Write("<%= ");
						iw.Write(section);
						iw.WriteLine(" %>");
						break;
				}
			}
		}

		private static void WriteCodes(TextWriter iw, string section) {
			if (!string.IsNullOrEmpty(section)) {
				string[] ss = section.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
				// Despite its name, this becomes true once the opening <% has been written, so a
				// section with only blank lines writes nothing.
				bool first = false;
				foreach (string s in ss) {
					string ts = s.Trim();
					if (!string.IsNullOrEmpty(ts)) {
						if (!first) {
							iw.Write("<%");
							first = true;
						}
						string s1;
                        // Removes one level of generated indentation, either 12 spaces or 3 tabs.
                        // For example, a section holding only "            If x Then" gives ss a
                        // length of 1 and is written inline as <%If x Then%>.
                        if (s.StartsWith("            ")) s1 = s.Substring(12);
                        else if (s.StartsWith("\t\t\t")) s1 = s.Substring(3);
                        else s1 = s;
						if (ss.Length >= 2) iw.WriteLine(s1);
						else iw.Write(s1);
					}
				}
				if (first) {
					iw.Write("%>");
				}
			}
		}

		private string _untranslatorstr=string.Empty;

		public string UnTranslatorStr {
			get {
				return _untranslatorstr;
			}
			set {
				_untranslatorstr = value;
			}
		}
		static MDUnTranslator() {
			StartTokens = new string[] {
				"Response.Write(@\")\")", "Response.Write(@\"", "Response.Write(", "Response.WriteLine(@\"", "Response.WriteLine(" };
			EndTokens = new string[] {
				";\r\n", "\");\r\n", ");\r\n", "\");\r\n", ");\r\n" };
		} 

	}

}
