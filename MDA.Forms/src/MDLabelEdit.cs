/*
 * A data-bound label that shows the bound field's value as text, as an icon picked from that
 * value, or as an icon followed by text. MDBaseLabel owns an MDFieldBind whose BindChanged event
 * rebuilds a WinForms binding of Text to the field's column; it also holds the icon list and the
 * paint style. MDLabelControlViewInfo takes its display text from the field value and raises the
 * measured text height to the icon height. MDlabelControlPainter draws according to the style and
 * asks GetIcon for the image. GetIcon consults an enum icon map or IconService and then the
 * GettingImg and GettingImgIndex handlers, whose argument classes close the file.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.Drawing;
using Welroren.MDA.Base;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Welroren.MDA.Utils;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Paint;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 带图标列的编辑器绘制样式
    /// </summary>
    public enum EPaintIconStyle
    {
        /// <summary>
        /// Text draws only text; Icon draws the icon and falls back to text when there is none;
        /// IconAndText draws the icon at the left and the text after it.
        /// </summary>
        Text = 0,
        Icon = 1,
        IconAndText = 2
    }

     [ToolboxItem(true)]
    public class MDBaseLabel : LabelControl, IUnit //可以支持资料绑定的LabelControl
    {
        /// <summary>
        /// Created in the constructor and released in Dispose; its BindChanged event drives
        /// OnMDBindChanged.
        /// </summary>
        private MDFieldBind fieldBind;
        /// <summary>
        /// The WinForms binding currently attached to Text, kept so it can be removed before a new
        /// one is added.
        /// </summary>
        Binding binding;//编辑器绑定对象
        ImageList iconList;
        MDControlColor colors;

        #region 属性
        [Category("资料")]
        [DesignVisible(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("栏位")]
        public MDFieldBind DataBind
        {
            get
            {
                return fieldBind;
            }
        }
        #endregion

        #region 构造方法
        public MDBaseLabel()
            : base()
        {
            fieldBind = new MDFieldBind(this);
            fieldBind.BindChanged += new EventHandler(OnMDBindChanged);

            colors = new MDControlColor(this);

            // Automatic sizing is off, so the label's size comes from its bounds, which
            // SetBoundsCore keeps at least as tall as the icons.
            this.AutoSizeMode = LabelAutoSizeMode.None;
        }

        public MDBaseLabel(IEditWrapper editWrapper)
            : this()
        {
            this.EditWrapper = editWrapper;
            // The wrapper's Define must be set here, since its ToolTip is read directly.
            this.ToolTip = editWrapper.Define.ToolTip;
        }
        #endregion

        #region 事件
        private void OnMDBindChanged(object sender, EventArgs e)
        {
            if (binding != null)
            {
                // Removing the old binding first keeps Text from being bound to two columns at
                // once; if the new field is null the label is left unbound.
                this.DataBindings.Remove(binding);
                binding = null;
            }

            // Formatting is enabled on the new binding, so the column value passes through the
            // binding's formatting before reaching Text.
            if (fieldBind.Field != null)
                binding = this.DataBindings.Add("Text", fieldBind.BindSource, fieldBind.Field.ColumnName, true);

        }
        #endregion

        #region 属性
        #region 绘制样式
        private EPaintIconStyle paintIconStyle = EPaintIconStyle.Text;

        /// <summary>
        /// 绘制样式
        /// </summary>
        public EPaintIconStyle PaintIconStyle
        {
            get { return paintIconStyle; }
            set { paintIconStyle = value; }
        }
        #endregion

        #region 图形集合
        /// <summary>
        /// 图标集合
        /// </summary>
        public ImageList IconList
        {
            get
            {
                return iconList;
            }
            set
            {
                iconList = value;
            }
        }
        #endregion

        #region 取得栏位的值
        public object FieldValue
        {
            get
            {
                // Returns null when the binding, its source, its field or the source's current row
                // is missing; otherwise returns the current row's value for the field.
                if (fieldBind != null && fieldBind.BindSource != null && fieldBind.Field != null && fieldBind.BindSource.Row != null)
                    return fieldBind.BindSource.Row[fieldBind.Field];
                else
                    return null;
            }
        }
        #endregion
        #endregion

        #region 绘制人接口
        /// <summary>
        /// 自己的绘制人接口
        /// </summary>
        /// <returns></returns>
        protected override BaseControlPainter CreatePainter()
        {
            return new MDlabelControlPainter();
        }
        #endregion

        #region 释放
        protected override void Dispose(bool disposing)
        {
            // Clearing the icon list and both handler fields drops the references the label holds
            // before the base control is disposed.
            iconList = null;
            GettingImg = null;
            GettingImgIndex = null;

            if (fieldBind != null)
            {
                // A new delegate for the same method on this instance compares equal, so this
                // removes the handler added in the constructor.
                fieldBind.BindChanged -= new EventHandler(OnMDBindChanged);
                fieldBind.Close();
                fieldBind = null;
            }

            this.EditWrapper = null;

            if (colors != null)
            {
                colors.Close();
                colors = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 覆盖ViewInfo
        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new MDLabelControlViewInfo(this);
        }
        #endregion

        #region 覆盖MinimumSize,Size,设置图标显示
        protected override Size DefaultMinimumSize
        {
            get
            {
                // A minimum height of 20 matches the default icon height used in SetBoundsCore.
                return new Size(0, 20);
            }
        }

        protected override Size DefaultSize
        {
            get
            {
                return new Size(75, 20);
            }
        }

        /// <summary>
        /// Heights below the icon height are raised to it, with 20 as the floor: with a 32-pixel
        /// icon list a requested 24 becomes 32, and without an icon list 16 becomes 20; position
        /// and width pass through unchanged.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {


            //确保编辑器高度和图标图形一样一或一样高
            int iconHeight = 20;
            if (IconList != null)
                iconHeight = Math.Max(iconHeight, IconList.ImageSize.Height);
            if (height < iconHeight)
                height = iconHeight;

            base.SetBoundsCore(x, y, width, height, specified);
        }

        #endregion


        #region 获取图标
        /// <summary>
        /// 获取图标
        /// </summary>
        /// <returns></returns>
        public virtual Image GetIcon()
        {
            // Images are looked up by key, the index converted to a string, so an index of 7 reads
            // the image keyed "7".
            Image systemImage = null;
            //如果有枚举取枚举
            if (!TConvert.IsNull(FieldValue)
                && fieldBind != null
                && fieldBind.BindSource != null
                && fieldBind.Field != null
                && fieldBind.BindSource.Row != null
                && fieldBind.Field != null)
            {
                MDField field = fieldBind.Field;

                //如果建立了枚举，要先查枚举
                if (field.TDefine.Enum != null)
                {
                    // For an enum-typed field the value is mapped to an icon index; a hit returns
                    // at once and skips both handlers, and a miss leaves systemImage null.
                    Dictionary<int, int> indexs = EnumHelper.Current.GetIconList(field.TDefine.Enum);
                    if (indexs != null)
                    {
                        int index = -1;
                        if (indexs.TryGetValue(TConvert.ToInt(FieldValue), out index))
                            return IconList.Images[TConvert.ToString(index)];
                    }
                }
                else
                {
                    // Without an enum, IconService supplies the index, and the image is kept only
                    // as a fallback that the handlers below may replace.
                    int index =IconService.Normal.GetIndex(TConvert.ToInt(FieldValue));
                    systemImage = IconList.Images[TConvert.ToString(index)];
                }
            }

            #region 事件处理顺序 1.GettingImg, 2.GettingImgIndex 
            //GetingImg事件的顺序优先，如果都处理了取GettingImg事件
            if (GettingImg != null)
            {
                //创建和激发参数
                IconLabelImgArgs args = new IconLabelImgArgs(FieldValue);
                // GettingImg runs first; if its handler sets Applied, its Image is returned even
                // when null, and GettingImgIndex is not raised.
                GettingImg(this, args);
                if (args.Applied)
                    return args.Image;
            }

            //处理图形序号事件
            if (GettingImgIndex != null)
            {
                //创建和激发参数
                IconLabelIndexArgs args = new IconLabelIndexArgs(FieldValue);
                // IconIndex starts at -1, so a handler that sets Applied without assigning an
                // index reads the key "-1".
                GettingImgIndex(this, args);
                if (args.Applied)
                    return IconList.Images[TConvert.ToString(args.IconIndex)];
            }
            #endregion
            // Reached when no handler applied a result; null when the value is empty, the binding
            // is incomplete or the enum map had no entry.
            return systemImage;
        }
        #endregion

        #region  事件
        /// <summary>
        /// These are public delegate fields rather than events, so assigning one replaces any
        /// handler already stored; Dispose sets both to null.
        /// </summary>
        public EventHandler<IconLabelImgArgs> GettingImg;
        public EventHandler<IconLabelIndexArgs> GettingImgIndex;
        #endregion

        #region 可视化关联
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IEditWrapper EditWrapper { get; set; }
        #endregion
    }

    /// <summary>
    /// 包括带图标类型的Label
    /// </summary>
    public class MDlabelControlPainter : LabelControlPainter
    {
        #region 绘制Label对象
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            MDLabelControlViewInfo vInfo = info.ViewInfo as MDLabelControlViewInfo;
            MDBaseLabel label = vInfo.OwnerControl as MDBaseLabel;
            if (vInfo != null)
            {
                // Text style uses the base painter unchanged; the other two styles call GetIcon on
                // every paint.
                switch (label.PaintIconStyle)
                {
                    //直接绘制文本
                    case EPaintIconStyle.Text:
                        {
                            base.DrawContent(info);
                            break;
                        }
                    case EPaintIconStyle.Icon:
                        {
                            //绘制图形
                            Image image = label.GetIcon();

                            //如果不存资料则绘制文本。不要空白
                            if (image != null)
                                DrawImage(info.Cache.Graphics, image, info.Bounds);
                            else
                                base.DrawContent(info);
                            break;
                        }
                    case EPaintIconStyle.IconAndText:
                        {
                            Image image = label.GetIcon();
                            //绘制文本
                            int imgWidth = 0;
                            if (image != null)
                            {
                                // The rectangle actually drawn sets how far the text is pushed to
                                // the right.
                                Rectangle imgBounds = DrawImage(info.Cache.Graphics, image, info.Bounds);
                                imgWidth = imgBounds.Width;
                            }
                            DrawText(info, imgWidth);
                            break;
                        }
                }
            }
            else
                base.DrawContent(info);
        }
        #endregion

        #region 绘制图形部分
        /// <summary>
        /// The image is placed at the top-left of the area with each dimension capped by the area;
        /// Graphics.DrawImage scales it into that rectangle, so a 32×32 icon in a 20-pixel-high,
        /// 75-pixel-wide area is drawn 32×20.
        /// </summary>
        private Rectangle DrawImage(Graphics Graphics, Image img, Rectangle rect)
        {
            //图片的高度
            int imgHeight = img.Height;
            //图片的宽度
            int imgWidth = img.Width;

            //如图形高大于画布，只画出画布范围的图形
            imgHeight = Math.Min(imgHeight, rect.Height);
            imgWidth = Math.Min(imgWidth, rect.Width);


            rect = new Rectangle(rect.X, rect.Y, imgWidth, imgHeight);

            Graphics.DrawImage(img, rect);

            return rect;

        }
        #endregion

        #region 绘制文本部分
        /// <summary>
        /// 绘制文本部分
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ImgWidth"></param>
        private void DrawText(ControlGraphicsInfoArgs info, int ImgWidth)
        {
            MDLabelControlViewInfo vInfo = info.ViewInfo as MDLabelControlViewInfo;
            //开起始始位置加图片宽度和1的空格
            int x = vInfo.Bounds.X + ImgWidth + 1;
            int y = vInfo.Bounds.Y;
            //编辑器的总宽度减图像的宽度和1个空格
            int width = vInfo.Bounds.Width - ImgWidth - 1;
            //编辑器的高度
            int height = vInfo.Bounds.Height;
            // Text starts one pixel after the image: with bounds at X 0, width 75 and a 16-pixel
            // image, the text area starts at X 17 and is 58 wide; without an image it starts at X
            // 1 and is 74 wide.
            Rectangle textbounds = new Rectangle(x, y, width, height);
            base.DrawString(info, textbounds, vInfo.DisplayText, vInfo.PaintAppearance);
        }
        #endregion

        #region 绘制样式
        /// <summary>
        /// 绘制字符串
        /// </summary>
        /// <param name="info">绘制参数</param>
        /// <param name="bounds">字符串在编辑器的绘制矩形.</param>
        /// <param name="text">字符串</param>
        /// <param name="appearance">字符串样式</param>
        protected virtual void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance)
        {
            // Draws with the appearance's foreground brush and a string format built from the view
            // info's default text options.
            appearance.DrawString(info.Cache, text, bounds, appearance.GetForeBrush(info.Cache), appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
        }
        #endregion
    }

    public class MDLabelControlViewInfo : LabelControlViewInfo
    {
        #region 属性
        MDBaseLabel Label;

        public override string DisplayText
        {
            get
            {
                // Shows the field value's ToString whenever the label is bound to a non-null
                // value, and the base text otherwise.
                if (Label != null && Label.FieldValue != null)
                    return Label.FieldValue.ToString();
                else
                    return base.DisplayText;
            }
        }
        #endregion

        #region 构造
        public MDLabelControlViewInfo(MDBaseLabel obj)
            :base(obj)
        {
            this.Label = obj;
        }
        #endregion

        #region 绘制样式
        public EPaintIconStyle PaintIconStyle
        {
            get { return Label.PaintIconStyle; }
        }

        protected override Size CalcTextSizeCore(GraphicsCache cache, string text, int maxWidth)
        {
            Size size = base.CalcTextSizeCore(cache, text, maxWidth);

            //确保编辑器高度和图标图形一样一或一样高
            int iconHeight = Label.IconList == null ? 20: Label.IconList.ImageSize.Height;
            // Measured height is raised to the icon list's image height, or to 20 without a list;
            // unlike SetBoundsCore there is no 20-pixel floor when a list exists, so with 16-pixel
            // icons the height is raised only to 16.
            if (size.Height < iconHeight)
                size = new Size(size.Width, iconHeight);
                
            return size;
        }
        #endregion
    }

    #region 事件区
    /// <summary>
    /// 图标Label对象获取图形事件的参数
    /// </summary>
    public class IconLabelImgArgs : EventArgs
    {
        private Image _Image;
        private object _value;
        /// <summary>
        /// Stays false unless a handler sets it, in which case GetIcon returns Image as it stands.
        /// </summary>
        private bool _IsApplied = false;

        public IconLabelImgArgs(object value)
        {
            _value = value;
        }

        /// <summary>
        /// 图形
        /// </summary>
        public Image Image
        {
            get
            {
                return _Image;
            }
            set
            {
                _Image = value;
            }
        }

        /// <summary>
        /// 绑定栏位的值
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
        }

        /// <summary>
        /// 使用Image属性的图形，为真使用Image图形，反之使用系统搜索用的。
        /// </summary>
        public bool Applied
        {
            get
            {
                return _IsApplied;
            }
            set
            {
                _IsApplied = value;
            }
        }

    }

    /// <summary>
    /// 带图标的Label对象获取序号事件
    /// </summary>
    public class IconLabelIndexArgs : EventArgs
    {

        #region 属性
        private object _Value;
        /// <summary>
        /// Stays -1 until a handler assigns an index.
        /// </summary>
        private int _IconIndex = -1;
        private bool _Applied = false;

        public IconLabelIndexArgs(object value)
        {
            _Value = value;
        }

        /// <summary>
        /// 图标
        /// </summary>
        public int IconIndex
        {
            get
            {
                return _IconIndex;
            }
            set
            {
                _IconIndex = value;
            }
        }

        /// <summary>
        /// 绑定栏位的值
        /// </summary>
        public object Value
        {
            get
            {
                return _Value;
            }
        }

        /// <summary>
        /// 使用Index属性的图形，为真使用图形，反之使用系统搜索用的。
        /// </summary>
        public bool Applied
        {
            get
            {
                return _Applied;
            }
            set
            {
                _Applied = value;
            }
        }
        #endregion
    }

    #endregion
}
