/*
 * Maps a parameter type onto the context code that the base collector uses, so setting ParamType
 * also sets ContextType.
 */
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 功能参数收集：功能执行前按 ParamType 把当前表的当前ID、当前记录或可视记录放入功能上下文
    /// </summary>
    public class FuncParamCollector : Function_ParamsCollector
    {
        /// <summary>
        /// A separate backing field, so the getter returns the type exactly as set rather than
        /// deriving it from ContextType.
        /// </summary>
        private FunctionParamType m_ParamType;
        /// <summary>参数类型</summary>
        public FunctionParamType ParamType
        {
            get { return m_ParamType; }
            set
            {
                m_ParamType = value;
                // Only these three types change ContextType; any other value is kept in
                // m_ParamType but leaves the previous ContextType in place.
                switch (value)
                {
                    case FunctionParamType.CurrentIDField:
                        ContextType = FunctionContextCode.CurrentID;
                        break;
                    case FunctionParamType.CurrentRecordAsParams:
                        ContextType = FunctionContextCode.CurrentRecord;
                        break;
                    case FunctionParamType.FilterRecordAsTable:
                        ContextType = FunctionContextCode.AllViewRecord;
                        break;
                }
            }
        }

        /// <summary>功能执行选项</summary>
        public FuncExecutorOption Options { get; set; }

        public FuncParamCollector(MDFunctionClient sender) : base(sender) { }
    }
}
