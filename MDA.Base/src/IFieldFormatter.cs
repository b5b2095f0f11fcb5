/*
 * Declares a per-field formatter that converts values in both directions through event-argument
 * objects and exposes display format, edit format and alignment. It also declares a builder that
 * creates a formatter for each MDField from a FieldFormatterDefine.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>接口：字段针对显示映照方式
    /// 
    /// </summary>
    public interface IFieldFormatter
    {
        FieldFormatterDefine Define
        {
            get;
        }

        void ParseValue(MDField field, FieldParseValueEventArgs args);
        void FormatValue(MDField field, FieldFormatValueEventArgs args);
        
        String DisplayFormat
        {
            get;
        }

        String EditFormat
        {
            get;
        }

        TFieldAlign Align
        {
            get;
        }
    }

    /// <summary>接口支持：建立字段格式化器实例的构造器
    /// 
    /// </summary>
    public interface  IFieldFormatterBuilder
    {
        IFieldFormatter Build(MDField sender, FieldFormatterDefine define);

        void Init(FieldFormatterDefine define);
    }
}
