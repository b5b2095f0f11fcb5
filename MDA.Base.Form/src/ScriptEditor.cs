/*
 * Lets a table's calculated-field script be edited as C# in an external editor and read back.
 * DoEdit fills the Code_Region of two .cst templates and writes them as .cs files: one with a
 * property per field of Define, one with the script wrapped in a method returning DataType. After
 * the user confirms, it reads the region back from RowExprParam.cs, cuts out the expression or
 * method between marker comments, and rewrites member-style access into indexer style.
 * RemoveMarker and AddMarker are the two directions of that rewrite, each running three TStrTag
 * passes in the order context, Parent, Refs.
 */
using System;
using System.Text;
using System.IO;
using Welroren.MDA.Base;
using System.CodeDom.Compiler;
using System.CodeDom;

namespace Welroren.MDA.PlugIn
{
    public class ScriptEditor
    {
        /// <summary>
        /// Region name shared by both templates; EmbedCode and ExtractCode search for "#region "
        /// and "#endregion " followed by it.
        /// </summary>
        const string CodeMarker = "Code_Region";

        /// <summary>
        /// Comment lines around the whole generated method, used on read-back when no expression
        /// markers are found.
        /// </summary>
        const string MethedMark1 = "///Method:Start";
        const string MethedMark2 = "///Method:End";

        /// <summary>
        /// Pair around a single return expression; the end marker includes the statement's
        /// semicolon, so the semicolon is not part of what DoEdit extracts.
        /// </summary>
        const string ExprMark1 = "///Expression:Start";
        const string ExprMark2 = ";///Expression:End";

        /// <summary>
        /// Supplies the Fields that GetRecContext turns into properties.
        /// </summary>
        TableDefine _Define;

        public TableDefine Define
        {
            get { return _Define; }
            set { _Define = value; }
        }

        /// <summary>
        /// Both input and output of DoEdit: it is read to build the method and overwritten only
        /// when the edited text differs.
        /// </summary>
        string _Script;

        public string Script
        {
            get { return _Script; }
            set { _Script = value; }
        }

        /// <summary>
        /// Its enum member name is written verbatim as the generated method's return type.
        /// </summary>
        Utils.TDataType _DataType;

        public Utils.TDataType DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }
        
        public ScriptEditor(TableDefine define, string script, Utils.TDataType DataType)
        {
            _Define = define;
            _Script = script;
            _DataType = DataType;
        }

        /// <summary>
        /// Always reads the untouched fileName.cst and overwrites fileName.cs, so every edit starts
        /// from the template rather than from the previous output.
        /// </summary>
        static void EmbedCode(string fileName, string marker, string code)
        {
            string strTemplate = File.ReadAllText(fileName + ".cst", new System.Text.UTF8Encoding(true));

            string strResult = Utils.TStringHelper.Replace(strTemplate, "#region " + marker, "#endregion " + marker, code);

            File.WriteAllText(fileName + ".cs", strResult, new System.Text.UTF8Encoding(true));
        }

        /// <summary>
        /// Reads the edited .cs file, not the template, and returns the text between the region
        /// markers.
        /// </summary>
        static string ExtractCode(string fileName, string marker)
        {
            string strTemplate = File.ReadAllText(fileName + ".cs", new System.Text.UTF8Encoding(true));

            return Utils.TStringHelper.SubString(strTemplate, "#region " + marker, "#endregion " + marker);
        }

        /// <summary>
        /// Returns true only when the script really changed; a cancelled dialog or identical text
        /// returns false and leaves Script as it was.
        /// </summary>
        public bool DoEdit()
        {
            // The context file is written first because the method in RowExprParam takes a
            // MyRecContext parameter.
            EmbedCode(@"Scripts\Editor\MyRecContext", CodeMarker, GetRecContext());
            EmbedCode(@"Scripts\Editor\RowExprParam", CodeMarker, GetMethod());

            if (Core.MessageService.ShowYesNoCancle("Please editor the scriptor in virtual studio and click yes to save") != 1)
                return false;

            string strResult = ExtractCode(@"Scripts\Editor\RowExprParam", CodeMarker);

            // The expression markers are tried first; if nothing lies between them, the whole
            // method is taken, braces included, so a script written as a full body is kept in that
            // form.
            string tmp = Utils.TStringHelper.SubString(strResult, ExprMark1, ExprMark2);

            if (string.IsNullOrEmpty(tmp))
                tmp = Utils.TStringHelper.SubString(strResult, MethedMark1, MethedMark2);

            // Turns member form back into indexer form, so the saved script is compared with
            // Script in the form Script is stored in.
            tmp = AddMarker(tmp);

            if (tmp == Script)
                return false;

            Script = tmp;

            return true;
        }

