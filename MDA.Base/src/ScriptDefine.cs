/*
 * Describes one C# source file to compile. It can be built from a record read through IRecContext,
 * from an assembly plus class text, or from a full set of values. GetClassCode returns ScriptText
 * as is for ordinary code; for expression and template code it translates the script with
 * MDTranslator and fills the class type's ClassFmt. The assembly object is not serialized and is
 * looked up again by Assembly_ID when needed.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 待编译的脚本（一个源文件）：mdClass 中的类，或由插件生成的插座类、SocketProvider
    /// </summary>
    [Serializable]
    public class ScriptDefine
    {
        private string m_FileName;
        /// <summary>
        /// Only Assembly_ID is serialized, so after deserialization this is null until the Assembly
        /// getter reloads it.
        /// </summary>
        [NonSerialized]
        private AssemblyDefine m_Assembly;

        /// <summary>
        /// 由 mdClass 记录建立
        /// </summary>
        public ScriptDefine(IRecContext e)
        {
            Class_ID = e["Class_ID"].AsInt;
            ClassType_Code = (RegisterClassType)e["ClassType_ID"].AsSByte;
            Assembly_ID = e["Assembly_ID"].AsInt;
            ClassName = e["ClassName"].AsString;
            ClassTitle = e["ClassTitle"].AsString;
            ScriptText = e["ScriptText"].AsString;
            Timestamp = e["Timestamp"].AsTimestamp;
            // The record holds no code type, so the default of the class type definition is used,
            // and that decides whether GetClassCode translates ScriptText.
            CodeType_Code = ClassTypeDefine.GetByID((int)ClassType_Code, true).GetDefaultCodeType();
            m_FileName = ClassName;
        }

        /// <summary>
        /// 程序集中的一个类代码
        /// </summary>
        public ScriptDefine(AssemblyDefine assembly, string className, string classText)
        {
            // This goes through the private setter, which also copies the assembly's ID into
            // Assembly_ID, so the assembly must be non-null.
            Assembly = assembly;
            ClassName = className;
            ScriptText = classText;
            CodeType_Code = TCodeType.CS;
            m_FileName = className;
        }

        public ScriptDefine(int Class_ID, RegisterClassType ClassType, int Owner_ID, string ClassName, string ClassTitle, string Owner_Name,
            TCodeType CodeType, long Timestamp, string ScriptText, int RecVersion, AssemblyDefine Assembly, string FileName,
            List<string> Using, TStringList RefAssemblys, List<int> RefAssembly_IDs)
        {
            this.Class_ID = Class_ID;
            this.ClassType_Code = ClassType;
            this.Owner_ID = Owner_ID;
            this.ClassName = ClassName;
            this.ClassTitle = ClassTitle;
            this.Owner_Name = Owner_Name;
            this.CodeType_Code = CodeType;
            this.Timestamp = Timestamp;
            this.ScriptText = ScriptText;
            this.RecVersion = RecVersion;
            this.Assembly = Assembly;
            m_FileName = FileName;
            this.Using = Using;
            if (RefAssemblys != null)
                foreach (string name in RefAssemblys)
                    this.RefAssemblys.Add(name);
            // Names from the two lists go into the same RefAssemblys list, given names first and
            // then names resolved from IDs, with no duplicate check.
            if (RefAssembly_IDs != null)
                foreach (int id in RefAssembly_IDs)
                    this.RefAssemblys.Add(AssemblyDefine.GetByID(id, true).Name);
        }

        public int Class_ID { get; private set; }
        public RegisterClassType ClassType_Code { get; private set; }
        /// <summary>插座类的宿主ID</summary>
        public int Owner_ID { get; private set; }
        public string Owner_Name { get; private set; }
        public string ClassName { get; private set; }
        public string ClassTitle { get; private set; }
        public TCodeType CodeType_Code { get; set; }
        public string ScriptText { get; set; }
        public long Timestamp { get; private set; }
        public int RecVersion { get; private set; }
        public int Assembly_ID { get; private set; }

        public AssemblyDefine Assembly
        {
            get
            {
                // A null field here means the assembly has not been resolved, for example after
                // deserialization, so it is looked up by Assembly_ID and cached.
                if (m_Assembly == null)
                    m_Assembly = AssemblyDefine.GetByID(Assembly_ID, true);
                return m_Assembly;
            }
            private set
            {
                m_Assembly = value;
                Assembly_ID = value.ID;
            }
        }

        /// <summary>
        /// 源文件名（程序集源代码目录下）
        /// </summary>
        public string FileName
        {
            // Appends .cs unless the name already ends with it, ignoring case: Foo becomes Foo.cs,
            // while Bar.CS is left unchanged.
            get { return m_FileName.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) ? m_FileName : m_FileName + ".cs"; }
        }

        /// <summary>
        /// 脚本另外引用的名字空间
        /// </summary>
        public List<string> Using { get; private set; }

        private List<string> m_RefAssemblys = new List<string>();
        /// <summary>
        /// 脚本另外引用的程序集名称
        /// </summary>
        public List<string> RefAssemblys { get { return m_RefAssemblys; } }

        /// <summary>
        /// 类代码；表达式、模板类按类类型的格式生成，翻译其中的建模脚本
        /// </summary>
        public string GetClassCode()
        {
            // Only Expression and Template code is wrapped into a generated class; any other code
            // type uses ScriptText as the whole source.
            if (CodeType_Code != TCodeType.Expression && CodeType_Code != TCodeType.Template)
                return ScriptText;
            ClassTypeDefine ctd = ClassTypeDefine.GetByID((int)ClassType_Code, true);
            // 接口名中的类型参数：IExpr<数据类型,上下文>，模板为 IStringTemplate<上下文>
            string ifName = ctd.InterfaceName;
            int p = ifName.IndexOf('<');
            // Takes the text between the first '<' and the last '>' and splits it on commas:
            // IExpr<decimal,Ctx> gives decimal and Ctx, while IStringTemplate<Ctx> gives a single
            // argument, so the data type defaults to string.
            string[] args = ifName.Substring(p + 1, ifName.LastIndexOf('>') - p - 1).Split(',');
            string contextName = args[args.Length - 1].Trim();
            string dataType = args.Length > 1 ? args[0].Trim() : "string";
            Type context = FindType(contextName);

            List<string> refFields = new List<string>();
            MDTranslator translator = new MDTranslator(CodeType_Code, context, Class_ID);
            // Translate collects the fields the script references into refFields. If there are
            // any, a static list and a RelFields override are generated; fields A and B give {
            // "A", "B" }.
            string body = translator.Translate(null, ScriptText, ref refFields);
            string relFields = string.Empty;
            if (refFields.Count > 0)
                relFields = string.Format("static System.Collections.Generic.List<string> s_RelFields = new System.Collections.Generic.List<string>(new string[] {{ \"{0}\" }});\r\n" +
                    "        public override System.Collections.Generic.List<string> RelFields {{ get {{ return s_RelFields; }} }}",
                    string.Join("\", \"", refFields.ToArray()));
            // ClassFmt placeholders 0 to 7 are the class ID, name, title, owner name, translated
            // body, the RelFields code (empty if no fields), the data type and the context type's
            // full name.
            return string.Format(ctd.ClassFmt, Class_ID, ClassName, ClassTitle, Owner_Name, body, relFields, dataType, context.FullName);
        }

        private static Type FindType(string name)
        {
            // Looks in this assembly's namespace first, then by the bare name in every loaded
            // assembly, and throws MDAException if none has it.
            Type result = typeof(ScriptDefine).Assembly.GetType(typeof(ScriptDefine).Namespace + "." + name, false);
            if (result != null)
                return result;
            foreach (System.Reflection.Assembly ass in AppDomain.CurrentDomain.GetAssemblies())
            {
                result = ass.GetType(name, false);
                if (result != null)
                    return result;
            }
            throw new MDAException("类型 {0} 不存在", name);
        }

        public override string ToString()
        {
            return string.Format("{0}({1})", ClassName, FileName);
        }
    }
}
