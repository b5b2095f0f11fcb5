/*
 * Generates the C# source text that creates, configures and registers metadata plugins, writing it
 * through e.Writer. Each internal Create*Code entry point first checks whether any plugin in
 * e.Define.PluginList works on the current side (client or server). If one does, it adds the
 * needed assembly names to e.RefList and opens a brace block. It then walks the plugin list once
 * per owner kind and sets e.Current before each Create_OnLoadPlugins call, because that method and
 * everything below it read the plugin from e.Current. Parameter values become literals, ConstExpr
 * or BaseExpr constructions, or EventExpr/EventTemplate wrappers; inline expression text is
 * translated into private methods collected in e.ExprList.
 */
using Welroren.MDA.Base;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// Holds no state of its own except the generated variable names; all working state travels in
    /// the ScriptCompileContext argument, chiefly e.Current, e.Writer, e.ExprList and e.RefList.
    /// </summary>
    public static class PluginHelper
    {
        /// <summary>
        /// 构建参数绑定代码
        /// </summary>
        private static string CreateParamCode(ScriptCompileContext e, string ownerName, bool IsClient)
        {
            //对参数进行排序后绑定
            e.Current.Params.Sort(ParamSort);
            // The sort above reorders e.Current.Params in place, by the definition's Param_No and
            // then by ArrayIndex, so array elements are emitted in index order.
            List<string> ParList = new List<string>(e.Current.Params.Count);
            string code;
            // Iterates the plugin type's parameter definitions rather than the stored values; each
            // definition that passes the side filter yields at most one argument fragment.
            foreach (var paramtype in e.Current.Define.Params)
            {
                // A definition flagged for both sides passes on either side; one flagged for
                // neither is never emitted.
                if (IsClient && !paramtype.IsForClient)
                    continue;
                if (!IsClient && !paramtype.IsForServer)
                    continue;

                code = CreateParamAssignCode(e, paramtype, e.Current.Params, ownerName);
                if (!string.IsNullOrEmpty(code))
                    ParList.Add(code);
            }
            // The argument fragments are combined by Merge with a comma separator, in definition
            // order.
            return ParList.Merge(",");
        }

        /// <summary>
        /// 构建对参数绑定的代码
        /// </summary>
        private static string CreateParamAssignCode(ScriptCompileContext e, PluginTypeParamDefine ParamType, List<PluginParamDefine> ParamList, string ownerName)
        {
            // Array parameters gather every stored value whose PluginTypeParam_ID matches the
            // definition into one array-creation expression.
            if (ParamType.IsArray)
            {
                //数组
                List<String> PMList = new List<string>();
                foreach (var param in ParamList)
                {
                    if (param.PluginTypeParam_ID != ParamType.ID)
                        continue;
                    if (param.Parent_ID == 0)//Parent=0的为Dummy
                        continue;
                    PMList.Add(GetParamCode(e, ParamType, param, ownerName));
                }
                string typeName;
                switch (ParamType.Type.Expr_Code)
                {
                    case ExprCode.Expr:
                    case ExprCode.Template:
                        // Expression and template element types are wrapped as IExpr<result type,
                        // short context type name>; other kinds use the plain type text.
                        typeName = string.Format("IExpr<{0},{1}>", ParamType.Type.GetTypeText(), ParamType.GetContextType().Name);
                        break;
                    default:
                        typeName = ParamType.Type.GetTypeText();
                        break;
                }
                // The tripled braces are format escapes around placeholder 1: typeName "int" and
                // elements "1,2" give "new int[] {1,2} ".
                return string.Format("new {0}[] {{{1}}} ", typeName, PMList.Merge(","));
            }
            else
            {
                //单个
                foreach (var param in ParamList)
                {
                    // For a scalar parameter only the first matching stored value is used.
                    if (param.PluginTypeParam_ID != ParamType.ID)
                        continue;
                    return GetParamCode(e, ParamType, param, ownerName);
                }
                // With no matching value the argument is the literal text null in the generated
                // call.
                return "null";
            }
        }



        /// <summary>
        /// Writes an Owner assignment followed by one property assignment per side-matching
        /// parameter definition onto the generated variable VarName; e.Current must already hold
        /// the plugin being emitted.
        /// </summary>
        private static void CreateParams(ScriptCompileContext e, string VarName, string ownerName, bool IsClient)
        {
            // Example: VarName "PI__12" and owner "sender" produce "PI__12.Owner = sender;".
            e.Writer.WriteLine(string.Format("{0}.Owner = {1};", VarName, ownerName));
            foreach (var paramtype in e.Current.Define.Params)
            {
                if (IsClient && !paramtype.IsForClient)
                    continue;
                if (!IsClient && !paramtype.IsForServer)
                    continue;
                CreateParamAssignCode(e, VarName, paramtype, e.Current.Params, ownerName);
            }
        }


        /// <summary>
        /// 将指定的参数，对应属性设置为参数值
        /// </summary>
        /// <param name="e"></param>
        /// <param name="VarName"></param>
        /// <param name="pd"></param>
        private static void CreateParamAssignCode(ScriptCompileContext e, string VarName, PluginTypeParamDefine pd, List<PluginParamDefine> plist, string ownerName)
        {
            // varValue stays null when nothing matches, and then no assignment line is written, so
            // the property keeps whatever the constructor or Build left in it.
            string varValue = null;
            if (pd.IsArray)
            {
                //数组
                List<String> PMList = new List<string>();
                foreach (var param in plist)
                {
                    if (param.PluginTypeParam_ID != pd.ID)
                        continue;
                    if (param.Parent_ID == 0)//Parent=0的为Dummy
                        continue;
                    PMList.Add(GetParamCode(e, pd, param, ownerName));
                }
                string typeName;
                switch (pd.Type.Expr_Code)
                {
                    case ExprCode.Expr:
                    case ExprCode.Template:
                        typeName = string.Format("IExpr<{0},{1}>", pd.Type.GetTypeText(), pd.GetContextType().Name);
                        break;
                    default:
                        typeName = pd.Type.GetTypeText();
                        break;
                }
                // Same array-creation text as the expression-returning overload, for example "new
                // int[] {1,2} ".
                varValue = string.Format("new {0}[] {{{1}}} ", typeName, PMList.Merge(","));
            }
            else
            {
                //单个
                foreach (var param in plist)
                {
                    // Unlike the other overload this loop does not stop at the first match, so
                    // when several scalar values match, the last one that is not skipped wins.
                    if (param.PluginTypeParam_ID != pd.ID)
                        continue;
                    if (param.IsConstValue && string.IsNullOrEmpty(param.ParamValue) && param.ParamExpr_ID == 0)
                        continue;//常量且无表达式，则隐藏，否则仍然需要输出，比如SQL语句
                    // A skipped constant leaves varValue null, so no assignment line is produced
                    // for it.
                    varValue = GetParamCode(e, pd, param, ownerName);
                }
            }
            // The line takes the form "PI__12.Name = value;" using the definition's Name as the
            // property.
            if (!string.IsNullOrEmpty(varValue))
                e.Writer.WriteLine("{0}.{1} = {2};", VarName, pd.Name, varValue);
        }

        /// <summary>
        /// Comparison for the parameter sort: values of different definitions are ordered by
        /// Param_No, values of the same definition by ArrayIndex. Example: Param_No 3 against 1
        /// returns 2, so the first value sorts after the second.
        /// </summary>
        private static int ParamSort(PluginParamDefine p1, PluginParamDefine p2)
        {
            if (p1.PluginTypeParam_ID != p2.PluginTypeParam_ID)
                return p1.Define.Param_No - p2.Define.Param_No;
            else
                return p1.ArrayIndex - p2.ArrayIndex;
        }

        /// <summary>
        /// Renders one stored parameter value as C# text in one of three ways: a reference to a
        /// stored expression when ParamExpr_ID is set, a constant when IsConstValue is true, or
        /// otherwise inline expression text compiled into a private method.
        /// </summary>
        private static string GetParamCode(ScriptCompileContext e, PluginTypeParamDefine ParamType, PluginParamDefine Param, string ownerName)
        {
            string value;
            if (Param.ParamExpr_ID != 0)
            {
                // Placeholders are reordered: ID 15, type "int" and context type X give
                // "BaseExpr<int,X>.Construct(15)".
                var exprCode = string.Format("BaseExpr<{1},{2}>.Construct({0})", Param.ParamExpr_ID, ParamType.Type.GetTypeText(), ParamType.GetContextType());
                // Value-kind parameters are evaluated on the spot, so the generated text needs a
                // variable named sender in scope and passes ownerName as the second argument.
                if (ParamType.Type.Expr_Code == ExprCode.Value)
                    return string.Format("{0}.GetValue(sender,{1})", exprCode, ownerName);
                else
                    return exprCode;
            }
            else
            {
                // ParamValue must be non-null here, since Trim on null throws.
                value = Param.ParamValue.Trim();
                bool constV = Param.IsConstValue;
                if (constV)
                { 
                    //常量处理：
                    //如果常量中包括枚举名，则输出枚举编码
                    if (ParamType.Enum != null)
                        value = EnumHelper.Current.ValueToCode(ParamType.Enum, value);
                    else if (ParamType.Type.ResultType_ID == 201)
                    {
                        //如果字符串缺少引号则改为字符串，这样就可以直接输入字符串常量代码
                        if (value.Length > 0 && value[0] != '"' && value != "null")
                            value = "@\"" + value + "\"";
                        else if (value.Length == 0)
                            value = "string.Empty";
                    }

                    // After this normalisation the expression kind decides whether the constant is
                    // used bare or wrapped in ConstExpr.
                    switch (ParamType.Type.Expr_Code)
                    {
                        case ExprCode.Value:
                            return value;//不是表达式类型，则输出值
                        case ExprCode.Expr:
                            if (!string.IsNullOrEmpty(value))
                                return string.Format("new ConstExpr<{1},{2}>({0})", value, ParamType.Type.GetTypeText(), ParamType.GetContextType());
                            // The format string has no placeholders, so the extra arguments are
                            // ignored and the result is just null.
                            return string.Format("null", value, ParamType.Type.GetTypeText(), ParamType.GetContextType());
                        case ExprCode.Template:
                            if (!string.IsNullOrEmpty(value))
                                return string.Format("new ConstExpr<{1},{2}>({0})", value, ParamType.Type.GetTypeText(), ParamType.GetContextType());
                            return string.Format("null", value, ParamType.Type.GetTypeText(), ParamType.GetContextType());
                        default:
                            return value;
                    }
                }
                else
                {
                    // Non-constant values are expression source text: Create_Expression translates
                    // it into a private method named __DD plus the PluginParam_id, and the
                    // returned wrapper refers to that method.
                    string exprDefine1;
                    string expr;
                    switch (ParamType.Type.Expr_Code)
                    {
                        case ExprCode.Value:
                            // Example: type "int" and PluginParam_id 42 give the declaration "int
                            // __DD42".
                            exprDefine1 = string.Format("{0} {1}{2}", ParamType.Type.GetTypeText(), "__DD", Param.PluginParam_id);
                            expr = Create_Expression(e,ParamType, Param, exprDefine1);
                            // Produces for example new
                            // EventExpr<int,X>(__DD42,"f1,f2").GetValue(sender,owner), where the
                            // quoted text is the list of API names that the translator reported as
                            // used.
                            return string.Format("new EventExpr<{0},{1}>({2}{3},\"{4}\").GetValue(sender,{5})", ParamType.Type.GetTypeText ()
                                ,ParamType.GetContextType(), "__DD", Param.PluginParam_id,
                                expr, ownerName);
                        case ExprCode.Expr:
                            //声明为IExpr类型
                            exprDefine1 = string.Format("{0} {1}{2}", ParamType.Type.GetTypeText(), "__DD", Param.PluginParam_id);
                            expr = Create_Expression(e,ParamType, Param, exprDefine1); ;
                            return string.Format(
                                "new EventExpr<{0},{1}>({2}{3},\"{4}\")", ParamType.Type.GetTypeText()
                                , ParamType.GetContextType(), "__DD", Param.PluginParam_id, expr);
                        case ExprCode.Template:
                            // Templates return nothing, so the method is declared void and wrapped
                            // in EventTemplate with only the context type.
                            exprDefine1 = string.Format("void {0}{1}", "__DD", Param.PluginParam_id);
                            expr = Create_Expression(e,ParamType, Param, exprDefine1);
                            return string.Format(
                                "new EventTemplate<{0}>({1}{2},\"{3}\")"
                                , ParamType.GetContextType(), "__DD", Param.PluginParam_id,
                                expr);
                        default:
                            // Any other kind passes the trimmed text through unchanged as C# code.
                            return value;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the signature of the private method for one inline parameter, translates the
        /// parameter text into its body with MDTranslator, and stores the result in e.ExprList
        /// under exprDefine1. It returns the comma-joined API names used by the body, or empty text
        /// when the kind produces no method.
        /// </summary>
        private static string Create_Expression(ScriptCompileContext e, PluginTypeParamDefine ParamType, PluginParamDefine Param, string exprDefine1)
        {
            MDTranslator translator;
            string exprDefine;
            switch (ParamType.Type.Expr_Code)
            {
                case ExprCode.Value:
                    translator = new MDTranslator(TCodeType.Expression,ParamType.GetContextType(), Param.PluginParam_id);
                    // Example: "int __DD42" with context X gives "private int __DD42(object
                    // sender,X e)"; templates also receive a TextWriter named Response.
                    exprDefine = string.Format("private {0}(object sender,{1} e)", exprDefine1, ParamType.GetContextType().Name);
                    break;
                case ExprCode.Expr:
                    translator = new MDTranslator(TCodeType.Expression,ParamType.GetContextType(), Param.PluginParam_id);
                    exprDefine = string.Format("private {0}(object sender,{1} e)", exprDefine1, ParamType.GetContextType().Name);
                    break;
                case ExprCode.Template:
                    translator = new MDTranslator(TCodeType.Template,ParamType.GetContextType(), Param.PluginParam_id);
                    exprDefine = string.Format("private {0}(object sender,{1} e, TextWriter Response)", exprDefine1, ParamType.GetContextType().Name);
                    break;
                default:
                    // Kinds other than Value, Expr and Template add nothing to e.ExprList.
                    return string.Empty;
            }
            List<string> usedFunc = new List<string>();//本函数使用的API语句
            if (ParamType.Type.Expr_Code != ExprCode.CodeSnippet)
            {

                string code1 = "// Owner = {0}.{1} Param ={2}.{3}";
                // Builds a header comment that names owner class code, owner name, plugin name and
                // parameter name, then places it on the line before the signature.
                code1 = string.Format(code1, e.Current.MDClass_Code, e.Current.Owner_Name, e.Current.Define.Name, ParamType.Name);

                exprDefine = code1 + "\r\n\t\t" + exprDefine;

                // The debugger break is injected into the translated body only for parameters
                // marked for debugging while the application is in design mode.
                if (e.Current.IsDebugParam && AppEnv.IsDesigning)
                {
                    translator.PreText = string.Format("if (CanDebug({0})) //of {0}\r\n\t\t\t\tSystem.Diagnostics.Debugger.Break();", e.Current.Debugger_ID);
                }
                // usedFunc is passed by reference and filled by the translator with the API names
                // that the body calls.
                var content = translator.Translate(exprDefine, Param.ParamValue, ref usedFunc);
                // The key is the declaration text such as "int __DD42", which contains the
                // parameter ID, so different parameters get different keys.
                e.ExprList.Add(exprDefine1, content);
                return usedFunc.Merge(',');
            }
            else
            {
                //代码段不对表达式进行集中处理
                return string.Empty;
            }
        }

        /// <summary>
        /// 是否有处理操作
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private static bool IsHandling(ScriptCompileContext e)
        {
            // Returns true as soon as any plugin of any owner kind handles the current side; entry
            // points use it to write nothing at all, not even the brace block or assembly
            // references, when none does.
            foreach (var pd in e.Define.PluginList)
            {
                if (pd.Define.IsHandling(e.IsClient))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Names of the generated locals that hold the current owner object; each is declared at
        /// most once per generated block on first use and then reassigned for every later owner.
        /// </summary>
        private static string TableVar = "__Table";
        private static string FieldVar = "__Field";
        private static string FuncVar = "__Func";
        private static string ControlVar = "__EditItem";
        private static string CommandVar = "__Command";

        /// <summary>
        /// 加载指定类别的设计插件
        /// </summary>
        /// <param name="ownerName">宿主变量名</param>
        /// <param name="isClient">加载到客户端还是服务器端</param>
        private static void Create_OnLoadPlugins(ScriptCompileContext e, string ownerName, bool isClient, string ownerTitle)
        {
            // Plugins that do not work on this side produce no output, not even their header
            // comments.
            if (!e.Current.Define.IsHandling(isClient))
                return;

            if (!string.IsNullOrEmpty(ownerTitle))
                e.Writer.WriteLine(string.Format("// Owner  = {0}", ownerTitle));

            // Placeholder order is name, instance ID, title, definition ID, so the header reads
            // Name(defID) Title (Plugin_ID=id).
            e.Writer.WriteLine(string.Format("// Plugin = {0}({3}) {2} (Plugin_ID={1}) ", e.Current.Define.Name, e.Current.ID, e.Current.Define.Title, e.Current.Define.ID));
            e.Writer.WriteLine(string.Format("// Descr  = {0}", e.Current.Plugin_Title));
            string pluginName;
            // The class to instantiate depends on the side, so a plugin may use different client
            // and server classes.
            if (isClient)
                pluginName = e.Current.Define.ClientClass.ClassFullName;
            else
                pluginName = e.Current.Define.ServerClass.ClassFullName;
            if (e.Current.IsDebug && AppEnv.IsDesigning)
            {
                e.Writer.WriteLine(string.Format("if (CanDebug({0})) //of {0}", e.Current.Debugger_ID));
                e.Writer.Indent++;
                e.Writer.WriteLine("System.Diagnostics.Debugger.Break();");
                e.Writer.Indent--;
            }
            // The whole plugin block is guarded so the generated code skips the plugin when the
            // owner lookup returned null.
            e.Writer.WriteLine(string.Format("if({0} != null)", ownerName));
            e.Writer.WriteLine("{");
            e.Writer.Indent++;
            // Uses the absolute ID so the identifier stays valid for negative IDs: ID -7 gives
            // PI__7.
            string plugName = String.Format("PI__{0}", e.Current.ID >= 0 ? e.Current.ID : -e.Current.ID);
            // Writes the declaration start without a line break; the next line completes it with
            // either a constructor call or a Build call.
            e.Writer.Write("{0} {1} = ", pluginName, plugName);
            if (!e.Current.IsStaticBuild) //非静态插件
            {
                // Non-static plugins are constructed with the owner, configured, and then
                // registered on the owner.
                e.Writer.WriteLine(string.Format("new {1}({0});", ownerName, pluginName));
                CreateParams(e, plugName, ownerName, isClient);

                // Registration passes Seq_No and a member of PluginSocketReplaceCode named by
                // Replace_Code.
                e.Writer.WriteLine(string.Format("{0}.AddPlugin({1}, {2}, PluginSocketReplaceCode.{3});", ownerName, e.Current.Seq_No, plugName, e.Current.Replace_Code));
            }
            else
            {
                // Static plugins come from the class's Build method, and the generated code checks
                // the result for null before configuring and registering it.
                e.Writer.WriteLine(string.Format("{1}.Build({0});", ownerName, pluginName));
                e.Writer.WriteLine(string.Format("if ({0}!=null)", plugName));
                e.Writer.WriteLine("{");
                e.Writer.Indent++;
                //构建参数
                CreateParams(e, plugName, ownerName, isClient);
                e.Writer.WriteLine(string.Format("{0}.AddPlugin({1}, {2}, PluginSocketReplaceCode.{3});", ownerName, e.Current.Seq_No, plugName, e.Current.Replace_Code));
                e.Writer.Indent--;
                e.Writer.WriteLine("}");
            }
            // Restores the indent raised when the null-guard block was opened, keeping writer
            // indentation balanced.
            e.Writer.Indent--;
            e.Writer.WriteLine("}");
        }

        /// <summary>
        /// Opens the generated block and raises the indent by two levels; every entry point lowers
        /// it by two and closes the brace, so the two must stay paired. The line it writes is a
        /// comment in the generated code.
        /// </summary>
        private static void WriteStartLine(ScriptCompileContext e)
        {
            e.Writer.WriteLine("{");
            e.Writer.Indent++;
            e.Writer.Indent++;
            e.Writer.WriteLine("//this.Const = new {0}Define(sender);", SocketDefineHelper.GetSocketClassName(e.Define, e.IsClient));
        }

        /// <summary>
        /// Emits plugin code for Atom owners; each plugin is attached directly to sender.
        /// </summary>
        internal static void CreateAtomCode(ScriptCompileContext e)
        {
            if (!IsHandling(e))
                return;
            // References are added for every plugin in the list, whatever its owner kind.
            RefAssembly(e);

            WriteStartLine(e);

            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.Atom)
                    continue;
                // e.Current must be set before Create_OnLoadPlugins, which reads the plugin from
                // it.
                e.Current = aplugin;
                if (aplugin.Define.IsHandling(e.IsClient))
                    Create_OnLoadPlugins(e, "sender", e.IsClient, string.Format("Atom:{0}", aplugin.Owner_Name));
            }
            e.Writer.Indent--;
            e.Writer.Indent--;
            e.Writer.WriteLine("}");
        }

        /// <summary>
        /// Same pattern as the Atom entry point, for FuncType owners attached to sender.
        /// </summary>
        internal static void CreateFuncTypeCode(ScriptCompileContext e)
        {
            if (!IsHandling(e))
                return;
            RefAssembly(e);
            WriteStartLine(e);
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.FuncType)
                    continue;
                e.Current = aplugin;
                if (aplugin.Define.IsHandling(e.IsClient))
                    Create_OnLoadPlugins(e, "sender", e.IsClient, string.Format("FuncType:{0}", aplugin.Owner_Name));
            }
            e.Writer.Indent--;
            e.Writer.Indent--;
            e.Writer.WriteLine("}");
        }

        /// <summary>
        /// Emits table-level plugins on sender first, then field-level plugins, each on a field
        /// looked up by interface name.
        /// </summary>
        internal static void CreateTableCode(ScriptCompileContext e)
        {
            if (!IsHandling(e))
                return;
            RefAssembly(e);
            WriteStartLine(e);
            //数据结构级插件
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.Table)
                    continue;
                e.Current = aplugin;
                if (aplugin.Define.IsHandling(e.IsClient))
                    Create_OnLoadPlugins(e, "sender", e.IsClient, aplugin.Owner_Name);
            }
            //字段级插件
            bool HasFieldVar = false;
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.Field)
                    continue;
                e.Current = aplugin;
                if (!aplugin.Define.IsHandling(e.IsClient))
                    continue;
                // The field variable is declared lazily, so a table without field plugins gets no
                // unused local; its type depends on the side, for example "MDFieldAdapter __Field
                // = null;".
                if (!HasFieldVar)
                {
                    if (e.IsClient)
                        e.Writer.Write("MDField");
                    else
                        e.Writer.Write("MDFieldAdapter");
                    e.Writer.Write(" ");
                    e.Writer.Write(FieldVar);
                    e.Writer.WriteLine(" = null;");
                    HasFieldVar = true;
                }

                // The generated lookup reads this.HostName, so the generated class must provide
                // that member.
                e.Writer.WriteLine(string.Format("{1} = sender.GetFieldByInterface(this.HostName,\"{0}\",true);", aplugin.Owner_Name, FieldVar));
                Create_OnLoadPlugins(e, FieldVar, e.IsClient, string.Format("Field:{0}", string.Format("Table:{0}", aplugin.Owner_Name)));
            }
            e.Writer.Indent--;
            e.Writer.Indent--;
            e.Writer.WriteLine("}");
        }

        /// <summary>
        /// Emits four passes over the same plugin list: entity plugins on sender, then function,
        /// entity-table and entity-field plugins, each on a looked-up owner.
        /// </summary>
        internal static void CreateEntityCode(ScriptCompileContext e)
        {
            if (!IsHandling(e))
                return;

            RefAssembly(e);
            WriteStartLine(e);
            //数据集
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.Entity)
                    continue;
                e.Current = aplugin;
                if (aplugin.Define.IsHandling(e.IsClient))
                {
                    Create_OnLoadPlugins(e, "sender", e.IsClient, string.Format("Entity:{0}", aplugin.Owner_Name));
                }
            }
            //触发器
            bool HasFuncVar = false;
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.Function)
                    continue;
                e.Current = aplugin;
                if (!aplugin.Define.IsHandling(e.IsClient))
                    continue;
                // Plugins whose owner is inactive are skipped before any declaration or lookup is
                // written.
                if (!aplugin.OwnerIsActive)
                    continue;
                //构建方法的控制器
                if (!HasFuncVar)
                {
                    if (e.IsClient)
                        e.Writer.Write("MDFunctionClient");
                    else
                        e.Writer.Write("MDFunctionAdapter");
                    e.Writer.Write(" ");
                    e.Writer.Write(FuncVar);
                    e.Writer.WriteLine(" = null;");
                    HasFuncVar = true;
                }
                //方法绑定
                e.Writer.WriteLine(string.Format("{1} = sender.Funcs[\"{0}\", true];", aplugin.Owner_Name, FuncVar));
                Create_OnLoadPlugins(e, FuncVar, e.IsClient, string.Format("Func:{0}", aplugin.Owner_Name));
            }
            //数据表加载器
            bool HasTableVar = false;
            // Table plugins reuse one __Table local, reassigned per plugin from sender.GetTable.
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.EntityTable)
                    continue;
                if (!aplugin.Define.IsHandling(e.IsClient))
                    continue;
                if (!aplugin.OwnerIsActive)
                    continue;
                e.Current = aplugin;
                if (!HasTableVar)
                {
                    if (e.IsClient)
                        e.Writer.Write("MDTable");
                    else
                        e.Writer.Write("MDTableAdapter");
                    e.Writer.Write(" ");
                    e.Writer.Write(TableVar);
                    e.Writer.WriteLine(" = null;");
                    HasTableVar = true;
                }
                e.Writer.WriteLine(string.Format("{1} = sender.GetTable(\"{0}\",true);", aplugin.Owner_Name, TableVar));
                Create_OnLoadPlugins(e, TableVar, e.IsClient, string.Format("Table:{0}", aplugin.Owner_Name));

            }
            //字段加载器
            bool HasFieldVar = false;
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.EntityField)
                    continue;
                if (!aplugin.Define.IsHandling(e.IsClient))
                    continue;
                if (!aplugin.OwnerIsActive)
                    continue;
                e.Current = aplugin;
                // The field pass may also need to declare __Table, because fields are reached
                // through their table; the HasTableVar flag shared with the previous pass keeps it
                // declared once.
                if (!HasTableVar)
                {
                    if (e.IsClient)
                        e.Writer.Write("MDTable");
                    else
                        e.Writer.Write("MDTableAdapter");
                    e.Writer.Write(" ");
                    e.Writer.Write(TableVar);
                    e.Writer.WriteLine(" = null;");
                    HasTableVar = true;
                }
                if (!HasFieldVar)
                {
                    if (e.IsClient)
                        e.Writer.Write("MDField");
                    else
                        e.Writer.Write("MDFieldAdapter");
                    e.Writer.Write(" ");
                    e.Writer.Write(FieldVar);
                    e.Writer.WriteLine(" = null;");
                    HasFieldVar = true;
                }
                // Example: parent Orders and owner Id give __Table =
                // sender.GetTable("Orders",true); then __Field = __Table.GetField("Id",true);.
                e.Writer.WriteLine(string.Format("{1} = sender.GetTable(\"{0}\",true);", aplugin.Parent_Name, TableVar));
                e.Writer.WriteLine(string.Format("{1} = {2}.GetField(\"{0}\",true);", aplugin.Owner_Name, FieldVar, TableVar));
                Create_OnLoadPlugins(e, FieldVar, e.IsClient, string.Format("Field :{0}.{1}", aplugin.Parent_Name, aplugin.Owner_Name));
            }

            e.Writer.Indent -= 1;
            e.Writer.Indent -= 1;
            e.Writer.WriteLine("}");
        }


        /// <summary>
        /// Emits form-level plugins on sender, then control plugins on edit wrappers and command
        /// plugins on bar items.
        /// </summary>
        internal static void CreateFormCode(ScriptCompileContext e)
        {
            if (!IsHandling(e))
                return;
            RefAssembly(e);
            WriteStartLine(e);
            //窗体级插件
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.Form)
                    continue;
                e.Current = aplugin;
                if (aplugin.Define.IsHandling(e.IsClient))
                {
                    Create_OnLoadPlugins(e, "sender", e.IsClient, string.Format("Form:{0}", aplugin.Owner_Name));
                }
            }
            //编辑项插件
            bool HasVar = false;
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.Control)
                    continue;
                // Only the active-owner check happens here; the side check happens inside
                // Create_OnLoadPlugins, so the declaration and lookup lines are written for each
                // active control plugin even when its plugin writes nothing.
                if (!aplugin.OwnerIsActive)
                    continue;
                e.Current = aplugin;
                if (!HasVar)
                {
                    e.Writer.Write("IEditWrapper");
                    e.Writer.Write(" ");
                    e.Writer.Write(ControlVar);
                    e.Writer.WriteLine(" = null;");
                    HasVar = true;
                }

                // The edit wrapper is fetched by owner name from sender.EditWrappers.
                e.Writer.WriteLine(string.Format("{1} = sender.EditWrappers[\"{0}\",true];", aplugin.Owner_Name, ControlVar));

                Create_OnLoadPlugins(e, ControlVar, e.IsClient, string.Format("Control:{0}", aplugin.Owner_Name));
            }
            //命令插件
            HasVar = false;
            // HasVar was reset above so that the command variable gets its own declaration.
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.Command)
                    continue;
                if (!aplugin.OwnerIsActive)
                    continue;
                e.Current = aplugin;
                if (!HasVar)
                {
                    e.Writer.Write("IBarItem");
                    e.Writer.Write(" ");
                    e.Writer.Write(CommandVar);
                    e.Writer.WriteLine(" = null;");
                    HasVar = true;
                }

                // Command owners are bar items fetched with sender.GetBarItem.
                e.Writer.WriteLine(string.Format("{1} = sender.GetBarItem(\"{0}\",true);", aplugin.Owner_Name, CommandVar));

                Create_OnLoadPlugins(e, CommandVar, e.IsClient, string.Format("Command:{0}", aplugin.Owner_Name));
            }

            e.Writer.Indent -= 1;
            e.Writer.Indent -= 1;

            e.Writer.WriteLine("}");
        }

        /// <summary>
        /// 添加待引入的程序集
        /// </summary>
        /// <param name="e"></param>
        private static void RefAssembly(ScriptCompileContext e)
        {
            // Picks the client or server class of every plugin according to the side and passes it
            // on; plugins without a class for that side add nothing.
            ClassDefine aClass;
            foreach (var aplugin in e.Define.PluginList)
            {
                if (e.IsClient)
                    aClass = aplugin.Define.ClientClass;
                else
                    aClass = aplugin.Define.ServerClass;
                AddRefAssembly(e.RefList, aClass);
            }
        }

        /// <summary>
        /// Adds the assembly of the given class to refList unless the name is already present, so
        /// each assembly appears once however many plugins share it.
        /// </summary>
        private static void AddRefAssembly(TStringList refList, ClassDefine aClass)
        {
            if (aClass == null)
                return;

            string assemblyName;
            if (aClass.Assembly.IsForClient)
                assemblyName = aClass.Assembly.AssemblyName;
            else
                assemblyName = aClass.Assembly.AssemblyName;

            if (!refList.Contains(assemblyName))
                refList.Add(assemblyName);
        }

        /// <summary>
        /// Emits ControlType plugins on sender; there is no side check in this loop, so
        /// Create_OnLoadPlugins alone filters out plugins for the other side.
        /// </summary>
        internal static void CreateControlTypeCode(ScriptCompileContext e)
        {
            if (!IsHandling(e))
                return;

            RefAssembly(e);
            WriteStartLine(e);
            //字段级插件
            foreach (var aplugin in e.Define.PluginList)
            {
                if (aplugin.MDClass_Code != MDClassCode.ControlType)
                    continue;
                e.Current = aplugin;
                Create_OnLoadPlugins(e, "sender", e.IsClient, string.Format("ControlType:{0}", aplugin.Owner_Name));
            }
            e.Writer.Indent--;
            e.Writer.Indent--;
            e.Writer.WriteLine("}");
        }

    }
}
