/*
 * Holds one partial-code record read from an IRecContext and writes its code text into generated
 * source. The text is wrapped between start and end marker lines that carry PartialCode_ID. These
 * marker formats match the ones PluginService.GetPartialCode searches for, so the same ID recovers
 * the snippet from the combined code.
 */
using System;
using Welroren.MDA.Core;
using System.CodeDom.Compiler;
namespace Welroren.MDA.Base
{
    /// <summary>
    /// 局部代码定义
    /// </summary>
    public class PartialCodeDefine
    {
        /// <summary>
        /// 包含主键
        /// </summary>
        public Int32 PartialCode_ID { get; set; }

        /// <summary>
        /// 插件类型MDClass
        /// </summary>
        public MDClassCode MDClass_Code { get; private set; }

        /// <summary>
        /// 插件宿主对象标识
        /// </summary>
        public Int32 Owner_ID { get; private set; }

        /// <summary>
        /// 局部代码正文
        /// </summary>
        public String CodeText { get; private set; }
        /// <summary>
        /// 是否是客户端
        /// </summary>
        public bool IsForClient { get; private set; }

        /// <summary>
        /// Both formats take PartialCode_ID as {0}. PluginService.GetPartialCode repeats these
        /// exact strings, so the text must stay identical in both places.
        /// </summary>
        internal const string CodeSnippetStart = "//++--++--++ partial code {0} start ++--++--++//";
        internal const string CodeSnippetEnd = "//++--++--++ partial code {0} end ++--++--++//";

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="record">局部代码记录</param>
        public PartialCodeDefine(IRecContext record)
        {
            PartialCode_ID = record["PartialCode_ID"].AsInt;
            Owner_ID = record["Owner_ID"].AsInt;
            // The code is read as a signed byte and cast to the enum.
            MDClass_Code = (MDClassCode)record["MDClass_Code"].AsSByte;
            IsForClient = record["IsForClient"].AsBool;
            CodeText = record["CodeText"].AsString;
        }

        internal void WriteCodeSnippet(IndentedTextWriter writer, ScriptCompileContext e)
        {
            writer.WriteLine(string.Format(CodeSnippetStart, this.PartialCode_ID));
            // Splitting on both CR and LF with empty entries removed drops blank lines, so a CRLF
            // pair yields no extra empty line. Each remaining line is written through the writer
            // and takes its current indentation.
            string[] codelines = this.CodeText.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var line in codelines)
            {
                writer.WriteLine(line);
            }
            writer.WriteLine(string.Format(CodeSnippetEnd, this.PartialCode_ID));
        }
    }

}
