/*
 * Base for field formatters. It holds the owning field and the define that supplies the format
 * strings, and it aligns left by default. Because the Define setter is protected, subclasses set
 * it in their constructors. DisplayFormat and EditFormat read through Define, so reading either
 * before Define is assigned throws a NullReferenceException.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public abstract class FieldFormatterBase : IFieldFormatter
    {
        private MDField _Owner;
        private FieldFormatterDefine _Define;

        public MDField Owner
        {
            get { return _Owner; }
            set { _Owner = value; }
        }

        public FieldFormatterDefine Define
        {
            get { return _Define; }
            protected set { _Define = value; }
        }

        public virtual TFieldAlign Align
        {
            get { return TFieldAlign.Left; }
        }

        public virtual String DisplayFormat
        {
            get { return Define.DisplayFormat; }
        }
        public virtual String EditFormat
        {
            get { return Define.EditFormat; }
        }


        public abstract void ParseValue(MDField field, FieldParseValueEventArgs args);

        public abstract void FormatValue(MDField field, FieldFormatValueEventArgs args);


    }
}
