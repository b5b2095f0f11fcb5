using System;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 可询问是否允许编辑的编辑器: before an unmodified value is edited the editor raises
    /// OnEditorEditable, and a handler may refuse the edit.
    /// </summary>
    public interface IEditableEditor
    {
        event EventHandler<EditorEditableEventArgs> OnEditorEditable;
        bool IsAllowEdit();
    }

    public class EditorEditableEventArgs : EventArgs
    {
        private bool allowEdit = true;

        public bool AllowEdit
        {
            get { return allowEdit; }
            set { allowEdit = value; }
        }
    }

    /// <summary>支持参照(F3)与关联(Ctrl+F3)的界面单元</summary>
    public interface ISupportRef
    {
        void Seek();
        bool CanSeek();
        void Relation();
        bool CanRelation();
    }

    /// <summary>可定位到其栏位定义的界面单元</summary>
    public interface IFieldLocate
    {
        void DoFieldLocate();
    }

    /// <summary>标出在设计器中显示的属性</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = false)]
    public class DesignVisibleAttribute : Attribute
    {
        public DesignVisibleAttribute(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; private set; }
    }
}