        /// <summary>
        /// Each pass gives TStrTag a start and end tag; its GettingVar handler builds the
        /// replacement text e.Value from the captured e.Name. Data carries this instance to the
        /// static handlers.
        /// </summary>
        string RemoveMarker( string code )
        {
            code = TrimLines(code, 2);

            //Context["Ao"].Ao_01
            Utils.TStrTag tag = new Utils.TStrTag("context[\"", "\"].");
            tag.Data = this;
            tag.GettingVar += new EventHandler<Utils.TStrTagArgs>(RemoveMarker_GettVar1);
            code = tag.Exec(code);
            
            //Context["Ao"].Parent["Units"].Unit.Unit_07
            tag = new Utils.TStrTag(".Parent[\"", "\"].");
            tag.Data = this;
            tag.GettingVar += new EventHandler<Utils.TStrTagArgs>(RemoveMarker_GettVar2);
            code = tag.Exec(code);
            
            //Context["Ao"].Parent["Units"].Parent["Facility"].Refs["Datas"].Sample_At.Sample_At_08
            tag = new Utils.TStrTag(".Refs[\"", "\"].");
            tag.Data = this;
            tag.GettingVar += new EventHandler<Utils.TStrTagArgs>(RemoveMarker_GettVar3);
            code = tag.Exec(code);
            
            return code;
        }
        
        /// <summary>
        /// For a captured name Ao the replacement is context.Ao., member form in place of the
        /// indexer.
        /// </summary>
        static void RemoveMarker_GettVar1(object sender, Utils.TStrTagArgs e)
        {
            ScriptEditor SE = ((sender as Utils.TStrTag).Data as ScriptEditor);

            //Context."Ao".
            e.Value = string.Format("context.{0}.", e.Name);
        }

        static void RemoveMarker_GettVar2(object sender, Utils.TStrTagArgs e)
        {
            ScriptEditor SE = ((sender as Utils.TStrTag).Data as ScriptEditor);

            //Parent."Units".
            e.Value = string.Format(".Parent.{0}.", e.Name);
        }

        static void RemoveMarker_GettVar3(object sender, Utils.TStrTagArgs e)
        {
            ScriptEditor SE = ((sender as Utils.TStrTag).Data as ScriptEditor);

            e.Value = string.Format(".Refs.{0}.", e.Name);
        }

        /// <summary>
        /// Inverse of RemoveMarker: for example context.Ao.Ao_01 becomes context["Ao"].Ao_01 in the
        /// first pass. Trimming two tab levels first keeps the layout of the saved script
        /// independent of the generated file's indentation.
        /// </summary>
        string AddMarker(string code)
        {
            code = TrimLines(code, 2);

            Utils.TStrTag tag = new Utils.TStrTag("context.", ".");//Context."Ao".Ao_01
            tag.Data = this;
            tag.GettingVar += new EventHandler<Utils.TStrTagArgs>(UncloseCode_GettVar1);
            code = tag.Exec(code);

            tag = new Utils.TStrTag(".Parent.", ".");//Context["Ao"].Parent."Units".Unit.Unit_07
            tag.Data = this;
            tag.GettingVar += new EventHandler<Utils.TStrTagArgs>(UncloseCode_GettVar2);
            code = tag.Exec(code);

            tag = new Utils.TStrTag(".Refs.", ".");//".Refs["Datas"].Sample_At.Sample_At_08"
            tag.Data = this;
            tag.GettingVar += new EventHandler<Utils.TStrTagArgs>(UncloseCode_GettVar3);
            code = tag.Exec(code);

            return code;
        }

        /// <summary>
        /// For Ao the replacement is context["Ao"]., restoring the indexer around the captured
        /// name.
        /// </summary>
        static void UncloseCode_GettVar1(object sender, Utils.TStrTagArgs e)
        {
            ScriptEditor SE = ((sender as Utils.TStrTag).Data as ScriptEditor);

            //Context["Ao"].
            e.Value = string.Format("context[\"{0}\"].", e.Name);
        }

        /// <summary>
        /// Same rewrite for a Parent step: .Parent.Units. becomes .Parent["Units"].
        /// </summary>
        static void UncloseCode_GettVar2(object sender, Utils.TStrTagArgs e)
        {
            ScriptEditor SE = ((sender as Utils.TStrTag).Data as ScriptEditor);

            //Parent["Units"].Unit.Unit_07
            e.Value = string.Format(".Parent[\"{0}\"].", e.Name);
        }

        /// <summary>
        /// Same rewrite for a Refs step: .Refs.Datas. becomes .Refs["Datas"].
        /// </summary>
        static void UncloseCode_GettVar3(object sender, Utils.TStrTagArgs e)
        {
            ScriptEditor SE = ((sender as Utils.TStrTag).Data as ScriptEditor);

            //Context["Ao"].Parent["Units"].Parent["Facility"].Refs["Datas"].Sample_At.Sample_At_08
            e.Value = string.Format(".Refs[\"{0}\"].", e.Name);
        }

