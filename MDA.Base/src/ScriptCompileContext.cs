/*
 * Collects what is needed to generate and package the script source for one socket definition,
 * either on the client side or on the server side. The constructor fixes the side and picks the
 * target assembly from the application's client or server DLL. It also sets the class type and a
 * string-backed indented writer. Callers add class bodies through AddClass and get partial-code
 * text from GetParialCodeText, and CreateScript joins the bodies into a ScriptDefine. NeedCompile
 * is a static pre-check, and Dispose releases both writers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.CodeDom.Compiler;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	public class ScriptCompileContext : IDisposable
	{
		TextWriter _writer;

		private bool _IsClient;
		public bool IsClient {
			get { return _IsClient; }
			private set { _IsClient = value; }
		}

		private SocketDefine _define;
		public SocketDefine Define {
			get { return _define; }
			private set { _define = value; }
		}

		private Dictionary<string, string> _exprList;
		public Dictionary<string, string> ExprList {
			get { return _exprList; }
			private set { _exprList = value; }
		}

		private RegisterClassType _ClassType;
		public RegisterClassType ClassType {
			get { return _ClassType; }
			set { _ClassType = value; }
		}

		/// <summary>
		/// ClassName and FileName both return the socket class name for this side. ClassTitle adds
		/// the class code and two trailing spaces.
		/// </summary>
		public string ClassName {
			get {
				return Define.GetSocketClassName(IsClient);
			}
		}
		public string ClassTitle {
			get {
				return string.Format("{0} {1}  ", Define.GetSocketClassName(IsClient), Define.ClassCode);
			}
		}

		public string FileName {
			get {
				return Define.GetSocketClassName(IsClient);
			}
		}

		private TStringList _RefList;
		public TStringList RefList {
			get { return _RefList; }
			set { _RefList = value; }
		}

		private AssemblyDefine _Assembly;
		public AssemblyDefine Assembly {
			get { return _Assembly; }
			set { _Assembly = value; }
		}

		private List<string> _Script;
		public List<string> CodeSnippetList {
			get { return _Script; }
			set { _Script = value; }
		}

		private PluginDefine _Current;
		public PluginDefine Current {
			get { return _Current; }
			set { _Current = value; }
		}
		public ScriptCompileContext(SocketDefine define, bool IsClient)
		{
			Define = define;
			this.IsClient = IsClient;
			this.CodeSnippetList = new List<string>();
			this.RefList = new TStringList();
			// GetAssembly reads Define and IsClient, so both must already be assigned.
			this.Assembly = GetAssembly();
			ClassType = Define.GetClassType(this.IsClient);
			ExprList = new Dictionary<string, string>();
			_writer = new StringWriter();
			// Writer wraps _writer, so text written through Writer is read back by GetWriterText.
			Writer = new IndentedTextWriter(_writer, TCodeTag.GetIndentStr(1));
		}

		private IndentedTextWriter _Writer;
		public IndentedTextWriter Writer {
			get { return _Writer; }
			private set { _Writer = value; }
		}
		internal string GetWriterText()
		{
			return _writer.ToString();
		}

		/// <summary>
		/// Returns true as soon as any plugin has a nonzero class ID for the requested side, or any
		/// partial code targets that side. A null define returns false. For example, a server-side
		/// check with plugin ServerClass_ID 0 and one partial code with IsForClient false returns
		/// true.
		/// </summary>
		internal static bool NeedCompile(SocketDefine define, bool IsClient)
		{
			if (define == null)
				return false;
			if (IsClient) {
				foreach (PluginDefine item in define.PluginList) {
					if (item.Define.ClientClass_ID != 0)
						return true;
				}
				foreach (PartialCodeDefine item in define.PartialCodes) {
					if (item.IsForClient)
						return true;
				}
			}
			else {
				foreach (PluginDefine item in define.PluginList) {
					if (item.Define.ServerClass_ID != 0)
						return true;
				}
				foreach (PartialCodeDefine item in define.PartialCodes) {
					if (!item.IsForClient)
						return true;
				}

			}
			return false;
		}

		public void AddClass(string classBody)
		{
			// Empty bodies are skipped, so CreateScript still returns null if only empty bodies
			// were added.
			if (!String.IsNullOrEmpty(classBody))
				CodeSnippetList.Add(classBody);
		}


		/// <summary>
		/// Uses its own writer starting at indent level 2 and writes only the partial codes for
		/// this side. The inner writer is disposed before the text is read.
		/// </summary>
		public string GetParialCodeText()
		{
			using (TextWriter writer = new StringWriter()) {
				using (IndentedTextWriter codeGen = new IndentedTextWriter(writer, TCodeTag.GetIndentStr(1))) {
					codeGen.Indent = 2;
					foreach (PartialCodeDefine item in Define.PartialCodes) {
						if (item.IsForClient == this.IsClient)
							item.WriteCodeSnippet(codeGen, this);
					}
				}
				return writer.ToString();
			}
		}

		/// <summary>
		/// Maps the class code to the context type name used in generated code. The server side has
		/// no mapping for Control, ControlType, Command or Form, so those codes, like any unlisted
		/// code, yield "(Error)".
		/// </summary>
		public string GetContextType()
		{
			if (IsClient) {
				switch (Define.ClassCode) {
					case Base.MDClassCode.Atom:
					case Base.MDClassCode.Field:
					case Base.MDClassCode.EntityField:
						return "MDField";
					case Base.MDClassCode.Table:
					case Base.MDClassCode.EntityTable:
						return "MDTable";
					case Base.MDClassCode.Entity:
						return "MDEntityClient";
					case Base.MDClassCode.Function:
					case Base.MDClassCode.FuncType:
						return "MDFunctionClient";
					case Base.MDClassCode.Control:
					case Base.MDClassCode.ControlType:
						return "IEditWrapper";
					case MDClassCode.Command:
						return "IBaseCommand";
					case MDClassCode.Form:
						return "IBaseMDForm";
				}
			}
			else {
				switch (Define.ClassCode) {
					case Base.MDClassCode.Atom:
					case Base.MDClassCode.Field:
					case Base.MDClassCode.EntityField:
						return "MDFieldAdapter";
					case Base.MDClassCode.Table:
					case Base.MDClassCode.EntityTable:
						return "MDTableAdapter";
					case Base.MDClassCode.Entity:
						return "MDEntityServer";
					case Base.MDClassCode.Function:
					case Base.MDClassCode.FuncType:
						return "MDFunctionAdapter";
				}
			}
			return "(Error)";
		}

		private AssemblyDefine GetAssembly()
		{
			if (IsClient) {
				return AssemblyDefine.GetByID(AppDefine.GetByID(Define.App_ID, true).ClientDll_ID, true);
			}
			else {
				return AssemblyDefine.GetByID(AppDefine.GetByID(Define.App_ID, true).ServerDll_ID, true);
			}
		}


		/// <summary>
		/// Each snippet is followed by three line breaks. For example, "A" and "B" give "A", three
		/// newlines, "B", three newlines.
		/// </summary>
		private static string ScriptTextByPartialClass(List<string> list)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string item in list) {
				sb.Append(item);
				sb.AppendLine();
				sb.AppendLine();
				sb.AppendLine();
			}
			return sb.ToString();
		}

		internal ScriptDefine CreateScript()
		{
			// Returns null when no class bodies were added. Otherwise the joined text is packaged
			// as C# with this context's names, assembly and reference list.
			if (this.CodeSnippetList.Count == 0)
				return null;
			string codKind = ScriptTextByPartialClass(this.CodeSnippetList);
			return new ScriptDefine(0, this.ClassType,
				Define.ID, this.ClassName, this.ClassTitle, Define.Name, TCodeType.CS, 0, codKind, 0, this.Assembly, this.FileName,
				(List<string>)null, this.RefList, (List<int>)null);
		}

		public void Dispose()
		{
			// The indented writer is disposed before the StringWriter it wraps.
			if (Writer != null)
				Writer.Dispose();
			if (_writer != null)
				_writer.Dispose();
		}

	}

}
