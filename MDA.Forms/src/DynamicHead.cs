/*
 * Draws a strip of fixed-size 200×40 tabs along the top of a panel and keeps the area below free
 * for docked content. The tabs come from a HeadCollection whose change events are turned into
 * HeadChanged notifications. Activation can come from the ActiveHead and ActiveIndex setters, a
 * left click or SelectNextHead; each path ends in the ActiveHead setter, which resets the Selected
 * and Hovered flags and repaints. Painting first lays out tab rectangles in CalcHeadOptions, then
 * draws each tab and the border, and mouse hit-testing reads those stored rectangles. The header
 * strip rectangle and the dock padding are rebuilt by updateLayout whenever the size changes
 * outside initialization.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Welroren;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 动态抬头栏
    /// </summary>
    [ToolboxItem(true)]
    [DefaultProperty("Heads")]
    [DefaultEvent("HeadChanged")]
    [Designer(typeof(DynamicHeadDesigner))]
    public class DynamicHead : BasePanel, ISupportInitialize
    {
        /// <summary>
        /// Pen width for the border lines; half of it is taken off the client width and height so
        /// the thick lines stay inside the control.
        /// </summary>
        const int ClientRectangleBordWidth = 4;
        /// <summary>
        /// Running sum of tab widths plus spacing, rebuilt on every paint by CalcHeadOptions; tabs
        /// stop being laid out once it reaches the strip width.
        /// </summary>
        private int totalHeadWidth = 0;
        /// <summary>
        /// True between BeginInit and EndInit; while set, size changes skip the layout update and
        /// added heads are neither activated nor announced.
        /// </summary>
        private bool initing = false;
        /// <summary>
        /// Header strip spanning the full client width and HEADHEIGHT tall, set by InitHeadRect; it
        /// bounds layout, drawing and hit-testing, and is the only region repainted on hover
        /// changes.
        /// </summary>
        private Rectangle headButtonRect = Rectangle.Empty;
        const int HEADSPACE = 2;

        /// <summary>
        /// 字形宽度
        /// </summary>
        const int GLYPHWIDTH = 16;

        /// <summary>
        /// 字形间距
        /// </summary>
        const int GLYPHSPACE = 2;

        /// <summary>
        /// 起始X位置
        /// </summary>
        const int STARTXPOS = 0;

        /// <summary>
        /// 起始Y位置，太靠上面，把标签压扁
        /// </summary>
        const int STARTYPOS = 0;

        const int HEADWIDTH = 200;
        const int HEADHEIGHT = 40;
        const int IMAGE2CAPTION = 10;

        /// <summary>
        /// Caption measuring is limited to the area of one tab.
        /// </summary>
        private readonly SizeF MAXCAPTIONSIZE = new SizeF(HEADWIDTH, HEADHEIGHT);

        private HeadCollection heads;
        private Image tabImage;
        private Image tabPointImage;
        private Color ClientRectangleBordColor = Color.DarkGray;

        private HeadSheet activeHead = null;
        private StringFormat textFormat = null;

        /// <summary>
        /// Client rectangle minus half the border width, recomputed at the start of each paint.
        /// </summary>
        Rectangle workRectangle = Rectangle.Empty;

        public DynamicHead()
        {
            // Initialization mode stops the base.Size assignment below from triggering a layout
            // pass through OnSizeChanged; the finally block runs that layout once, after
            // initialization mode ends.
            BeginInit();
            try
            {
                //设置控件样式
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.Selectable, true);
                BackColor = SystemColors.ControlLightLight;
                base.Size = new Size(180, 120);

                heads = new HeadCollection(this);
                heads.HeadCollectionChanged += new CollectionChangeEventHandler(this.onHeadsChanged);

                textFormat = new StringFormat();
                // Captions stay on one line and are shortened with an ellipsis when they do not
                // fit their rectangle.
                textFormat.Trimming = StringTrimming.EllipsisPath;
                textFormat.FormatFlags |= StringFormatFlags.NoWrap;

                tabImage = ImageService.GetByName("TabBackImage.png");
                tabPointImage = ImageService.GetByName("TabPoint.png");
            }
            finally
            {
                EndInit();
                updateLayout();
            }
        }

        /// <summary>
        /// 标签改变事件
        /// </summary>
        [Category("Welroren")]
        public event HeadChangedHandler HeadChanged;

        /// <summary>
        /// 标签关闭之前事件
        /// </summary>
        [Category("Welroren")]
        public event HeadClosingHandler HeadClosing;

        /// <summary>
        /// 标签关闭后事件
        /// </summary>
        [Category("Welroren")]
        public event EventHandler HeadClosed;

        /// <summary>
        /// 标签集合
        /// </summary>
        [Category("Welroren")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public HeadCollection Heads
        {
            get { return heads; }
        }

        /// <summary>
        /// 活动标签的索引
        /// </summary>
        [Category("Welroren")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int ActiveIndex
        {
            // Derived from the active head, so it changes whenever ActiveHead does.
            get { return heads.Indexof(this.activeHead); }
            set
            {
                // Out-of-range indexes are ignored and leave the active tab as it was.
                if (value < 0 || value >= heads.Count)
                    return;
                this.ActiveHead = heads[value];
            }
        }
        /// <summary>
        /// 活动标签的名称
        /// </summary>
        [Category("Welroren")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HeadSheet ActiveHead
        {
            get { return this.activeHead; }
            set
            {
                // Setting the current head again does nothing, so no repaint and no ActiveChanged
                // event are raised.
                if (this.activeHead == value)
                    return;

                // A null value falls back to the first visible head while the collection has
                // heads; with an empty collection the active head becomes null.
                if (value == null && heads.Count > 0)
                {
                    HeadSheet fh = heads.FirstVisibleHead;
                    if (fh != null)
                    {
                        this.activeHead = fh;
                        fh.Visible = true;
                        fh.Selected = true;
                        fh.Hovered = true;
                    }
                }
                else
                {
                    this.activeHead = value;
                }
                
                // Exactly one head ends up Selected; the active head is also forced Visible and
                // Hovered, so it keeps its hover look after the mouse leaves.
                foreach (Object o in heads)
                {
                    HeadSheet t = (HeadSheet)o;
                    if (t == activeHead)
                    {
                        t.Selected = true;
                        t.Visible = true;
                        t.Hovered = true;
                    }
                    else
                    {
                        t.Selected = false;
                        t.Hovered = false;
                    }
                }
                Invalidate();
                // ActiveChanged is raised only when a head is active, so clearing the strip raises
                // no event here.
                if (activeHead != null) OnHeadChanged(new HeadChangedEventArgs(activeHead, HeadChangeType.ActiveChanged));
            }
        }
        /// <summary>
        /// 控件大小
        /// </summary>
        [DefaultValue(typeof(Size), "180,120")]
        [Category("Welroren")]
        public new Size Size
        {
            get { return base.Size; }
            set
            {
                if (base.Size == value)
                    return;
                // Size hides the base property so a changed size also rebuilds the header strip
                // and dock padding.
                base.Size = value;
                updateLayout();
            }
        }
        /// <summary>
        /// 增加一个格
        /// </summary>
        /// <param name="head"></param>
        public void AddHead(HeadSheet head)
        {
            // The collection's change event reaches onHeadsChanged, which activates the new head
            // unless initialization is in progress.
            heads.Add(head);
        }

        /// <summary>
        /// 添加一系列格子
        /// </summary>
        /// <param name="headCollection"></param>
        public void AddRange(IList headCollection)
        {
            heads.AddRange(headCollection);
        }

        /// <summary>
        /// 移除一个格
        /// </summary>
        /// <param name="head"></param>
        public void RemoveHead(HeadSheet head)
        {
            int index = heads.Indexof(head);
            if (index > -1)
            {
                heads.Remove(head);
            }
            if (heads.Count > 0)
            {
                if (heads[index - 1] != null)
                    ActiveHead = heads[index - 1];
                else
                    ActiveHead = heads.FirstVisibleHead;
            }
            else
            {
                ActiveHead = null;
            }
        }
        /// <summary>
        /// 移除所有格子
        /// </summary>
        public void RemoveAll()
        {
            // After the heads are cleared, ActiveHead is set to null, which lets the setter
            // unselect all heads and repaint.
            heads.RemoveAll();
            ActiveHead = null;
        }
        /// <summary>
        /// 格子更改事件，将具体的格子构造成事件的唯一参数
        /// </summary>
        /// <param name="e"></param>
        public void OnHeadChanged(HeadChangedEventArgs e)
        {
            // HeadChanged receives only the event arguments, with no sender.
            if (HeadChanged != null) HeadChanged(e);
        }
        /// <summary>
        /// 格子关闭前事件
        /// </summary>
        /// <param name="e"></param>
        public void OnHeadClosing(HeadClosingEventArgs e)
        {
            if (HeadClosing != null) HeadClosing(e);
        }
        /// <summary>
        /// 格子关闭后事件
        /// </summary>
        /// <param name="e"></param>
        public void OnHeadClosed(EventArgs e)
        {
            // Unlike the other two events, HeadClosed is raised with this control as sender.
            if (HeadClosed != null) HeadClosed(this, e);
        }

        /// <summary>
        /// 绘制过程
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            workRectangle = this.ClientRectangle;
            // With a 4-pixel border the width and height shrink by 2, so a line centred on the
            // reduced edge ends exactly at the client edge.
            workRectangle.Width = workRectangle.Width - ClientRectangleBordWidth / 2;
            workRectangle.Height = workRectangle.Height - ClientRectangleBordWidth / 2;
            
            // When nothing is active during a paint, the first head is activated; the setter
            // raises ActiveChanged and invalidates again.
            if (ActiveHead == null && heads.Count > 0) ActiveHead = heads[0];
            //绘制抬头的各个部分
            CalcHeadOptions(e.Graphics);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            //设置格子状态         
            for (int i = 0; i < heads.Count; i++)
            {
                HeadSheet currentHead = heads[i];
                if (!currentHead.Visible)
                {
                    // Hidden heads are still drawn in the designer so they can be edited.
                    if (!DesignMode) continue;
                }
                if (!AllowDraw(currentHead)) continue;

                // IsDrawn marks heads drawn in this pass; the underline logic below uses it for
                // the active head and the collection's DrawnCount.
                currentHead.IsDrawn = true;
                DrawHead(e.Graphics, currentHead);
            }

            //活动格子在itabcontrol底部位置
            int activeBottomY = (int)HEADHEIGHT;
            // One pen draws the underline and the border around the content area.
            Pen borderPen = new Pen(ClientRectangleBordColor, ClientRectangleBordWidth);
            // With no visible or no drawn tabs, a single line spans the full width at the strip's
            // bottom edge.
            if (heads.VisibleCount == 0 || heads.DrawnCount == 0)
            {
                e.Graphics.DrawLine(borderPen, new Point(0, HEADHEIGHT), new Point(workRectangle.Width, HEADHEIGHT));
            }
            else
            {
                if (ActiveHead != null && ActiveHead.IsDrawn)
                {
                    activeBottomY = (int)ActiveHead.HeadRectangle.Bottom;
                    // The underline is drawn to the left and right of the active tab, leaving a
                    // gap under it so the active tab appears open towards the content area.
                    e.Graphics.DrawLine(borderPen, 0f, activeBottomY, ActiveHead.HeadRectangle.Left, activeBottomY);
                    e.Graphics.DrawLine(borderPen, ActiveHead.HeadRectangle.Right, activeBottomY, workRectangle.Width, activeBottomY);
                }
            }

            //绘制控件四周边框
            Point[] points = new Point[]{ new Point(0,HEADHEIGHT),new Point(0, HEADHEIGHT), 
                new Point(0,workRectangle.Height),new Point(workRectangle.Width ,workRectangle.Height), new Point(workRectangle.Width, HEADHEIGHT)};
            // The points trace the left, bottom and right sides from the strip's bottom edge; the
            // top edge of the content area comes from the underline drawn above.
            e.Graphics.DrawLines(borderPen, points);
            borderPen.Dispose();
        }

        /// <summary>
        /// 大小改变时
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Resizes during initialization are skipped; the constructor's finally block runs
            // updateLayout once initialization ends.
            if (initing)
                return;
            updateLayout();
        }
        /// <summary>
        /// 单击到格子
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button activates a tab; a click between or beyond tabs changes
            // nothing.
            if (e.Button != MouseButtons.Left)
                return;
          
            HeadSheet head = GetHeadByPoint(e.Location);
            if (head != null)
                ActiveHead = head;
        }
        /// <summary>
        /// 移动格子
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            HeadSheet head = GetHeadByPoint(e.Location);
            // Hover flags change only while the pointer is over a tab; the active head always
            // stays hovered.
            if (head != null)
            {
                foreach (HeadSheet sheet in heads)
                {
                    if (sheet == ActiveHead) sheet.Hovered = true;
                    else
                    {
                        if (head == sheet) sheet.Hovered = true;
                        else sheet.Hovered = false;
                    }
                }
                this.Invalidate(headButtonRect);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the control clears hover from every head except the active one.
            foreach (HeadSheet sheet in heads)
            {
                if (sheet == ActiveHead) sheet.Hovered = true;
                else sheet.Hovered = false;
            }
            this.Invalidate(headButtonRect);
        }

        /// <summary>
        /// 切换到下一个格子
        /// </summary>
        /// <param name="forward"></param>
        public void SelectNextHead(bool forward)
        {
            int newIndex = ActiveIndex;
            int tabCount = heads.Count;

            if (tabCount == 0)
                return;

            if (forward)
            {
                // The index wraps around; for example, with 3 heads moving forward from index 2
                // gives (2+1)%3 = 0, and moving back from 0 gives (0+3-1)%3 = 2.
                newIndex = (newIndex + 1) % tabCount;
            }
            else
            {
                newIndex = (newIndex + tabCount - 1) % tabCount;
            }
            ActiveIndex = newIndex;
        }

        #region ISupportInitialize 成员
        public void BeginInit()
        {
            this.initing = true;
        }

        public void EndInit()
        {
            this.initing = false;
        }

        #endregion

        #region helper method
        /// <summary>
        /// 根据鼠标点击位置获取当前格子对象
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        internal HeadSheet GetHeadByPoint(Point p)
        {
            HeadSheet returnHead = null;
            for (int i = 0; i < heads.Count; i++)
            {
                // A tab starting beyond the header strip is never hit, in line with AllowDraw,
                // which does not draw such tabs.
                if (heads[i].HeadRectangle.Contains(p) && heads[i].HeadRectangle.Left <= headButtonRect.Width) return heads[i];
            }
            return returnHead;
        }
        /// <summary>
        /// 格子有更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onHeadsChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            HeadSheet tempSheet = e.Element as HeadSheet;
            // Added heads become active and raise ActiveChanged and then Added; during
            // initialization additions stay silent. Removals and other changes are always
            // reported.
            if (e.Action == CollectionChangeAction.Add)
            {
                if (!initing)
                {
                    ActiveHead = tempSheet;
                    OnHeadChanged(new HeadChangedEventArgs(tempSheet, HeadChangeType.Added));
                }
            }
            else if (e.Action == CollectionChangeAction.Remove)
            {
                OnHeadChanged(new HeadChangedEventArgs(tempSheet, HeadChangeType.Removed));
            }
            else
            {
                OnHeadChanged(new HeadChangedEventArgs(tempSheet, HeadChangeType.Changed));
            }
        }
        /// <summary>
        /// 菜单项被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The clicked item's Tag is read as the head to activate.
            HeadSheet head = e.ClickedItem.Tag as HeadSheet;
            this.ActiveHead = head;
        }

        private void updateLayout()
        {
            InitHeadRect();
            base.DockPadding.Left = 1;
            base.DockPadding.Right = 1;
            // The top padding of HEADHEIGHT+1, that is 41, keeps docked children below the tab
            // strip; the other sides leave one pixel for the border.
            base.DockPadding.Top = HEADHEIGHT + 1;
            base.DockPadding.Bottom = 1;
        }
        private void InitHeadRect()
        {
            this.headButtonRect = new Rectangle(0, 0, this.ClientRectangle.Width, HEADHEIGHT);
        }
        private void CalcHeadOptions(Graphics g)          
        {
            Font headTitleFont = this.Font;
            totalHeadWidth = 0;
            int tempXPos = 0;
            foreach (HeadSheet head in heads)
            {
                // Tabs are placed side by side at 202-pixel steps (200 wide plus 2 spacing) until
                // the running total reaches the strip width. For a 500-pixel strip, tabs start at
                // 0, 202 and 404, and later heads get no new rectangle; the third tab overruns the
                // edge but is still drawn because its left edge lies inside.
                if (head.Visible && totalHeadWidth < headButtonRect.Width)
                {
                    SizeF size = g.MeasureString(head.Caption, headTitleFont, MAXCAPTIONSIZE, textFormat);
                    // CaptionWidth is stored on the head; the drawing in this class measures the
                    // caption again rather than reading it.
                    head.CaptionWidth = (int)size.Width;
                    head.HeadRectangle = new RectangleF(tempXPos, STARTYPOS, HEADWIDTH, HEADHEIGHT);
                    tempXPos += HEADWIDTH + HEADSPACE;
                    totalHeadWidth += HEADWIDTH + HEADSPACE;
                }
            }
        }

        private bool AllowDraw(HeadSheet head)
        {
            // A tab is drawn only when its left edge lies inside the strip and its rectangle has a
            // positive width.
            if (head.HeadRectangle.Left > headButtonRect.Width) return false;
            else if (head.HeadRectangle.Width <= 0) return false;
            else return true;
        }

        /// <summary>
        /// 绘制当前抬头标签的外边框，上下面的标签背景，当前选中标签的背景
        /// </summary>
        /// <param name="head"></param>
        private void DrawHead(Graphics g, HeadSheet head)       
        {
            RectangleF headRect = head.HeadRectangle;
            g.DrawRectangle(SystemPens.ControlDark, headRect.X, headRect.Y, headRect.Width, headRect.Height);

            if (tabImage != null)
            {
                // The active tab's background is stretched 5 pixels lower, so it overlaps the
                // underline drawn beneath the strip.
                if (head == ActiveHead) g.DrawImage(tabImage, headRect.X, headRect.Y, headRect.Width, headRect.Height + 5);
                else g.DrawImage(tabImage, headRect.X, headRect.Y, headRect.Width, headRect.Height);
            }
            Font headFont = this.Font;
            SizeF textSize = g.MeasureString(head.Caption, headFont, MAXCAPTIONSIZE, textFormat);

            //绘制抬头边框内的箭头图片和文字的组合
            float tempWidth = 0;
            if (tabPointImage != null)
            {
                // The marker, a 15-pixel gap and the caption together form one block. For example,
                // with a 16-pixel marker and a 60-pixel caption the block is 91 wide, which is
                // under 200, so it is centred.
                tempWidth = tabPointImage.Width + textSize.Width + 15;
                if (tempWidth < HEADWIDTH)
                {
                    Point tabPointPoint = Point.Empty;
                    //将图片和文字组合体大致放于中间处
                    tabPointPoint = new Point((int)(head.HeadRectangle.Left + (head.HeadRectangle.Width - tempWidth) / 2), (int)(head.HeadRectangle.Top + head.HeadRectangle.Height / 2 - tabPointImage.Height / 2));
                    g.DrawImage(tabPointImage, tabPointPoint);

                    // Continuing the example, the caption starts 54+16+15 = 85 pixels into the tab
                    // and gets the remaining 200-54-16-15 = 115 pixels of width.
                    float tempCaptionWidth = HEADWIDTH - (tabPointPoint.X - head.HeadRectangle.X) - tabPointImage.Width - 15;
                    RectangleF tempRect = new RectangleF(tabPointPoint.X + tabPointImage.Width + 15, (head.HeadRectangle.Height - headFont.Height) / 2, tempCaptionWidth, headFont.Height);
                    using (SolidBrush tempBrash = new SolidBrush(this.ForeColor))
                        g.DrawString(head.Caption, headFont, tempBrash, tempRect, textFormat);
                }
                else
                {
                    Point tabPointPoint = Point.Empty;
                    // When the block is too wide for the tab, the marker is placed at the tab's
                    // left edge and the caption takes the rest of the width, trimmed with an
                    // ellipsis.
                    tabPointPoint = new Point((int)head.HeadRectangle.Left, (int)(head.HeadRectangle.Top + head.HeadRectangle.Height / 2 - tabPointImage.Height / 2));
                    g.DrawImage(tabPointImage, tabPointPoint);

                    float tempCaptionWidth = HEADWIDTH - tabPointImage.Width - 15;
                    RectangleF tempRect = new RectangleF(head.HeadRectangle.Left + tabPointImage.Width + 15, (head.HeadRectangle.Height - headFont.Height) / 2, tempCaptionWidth, headFont.Height);
                    using (SolidBrush tempBrash = new SolidBrush(this.ForeColor))
                        g.DrawString(head.Caption, headFont, tempBrash, tempRect, textFormat);
                }
            }
            else    //只绘制抬头的文字
            {
                tempWidth = textSize.Width;
                // Without a marker, a caption narrower than the tab is centred horizontally. For
                // example, a 60-pixel caption starts at left + 70. A wider caption is drawn into
                // the whole tab rectangle and trimmed.
                if (tempWidth < HEADWIDTH)
                {
                    RectangleF tempRect = new RectangleF(head.HeadRectangle.Left + (head.HeadRectangle.Width - tempWidth) / 2, (head.HeadRectangle.Height - headFont.Height) / 2, tempWidth, headFont.Height);
                    using (SolidBrush tempBrash = new SolidBrush(this.ForeColor))
                        g.DrawString(head.Caption, headFont, tempBrash, tempRect, textFormat);
                }
                else
                {
                    using (SolidBrush tempBrash = new SolidBrush(this.ForeColor))
                        g.DrawString(head.Caption, headFont, tempBrash, head.HeadRectangle, textFormat);
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "DynamicHead";
            this.Size = new System.Drawing.Size(312, 237);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
