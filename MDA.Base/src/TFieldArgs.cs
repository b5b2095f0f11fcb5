/*
 * Defines the argument objects passed to field-level events, plus small enums for field alignment,
 * multiline text and row-state filtering. Most classes derive from TRowArgs, so the row concerned
 * travels with the event. Values fixed by whoever raises the event have private setters. Public
 * setters such as ProposedValue, Value, DisplayValue, Cancel, Applied, IsDone, Condition and View
 * are where handlers leave their results. The format and parse arguments start with the output
 * equal to the input, so a handler that changes nothing passes the value through.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>字段值改变(Changing/Changed)事件参数</summary>
    public class TFieldChangeArgs : TRowArgs
    {
        public TFieldChangeArgs(DataRow row, MDField field, object proposedValue) : base(row)
        {
            Field = field;
            ProposedValue = proposedValue;
        }
        public MDField Field { get; private set; }
        /// <summary>拟赋的新值, Changing 中可修改</summary>
        public object ProposedValue { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>界面绑定值改变前的参数</summary>
    public class TFieldBindChangeArgs : TRowArgs
    {
        public TFieldBindChangeArgs(DataRow row, object value) : base(row)
        {
            Value = value;
        }
        public object Value { get; set; }
        public bool Cancel { get; set; }
    }

    /// <summary>字段能否编辑的检查参数</summary>
    public class TFieldEditArgs : TRowEditArgs
    {
        public TFieldEditArgs(DataRow row, MDField field) : base(row)
        {
            Field = field;
        }
        public MDField Field { get; private set; }
    }

    /// <summary>字段查找(Seek)事件参数</summary>
    public class TFieldSeekArgs : TRowArgs
    {
        public TFieldSeekArgs(object sender, TBindSource source, DataRow row) : base(row)
        {
            Sender = sender;
            Source = source;
        }
        public object Sender { get; private set; }
        public TBindSource Source { get; private set; }
    }

    /// <summary>字段关联(Relation)事件参数</summary>
    public class TFieldRelationArgs : TRowArgs
    {
        public TFieldRelationArgs(object sender, DataRow row) : base(row)
        {
            Sender = sender;
        }
        public object Sender { get; private set; }
    }

    /// <summary>查询界面中字段的查找参数</summary>
    public class TFieldQrySeekArgs : EventArgs
    {
        public TFieldQrySeekArgs(object sender, object value)
        {
            Sender = sender;
            Value = value;
        }
        public object Sender { get; private set; }
        public object Value { get; set; }
        public bool IsDone { get; set; }
    }

    /// <summary>取字段参照条件的参数</summary>
    public class TFieldRefConditionArgs : TRowArgs
    {
        public TFieldRefConditionArgs(DataRow row, bool isSeek, TWhereInfo condition) : base(row)
        {
            IsSeek = isSeek;
            Condition = condition;
        }
        public bool IsSeek { get; private set; }
        /// <summary>
        /// Settable, so a handler can replace the condition it was given rather than only change
        /// it.
        /// </summary>
        public TWhereInfo Condition { get; set; }
    }

    /// <summary>取字段可用查询操作符的参数</summary>
    public class TFieldGetQryOperatorsArgs : EventArgs
    {
        public TFieldGetQryOperatorsArgs(List<TWhereOperator> operators)
        {
            Operators = operators;
        }
        /// <summary>
        /// The list stored is the one the caller passed, so handlers add or remove operators in
        /// that same list.
        /// </summary>
        public List<TWhereOperator> Operators { get; private set; }
    }

    /// <summary>取字段输入掩码的参数</summary>
    public class TFieldMaskArgs : TRowArgs
    {
        public TFieldMaskArgs(DataRow row, LsMask mask) : base(row)
        {
            Mask = mask;
        }
        public LsMask Mask { get; private set; }
    }

    /// <summary>文本解析参数</summary>
    public class TFieldParseArgs : TRowArgs
    {
        public TFieldParseArgs(DataRow row, string text) : base(row)
        {
            Text = text;
        }
        public string Text { get; private set; }
        /// <summary>
        /// Starts null; it is the slot for the value parsed from Text.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>取查找视图的参数</summary>
    public class TFieldSeekViewArgs : TRowArgs
    {
        public TFieldSeekViewArgs(DataRow row) : base(row) { }
        /// <summary>
        /// Starts null until a handler supplies a view.
        /// </summary>
        public DataView View { get; set; }
    }

    /// <summary>字段值格式化(值->显示)参数</summary>
    public class FieldFormatValueEventArgs : EventArgs
    {
        public FieldFormatValueEventArgs(object sender, object value, Type desiredType, DataRow row)
        {
            Sender = sender;
            Value = value;
            // DisplayValue starts as the raw value, so a format event that nobody handles shows
            // the value unchanged.
            DisplayValue = value;
            DesiredType = desiredType;
            Row = row;
        }
        public object Sender { get; private set; }
        public object Value { get; set; }
        public object DisplayValue { get; set; }
        public Type DesiredType { get; private set; }
        public DataRow Row { get; private set; }
        public bool Applied { get; set; }
    }

    /// <summary>字段值解析(显示->值)参数</summary>
    public class FieldParseValueEventArgs : EventArgs
    {
        public FieldParseValueEventArgs(object sender, object displayValue, Type desiredType, DataRow row)
        {
            Sender = sender;
            DisplayValue = displayValue;
            // Value starts as the display value, so without a handler the input passes through
            // unparsed.
            Value = displayValue;
            DesiredType = desiredType;
            Row = row;
        }
        public object Sender { get; private set; }
        public object DisplayValue { get; set; }
        /// <summary>
        /// Computed on each read from the current DisplayValue, so it follows later changes.
        /// </summary>
        public string Text { get { return TConvert.ToString(DisplayValue); } }
        public object Value { get; set; }
        public Type DesiredType { get; private set; }
        public DataRow Row { get; private set; }
        public bool Applied { get; set; }
    }

    /// <summary>字段的对齐方式</summary>
    public enum TFieldAlign
    {
        Left = 0,
        Right = 1
    }

    /// <summary>多行文本的种类</summary>
    public enum TMultilineCode
    {
        None = 0,
        SourceCodeText = 1
    }

    /// <summary>更新行的过滤, 值与 DataViewRowState 相同</summary>
    [Flags]
    public enum UpdateFilter
    {
        None = 0,
        Unchanged = 2,
        Added = 4,
        Deleted = 8,
        ModifiedCurrent = 16,
        ModifiedOriginal = 32,
        /// <summary>
        /// Modified and Original are aliases of ModifiedCurrent (16) and ModifiedOriginal (32).
        /// </summary>
        Modified = ModifiedCurrent,
        Original = ModifiedOriginal,
        /// <summary>
        /// AllUpdated is 4|8|16|32 = 60, and All adds Unchanged for 62. Because the numbers match
        /// DataViewRowState, a value can be cast to it directly.
        /// </summary>
        AllUpdated = Added | Deleted | ModifiedCurrent | ModifiedOriginal,
        All = Unchanged | AllUpdated
    }
}
