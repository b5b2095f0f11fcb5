/*
 * Builds a navigator for MDGridControl in which standard buttons are MDNavigatorButton and extra
 * buttons are MDNavigatorCustomButton tagged with an ENavigatorButtonTypeEx. MDGridNavigator
 * creates MDGridNavigatorButtons, which creates MDGridNavigatorButtonCollection. That collection
 * adds eight standard DevExpress helpers, each wrapped in an MDNavigatorButton. Custom buttons are
 * appended by type and found again by a linear search. Clicking one hands it to the grid's
 * DoActionEx when the owner is an MDGridNavigator. Both button classes implement INavigatorButton
 * by forwarding to base properties. A shared 11x11 ImageList is copied from IconService.Normal on
 * first use.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;

using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 数据查询转换器控件
    /// </summary>
    public class MDGridNavigator : GridControlNavigator
    {

        /// <summary>构造</summary>
        /// <param name="Grid">绑定的表格</param>
        public MDGridNavigator(MDGridControl Grid)
            : base(Grid)
        {
            // Stored as the typed MDGridControl so DataGrid and BindSource can expose it without
            // casting.
            dataGrid = Grid;
        }

        /// <summary>
        /// Only stored here. The default of true matches the DefaultValue attribute, so the
        /// designer does not serialize the property while it is true.
        /// </summary>
        private bool isAllowShowRowStatus = true;
        /// <summary>
        /// 允许显示行状态
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public virtual bool IsAllowShowRowStatus
        {
            get { return isAllowShowRowStatus; }
            set
            {
                isAllowShowRowStatus = value;
            }
        }


        protected override void Dispose(bool disposing)
        {
            // The grid reference is dropped before base disposal. After this, DataGrid returns
            // null and BindSource must not be read, because it dereferences the grid.
            dataGrid = null;
            base.Dispose(disposing);
         }


        public TBindSource BindSource
        {
            // Not cached; every read asks the grid, so the value reflects the grid's current
            // source.
            get { return dataGrid.BindSource; }
        }

        protected override DevExpress.XtraEditors.NavigatorButtonsBase CreateButtons()
        {
            // Overriding the factory makes this navigator's button set an MDGridNavigatorButtons,
            // which the Buttons property below relies on for its cast.
            DevExpress.XtraEditors.NavigatorButtonsBase result=new MDGridNavigatorButtons(this);
            return result;
        }

        public MDGridNavigatorButtons Buttons
        {
            // Uses an as-cast, so it is null only if the base buttons came from somewhere other
            // than CreateButtons above.
            get { return base.Buttons as MDGridNavigatorButtons;}
        }

        public MDGridControl  DataGrid 
        {
            get { return dataGrid; }
        }

        /// <summary>
        /// 按钮用图标
        /// </summary>
        /// <returns></returns>
        public static System.Windows.Forms.ImageList ImageList
        {
            get
            {
                // Built once and shared by all navigators. Images keep their keys, so lookups by
                // key still work. Because the list's ImageSize is 11x11, the images are stored at
                // that size.
                if (imgList==null)
                {
                    imgList = new ImageList();
                    imgList.ImageSize = new System.Drawing.Size(11, 11);
                    System.Windows.Forms.ImageList tempImgList = IconService.Normal.ImageList;
                    for (int i = 0; i < tempImgList.Images.Count; i++)
                        imgList.Images.Add(tempImgList.Images.Keys[i], tempImgList.Images[i]);
                }
                return imgList;
            }
        }

        /// <summary>状态栏图标</summary>
        private static ImageList imgList;
        /// <summary>绑定的表格</summary>
        private MDGridControl dataGrid;

    }



    /// <summary>
    /// Button set for MDGridNavigator. It installs MDGridNavigatorButtonCollection so standard
    /// buttons are MDNavigatorButton, exposes them through typed accessors, and adds custom buttons
    /// by ENavigatorButtonTypeEx and looks them up.
    /// </summary>
    public class MDGridNavigatorButtons : ControlNavigatorButtons,IGridNavigatorButtons 
    {

        /// <summary>
        /// 文本位置
        /// </summary>
        public new NavigatorButtonsTextLocation TextLocation
        {
            get { return base.TextLocation; }
            set { base.TextLocation = value; }
        }
        /// <summary>
        /// 创建按钮集合
        /// </summary>
        /// <returns></returns>
        protected override NavigatorButtonCollectionBase CreateNavigatorButtonCollection()
        {
            // Called by the base when the buttons are set up; it decides the concrete type of
            // every standard button.
            return new MDGridNavigatorButtonCollection(this);
        }

        public MDGridNavigatorButtons(INavigatorOwner owner)
            : base(owner)
        {

        }

        /// <summary>
        /// 重写 CreateViewInfo
        /// </summary>
        /// <returns></returns>
        protected override DevExpress.XtraEditors.ViewInfo.NavigatorButtonsViewInfo CreateViewInfo()
        {
            return base.CreateViewInfo();
        }

        #region 按钮

        /// <summary>
        /// 添加按钮
        /// </summary>
        public new MDNavigatorButton Append
        {
            // Each typed accessor as-casts the base button, so it works only for buttons created
            // through MDGridNavigatorButtonCollection.AddButton. That collection creates First,
            // Prev, Next, Last, NextPage, Append, Remove and CancelEdit; Edit, EndEdit and
            // PrevPage are not among them.
            get { return base.Append as MDNavigatorButton; }
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        public new MDNavigatorButton CancelEdit
        {
            get { return base.CancelEdit as MDNavigatorButton; }
        }
        /// <summary>
        /// 修改按钮
        /// </summary>
        public new MDNavigatorButton Edit
        {
            get { return base.Edit as MDNavigatorButton; }
        }
        /// <summary>
        /// 完成编辑按钮
        /// </summary>
        public new MDNavigatorButton EndEdit
        {
            get { return base.EndEdit as MDNavigatorButton; }
        }
        /// <summary>
        /// 首记录按钮
        /// </summary>
        public new MDNavigatorButton First
        {
            get { return base.First as MDNavigatorButton; }
        }
        /// <summary>
        /// 末记录按钮
        /// </summary>
        public new MDNavigatorButton Last
        {
            get { return base.Last as MDNavigatorButton; }
        }
        /// <summary>
        /// 下一按钮
        /// </summary>
        public new MDNavigatorButton Next
        {
            get { return base.Next as MDNavigatorButton; }
        }
        /// <summary>
        /// 下页按钮
        /// </summary>
        public new MDNavigatorButton NextPage
        {
            get { return base.NextPage as MDNavigatorButton; }
        }
        /// <summary>
        /// 上一按钮
        /// </summary>
        public new MDNavigatorButton Prev
        {
            get { return base.Prev as MDNavigatorButton; }
        }
        /// <summary>
        /// 上页按钮
        /// </summary>
        public new MDNavigatorButton PrevPage
        {
            get { return base.PrevPage as MDNavigatorButton; }
        }
        /// <summary>
        /// 删除按钮
        /// </summary>
        public new MDNavigatorButton Remove
        {
            get { return base.Remove as MDNavigatorButton; }
        }
        /// <summary>
        /// 查询按钮
        /// </summary>
        public MDNavigatorCustomButton Query
        {
            // Found by searching the custom buttons, so it is null until a Query button has been
            // added with AddButton.
            get { return ButtonByButtonTypeEx(ENavigatorButtonTypeEx.Query); }
        }
        /// <summary>
        /// 按按钮类型获取按钮
        /// </summary>
        /// <param name="ButtonType">按钮类型</param>
        public MDNavigatorButton ButtonByButtonType(ENavigatorButtonType ButtonType)
        {
            // Converts through int, so each ENavigatorButtonType member must have the same numeric
            // value as the matching NavigatorButtonType member.
            int ct=(int)ButtonType;
            return base.ButtonByButtonType((NavigatorButtonType)ct) as MDNavigatorButton ;
        }

        /// <summary>
        /// 按按钮类型获取按钮
        /// </summary>
        /// <param name="ButtonTypeEx">按钮类型</param>
        /// <returns></returns>
        public MDNavigatorCustomButton ButtonByButtonTypeEx(ENavigatorButtonTypeEx ButtonTypeEx)
        {
            // The foreach casts every element to MDNavigatorCustomButton, so every custom button
            // in the list must be of that type. Null entries are skipped. The first match wins
            // when several buttons share a type, and null is returned when none matches.
            foreach (MDNavigatorCustomButton button in base.CustomButtons)
            {
                if (button == null) continue;
                if (button.ExButtonType == ButtonTypeEx) return button;
            }
            return null;
        }

        /// <summary>
        /// 添加按钮
        /// </summary>
        /// <param name="FButtonTypeEx"></param>
        /// <returns></returns>
        public MDNavigatorCustomButton AddButton(ENavigatorButtonTypeEx FButtonTypeEx)
        {
           // The button is created with the base defaults; callers set its image, hint and other
           // settings through the returned reference.
           MDNavigatorCustomButton btn = new MDNavigatorCustomButton(FButtonTypeEx);
           base.CustomButtons.AddRange(new MDNavigatorCustomButton[] { btn });
           return btn; 
        } 
        #endregion



    }

    /// <summary>MDGrid按钮集合</summary>
    public class MDGridNavigatorButtonCollection : ControlNavigatorButtonCollection
    {
        /// <summary>构造</summary>
        /// <param name="buttons">按钮</param>
        public MDGridNavigatorButtonCollection(MDGridNavigatorButtons buttons)
            : base(buttons)
        {

        }

        /// <summary>
        /// 创建按钮
        /// </summary>
        /// <param name="buttons"></param>
        protected  override  void CreateButtons(NavigatorButtonsBase buttons)
        {
           // Eight standard buttons are added in this order. Helpers for PrevPage, Edit and
           // EndEdit are not added.
           this.AddButton(new DevExpress.XtraEditors.NavigatorButtons.ControlNavigatorFirstButtonHelper(buttons));
            this.AddButton(new DevExpress.XtraEditors.NavigatorButtons.ControlNavigatorPrevButtonHelper(buttons));
            this.AddButton(new DevExpress.XtraEditors.NavigatorButtons.ControlNavigatorNextButtonHelper(buttons));
            this.AddButton(new DevExpress.XtraEditors.NavigatorButtons.ControlNavigatorLastButtonHelper(buttons));
            this.AddButton(new DevExpress.XtraEditors.NavigatorButtons.ControlNavigatorNextPageButtonHelper(buttons));
            this.AddButton(new DevExpress.XtraEditors.NavigatorButtons.ControlNavigatorAddButtonHelper(buttons));
            this.AddButton(new DevExpress.XtraEditors.NavigatorButtons.ControlNavigatorRemoveButtonHelper(buttons));
            this.AddButton(new DevExpress.XtraEditors.NavigatorButtons.ControlNavigatorCancelEditButtonHelper(buttons));
        }
        /// <summary>
        /// 添加按钮
        /// </summary>
        /// <param name="buttonHelper"></param>
        protected  override void AddButton(NavigatorButtonHelper buttonHelper)
        {
            // Wraps every helper in MDNavigatorButton instead of calling the base, which is what
            // the typed accessors in MDGridNavigatorButtons rely on.
            InnerList.Add(new MDNavigatorButton(buttonHelper));
        }

    }

    /// <summary>MD自定义按钮</summary>
    public class MDNavigatorCustomButton : NavigatorCustomButton,INavigatorButtonEx,INavigatorButton
    {

        public MDNavigatorCustomButton()
            : base()
        {
        }


        /// <summary>构造</summary>
        /// <param name="ButtonTypeEx">自定义按钮类型</param>
        public MDNavigatorCustomButton(ENavigatorButtonTypeEx ButtonTypeEx)
            : base()
        {
            // Every typed constructor stores the extended type after the base setup. The
            // parameterless one keeps the field's Tag default.
            exButtonType = ButtonTypeEx;
        }


        /// <summary>构造</summary>
        /// <param name="ButtonTypeEx">自定义按钮类型</param>
        /// <param name="imageIndex">Image索引</param>
        public MDNavigatorCustomButton(ENavigatorButtonTypeEx ButtonTypeEx, int imageIndex)
            : base(imageIndex)
        {
            exButtonType = ButtonTypeEx;
        }

        /// <summary>构造</summary>
        /// <param name="ButtonTypeEx">自定义按钮类型</param>
        /// <param name="index">索引</param>
        /// <param name="imageIndex">Image索引</param>
        public MDNavigatorCustomButton(ENavigatorButtonTypeEx ButtonTypeEx, int index, int imageIndex)
            : base(index, imageIndex)
        {
            exButtonType = ButtonTypeEx;
        }

        /// <summary>构造</summary>
        /// <param name="ButtonTypeEx">自定义按钮类型</param>
        /// <param name="imageIndex">Image索引</param>
        /// <param name="hint">提示</param>
        public MDNavigatorCustomButton(ENavigatorButtonTypeEx ButtonTypeEx, int imageIndex, string hint)
            : base(imageIndex, hint)
        {
            exButtonType = ButtonTypeEx;
        }

        /// <summary>构造</summary>
        /// <param name="ButtonTypeEx">自定义按钮类型</param>
        /// <param name="index">索引</param>
        /// <param name="imageIndex">Image索引</param>
        /// <param name="hint">提示</param>
        public MDNavigatorCustomButton(ENavigatorButtonTypeEx ButtonTypeEx, int index, int imageIndex, string hint)
            : base(index, imageIndex, hint)
        {
            exButtonType = ButtonTypeEx;
        }

        /// <summary>构造</summary>
        /// <param name="ButtonTypeEx">自定义按钮类型</param>
        /// <param name="index">索引</param>
        /// <param name="imageIndex">Image索引</param>
        /// <param name="enabled">是否可用</param>
        /// <param name="hint">提示</param>
        public MDNavigatorCustomButton(ENavigatorButtonTypeEx ButtonTypeEx, int index, int imageIndex, bool enabled, string hint)
            : base(index, imageIndex, enabled, hint)
        {
            exButtonType = ButtonTypeEx;
        }

        /// <summary>构造</summary>
        /// <param name="ButtonTypeEx">自定义按钮类型</param>
        /// <param name="index">索引</param>
        /// <param name="imageIndex">Image索引</param>
        /// <param name="enabled">是否可用</param>
        /// <param name="visible">是否可见</param>
        /// <param name="hint">提示</param>
        /// <param name="tag">自定义值</param>
        public MDNavigatorCustomButton(ENavigatorButtonTypeEx ButtonTypeEx, int index, int imageIndex, bool enabled, bool visible, string hint, object tag)
            : base(index, imageIndex, enabled, visible, hint, tag)
        {
            exButtonType = ButtonTypeEx;
        }


        /// <summary>
        /// 自定义按钮类型
        /// </summary>
        public ENavigatorButtonTypeEx ExButtonType
        {
            get { return exButtonType; }
        }
        /// <summary>
        /// MD导航器按钮类型 
        /// </summary>
        public ENavigatorButtonType MDButtonType
        {
            // Custom buttons always report Custom; the specific kind is carried by ExButtonType.
            get { return ENavigatorButtonType.Custom; }
        }

        /// <summary>
        /// Applies only when the parameterless constructor is used.
        /// </summary>
        private ENavigatorButtonTypeEx exButtonType = ENavigatorButtonTypeEx.Tag;
        /// <summary>
        /// 点击时候
        /// </summary>
        protected override void DoClick()
        {
            // When the owner is an MDGridNavigator, the grid's DoActionEx receives this button and
            // the base click handling is skipped. Any other owner gets the base behavior.
            MDGridNavigator Nav = Buttons.OwnerControl as MDGridNavigator;
            if (Nav != null)
                Nav.DataGrid.DoActionEx(this);
            else
                base.DoClick();
        }

        #region INavigatorButton 成员

        /// <summary>
        /// Each INavigatorButton member forwards to the matching base property, so interface
        /// callers and DevExpress code read and change the same state.
        /// </summary>
        bool INavigatorButton.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        string INavigatorButton.Hint
        {
            get
            {
                return base.Hint;
            }
            set
            {
                base.Hint = value;
            }
        }

        int INavigatorButton.ImageIndex
        {
            get
            {
                return base.ImageIndex;
            }
            set
            {
                base.ImageIndex = value;
            }
        }

        /// <summary>
        /// The interface gives only read access to the image list.
        /// </summary>
        object INavigatorButton.ImageList
        {
            get
            {
                return base.ImageList;
            }
        }

        object INavigatorButton.Tag
        {
            get
            {
                return base.Tag;
            }
            set
            {
                base.Tag = value;
            }
        }

        bool INavigatorButton.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        #endregion
    }

    /// <summary>MD导航按钮</summary>
    public class MDNavigatorButton : NavigatorButton,INavigatorButton
    {
        /// <summary>构造</summary>
        /// <param name="Helper">helper</param>
        public MDNavigatorButton(NavigatorButtonHelper Helper)
            : base(Helper)
        {


        }


        /// <summary>
        /// 按钮类型 
        /// </summary>
        public ENavigatorButtonType MDButtonType
        {
            get
            {
                // Maps through int, which requires ENavigatorButtonType to share numeric values
                // with NavigatorButtonType. Standard buttons therefore report their base type
                // number unchanged.
                int ct=(int)base.ButtonType;
                return (ENavigatorButtonType)ct;
            }
        }

        #region INavigatorButton 成员

        /// <summary>
        /// Forwards to the base property so interface callers share state with direct access, as in
        /// MDNavigatorCustomButton.
        /// </summary>
        bool INavigatorButton.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        string INavigatorButton.Hint
        {
            get
            {
                return base.Hint;
            }
            set
            {
                base.Hint = value;
            }
        }

        int INavigatorButton.ImageIndex
        {
            get
            {
                return base.ImageIndex;
            }
            set
            {
                base.ImageIndex = value;
            }
        }

        object INavigatorButton.ImageList
        {
            get
            {
                return base.ImageList;
            }
        }

        object INavigatorButton.Tag
        {
            get
            {
                return base.Tag;
            }
            set
            {
                base.Tag = value;
            }
        }

        bool INavigatorButton.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// 自定义按钮Helper
    /// </summary>
    public class GridNavigatorCustomButtonHelper : ControlNavigatorButtonHelperBase
    {

        /// <summary>
        /// Holds Query until the constructor overwrites it. Unlike the button class, the setter
        /// lets the type change afterwards.
        /// </summary>
        private ENavigatorButtonTypeEx exButtonType = ENavigatorButtonTypeEx.Query;

        /// <summary>构造</summary>
        /// <param name="buttons">NavigatorButtonsBase</param>
        /// <param name="ButtonTypeEx">自定义按钮类型</param>
        public GridNavigatorCustomButtonHelper(NavigatorButtonsBase buttons, ENavigatorButtonTypeEx ButtonTypeEx)
            : base(buttons)
        {
                 exButtonType  =  ButtonTypeEx;
        }

        /// <summary>
        /// 按钮类型 只读
        /// </summary>
        public override NavigatorButtonType ButtonType
        {
            // Always Custom, so the base handles this helper as a custom button; the specific kind
            // lives in ExButtonType.
            get { return NavigatorButtonType.Custom; }
        }

        /// <summary>
        /// 自定义按钮类型 只读
        /// </summary>
        public ENavigatorButtonTypeEx ExButtonType
        {
            get { return exButtonType; }
            set { exButtonType = value; }
        }
    }

}