        /// <summary>
        /// Normalises script text line by line: outer spaces, backslashes and line breaks are cut,
        /// trailing tabs removed, blank lines dropped, then at most leadtable leading tabs are
        /// stripped. For example "\t\t\treturn x; " with leadtable 2 becomes "\treturn x;".
        /// </summary>
        public static string TrimLines(string s, int leadtable)
        {
            StringWriter Result = new StringWriter();

            using (StringReader reader = new StringReader(s))
            {
                while (true)
                {
                    string L = reader.ReadLine();

                    if (L == null) break;

                    // Tab is not in the first Trim set, so leading tabs survive here and are
                    // counted by the loop below.
                    L = L.Trim('\r', '\n', '\\', ' ').TrimEnd('\t');

                    if (L == string.Empty)
                        continue;

                    int level = 0;
                    for (; level < leadtable; level++)
                    {
                        if (L.Length < level) break;
                        if (L[level] != '\t') break;
                    }

                    L = L.Substring(level);

                    if (L != string.Empty) Result.WriteLine(L);
                }
            }

            return Result.ToString();
        }

        /// <summary>
        /// Builds the Code_Region text for RowExprParam: a ScriptionHere method between the method
        /// markers. A script starting with '{' is treated as a complete body; any other script is
        /// treated as an expression after return and the expression start marker, with an empty
        /// script giving null.
        /// </summary>
        string GetMethod()
        {
            using (TextWriter tw = new StringWriter())
            {
                using (IndentedTextWriter iw = new IndentedTextWriter(tw))
                {
                    iw.Indent += 1;
                    iw.Indent += 1;

                    iw.Write("#region ");
                    iw.WriteLine(CodeMarker);
                        
                        // The return type comes from GetReturnType, so DataType decides what the
                        // external compiler checks the script against.
                        iw.WriteLine("private {0} ScriptionHere(object sender, MyRecContext context)", GetReturnType());
                        iw.WriteLine(MethedMark1); {

                            if (!string.IsNullOrEmpty(Script) && Script[0] == '{')
                            {
                                WriteString(iw, RemoveMarker(Script));
                            }
                            else
                            {
                                iw.WriteLine("{"); {
                                    iw.Indent += 1;
                                    
                                    iw.Write("return ");
                                    iw.WriteLine(ExprMark1); {
                                        if (string.IsNullOrEmpty(Script))
                                            iw.WriteLine("null");
                                        else
                                            WriteString(iw, RemoveMarker(Script));
                                    }
                                    iw.WriteLine(ExprMark2);

                                    iw.Indent -= 1;
                                } iw.WriteLine("}");
                            }
                        
                        }iw.WriteLine(MethedMark2);

                    iw.Write("#endregion ");
                    iw.WriteLine(CodeMarker);

                    iw.Indent -= 1;
                }

                return tw.ToString();
            }
        }

        /// <summary>
        /// Lines are trimmed and blank ones skipped so that IndentedTextWriter applies only its own
        /// current indent to each written line.
        /// </summary>
        static void WriteString(IndentedTextWriter iw, string str)
        {
            using (StringReader sr = new StringReader(str))
            {
                while (true)
                {
                    string s = sr.ReadLine();

                    if (s == null) break;

                    s = s.Trim('\t', ' ', '\n');

                    if (s != string.Empty)
                        iw.WriteLine(s);
                }
            }
        }

        string GetReturnType()
        {
            return DataType.ToString();
        }

        /// <summary>
        /// Builds the Code_Region text for MyRecContext: for each field, a summary with the table
        /// and field titles and names, and a RecField property named after Field_Name whose getter
        /// indexes this by the same name, so the script can use fields as members.
        /// </summary>
        string GetRecContext()
        {
            using (TextWriter tw = new StringWriter())
            {
                using (IndentedTextWriter iw = new IndentedTextWriter(tw))
                {
                    // Two indent levels prefix every line of the region with two copies of the
                    // writer's tab string.
                    iw.Indent += 1;
                    iw.Indent += 1;

                    iw.Write("#region ");
                    iw.WriteLine(CodeMarker);
                        foreach (FieldDefine item in Define.Fields)
                        {
                            iw.WriteLine("/// <summary>");
                            iw.Write("/// ");
                            iw.Write(string.Format("{0}.{1} ({2}.{3})", item.Table.Title, item.Title, item.Table.Name, item.Name));
                            iw.WriteLine("/// </summary>");
                            iw.WriteLine("public RecField {0} {{get {{ return this[\"{0}\"]; }}}}", item.Field_Name);
                        }
                    iw.Write("#endregion ");
                    iw.WriteLine(CodeMarker);

                    iw.Indent -= 1;
                    iw.Indent -= 1;
                }

                return tw.ToString();
            }
        }
    }
}
