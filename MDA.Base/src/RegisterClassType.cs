/*
 * Defines two enums: the class types that can be registered, whose numbers are the stored class
 * type IDs, and the kinds of script code. Because the numbers are stored, an existing member must
 * keep its number.
 */
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 注册的类的类型，值即 mdClassType.ClassType_ID（mdClass.ClassType_ID）
    /// 生成的插座类（44-47,51-56）不作为脚本加载，由 SocketDefineHelper 另行生成
    /// </summary>
    public enum RegisterClassType : sbyte
    {
        None = 0,
        Form = 1,
        BizServer = 2,
        ClientModule = 3,
        PluginParamEditor = 4,
        Responder = 5,
        SalaryCalculator = 6,
        AlertProcessor = 7,
        AlertParamEditor = 8,
        Enum = 9,
        DSeekForm = 10,
        Plugin = 11,
        PluginEditor = 12,
        AtomHandler = 13,
        ClassTypeHandler = 14,
        InitExecutor = 15,
        TmplTranslator = 16,
        StringTemplate = 20,
        SqlExpression = 21,
        ConstExpr = 22,
        RowExpr = 23,
        RefWhereExpr = 24,
        SelectExpr = 25,
        /// <summary>
        /// ContextExpr stands alone at 30, below the socket class range that starts at 44.
        /// </summary>
        ContextExpr = 30,
        // 插座类
        AtomEx = 44,
        AtomBizEx = 45,
        TableEx = 46,
        TableBizEx = 47,
        EntityEx = 51,
        EntityBizEx = 52,
        FormEx = 53,
        ControlTypeEx = 54,
        FuncClient = 55,
        FuncServer = 56,
    }

    /// <summary>
    /// 脚本代码的类型
    /// </summary>
    public enum TCodeType
    {
        /// <summary>类代码，编译时加上 using 及名字空间</summary>
        Code = 0,
        /// <summary>
        /// CS is another name for Code, so both names parse to 0.
        /// </summary>
        CS = Code,
        /// <summary>表达式</summary>
        Expression = 1,
        /// <summary>文本模板</summary>
        Template = 2,
        /// <summary>属性（表达式中的字段引用）</summary>
        Property = 3,
        /// <summary>代码段</summary>
        CodeSnip = 4,
        /// <summary>由建模脚本翻译的代码</summary>
        Delegate = 5,
        /// <summary>完整的代码文件，原样编译</summary>
        AllCodeFile = 6,
    }
}
