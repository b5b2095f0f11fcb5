/*
 * Declares the project's navigator button kinds and the interfaces exposed by a grid navigator's
 * buttons and its button collection. ENavigatorButtonType takes each member's number from
 * DevExpress NavigatorButtonType, so a value converts between the two by a plain cast.
 * ENavigatorButtonTypeEx numbers the custom kinds from 0.
 */
using System;
using DevExpress.XtraEditors;

namespace Welroren.MDA.Forms
{
    /// <summary>导航器按钮类型, in the order of NavigatorButtonType (the two are cast by number)</summary>
    public enum ENavigatorButtonType
    {
        /// <summary>
        /// Each member copies its number from the library member of the same name, so the casts
        /// stay valid only while every member keeps that source.
        /// </summary>
        Custom = NavigatorButtonType.Custom,
        First = NavigatorButtonType.First,
        PrevPage = NavigatorButtonType.PrevPage,
        Prev = NavigatorButtonType.Prev,
        Next = NavigatorButtonType.Next,
        NextPage = NavigatorButtonType.NextPage,
        Last = NavigatorButtonType.Last,
        Append = NavigatorButtonType.Append,
        Remove = NavigatorButtonType.Remove,
        Edit = NavigatorButtonType.Edit,
        EndEdit = NavigatorButtonType.EndEdit,
        CancelEdit = NavigatorButtonType.CancelEdit
    }

    /// <summary>自定义导航器按钮类型</summary>
    public enum ENavigatorButtonTypeEx
    {
        Tag,
        Query
    }

    /// <summary>导航器按钮</summary>
    public interface INavigatorButton
    {
        bool Enabled { get; set; }
        string Hint { get; set; }
        int ImageIndex { get; set; }
        /// <summary>
        /// Read-only here; the button's picture is chosen by ImageIndex within this list.
        /// </summary>
        object ImageList { get; }
        object Tag { get; set; }
        bool Visible { get; set; }
    }

    /// <summary>自定义导航器按钮</summary>
    public interface INavigatorButtonEx
    {
        ENavigatorButtonTypeEx ExButtonType { get; }
    }

    /// <summary>表格导航器的按钮集合</summary>
    public interface IGridNavigatorButtons
    {
        MDNavigatorButton ButtonByButtonType(ENavigatorButtonType ButtonType);
        MDNavigatorCustomButton ButtonByButtonTypeEx(ENavigatorButtonTypeEx ButtonTypeEx);
        MDNavigatorCustomButton AddButton(ENavigatorButtonTypeEx FButtonTypeEx);
    }
}
