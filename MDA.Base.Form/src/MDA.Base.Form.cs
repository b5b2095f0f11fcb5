/*
 * Provides three plugins. OpenFormForCommand subscribes to its bar item's click and builds a
 * FormOpener in Activate. It passes the opener the form name (a fixed FormName or the FormExpr
 * expression) and its own DoBeforeOpen as the before-open step. On click it reads the current
 * record and hands it to the opener. DoBeforeOpen runs BeforeOpen, ANDs the Where2 and Where
 * conditions bound to that record, stores the result on the second form's main table and opens
 * that entity if it is inactive. GridCustomDrawFooter turns the grid footer on and paints two
 * computed, coloured texts in it, and ValuesSelectEditor restricts parameter editing to a single
 * selection.
 */
using System;
using System.Windows.Forms;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Forms;
using System.Data;
using Welroren.MDA.PlugIn;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Drawing;
using DevExpress.XtraTreeList;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// 打开窗体表单的插件_命令
    /// 将打开窗体进行封装
    /// 主要用于在按钮（或者弹出菜单按钮）的点击事件中调用插件方法，打开表单
    /// 所有如果打开表单很方便地可以重用
    /// 非常推荐使用
    /// </summary>
    public class OpenFormForCommand : BasePlugin_BarItem
    {
        /// <summary>
        /// 表单打开器，核心
        /// </summary>
        protected FormOpener<IRecContext> Opener { get; private set; }

        /// <summary>
        /// Only tested against null in Activate: when set then, the item's enabled state follows
        /// whether a current record exists, and the expression itself is passed to the opener.
        /// </summary>
        private IExpr<bool, IRecContext> fCondition;
        /// <summary>
        /// 打开表单的条件，主要用于除非表单管理外的环境下，自行进行判断返回true才打开表单
        /// 表达式参数：打开表单时的当前数据
        /// </summary>
        public IExpr<bool, IRecContext> Condition
        {
            get { return fCondition; }
            set { fCondition = value; }
        }

        /// <summary>
        /// Read once in Activate: a non-empty value is wrapped in a ConstExpr that returns the same
        /// name for every record. Changing it after activation does not reach the opener.
        /// </summary>
        private string fFormName;
        /// <summary>
        /// 要打开的窗体名，不空时优先使用本属性，否则使用下面的FormExpr决定的动态窗体名
        /// </summary>
        public string FormName
        {
            get { return fFormName; }
            set { fFormName = value; }
        }

        /// <summary>
        /// Empty means the entity's main table (MTable), otherwise GetTable(TableName, true). The
        /// click handler, the enable check and DoBeforeOpen all choose the record this way.
        /// </summary>
        private string fTableName;
        /// <summary>
        /// 在当前表单实体中指定哪表作为打开表单的条件及下面的条件字段与Txt等的值来源与实体表
        /// </summary>
        public string TableName
        {
            get { return fTableName; }
            set { fTableName = value; }
        }

        private IExpr<string, IRecContext> fFormExpr;
        /// <summary>
        /// 要打开何窗体名来决定，也决是动态窗体名来决定
        /// </summary>
        public IExpr<string, IRecContext> FormExpr
        {
            get { return fFormExpr; }
            set { fFormExpr = value; }
        }

        /// <summary>
        /// Evaluated with the open context, then its placeholders are bound against the current
        /// record by DBHelper.BindSqlString and ANDed with the result of Where.
        /// </summary>
        private IExpr<string, FormOpenPluginContext> fWhere2;
        /// <summary>
        /// 打开窗体时作为条件的 SQL 表达式或键值对列表
        /// 该表达式支持 &FieldName& 或 ##FieldName##（使用 ## 可处理值为 null 的情况）
        /// 这里的FieldName指的是上面的TableName表的字段名
        /// 生成条件SQL示例："LinkCode"="&LinkCode&" and "RecordKind"=0
        /// TagJson: {"LinkCode":"&LinkCode&","RecordKind":0}
        /// 或直接指定插件的名称（必须继承自 IBasePlugin_CreateFilterInfo 接口），
        /// 如"p_get_spQry_whereConditionStr_SP(this,FirstForm.BindItem.FirstRec())"
        /// 有了两个Where，这一个全面，非常推荐直接使用这个where
        /// </summary>
        protected IExpr<string, FormOpenPluginContext> Where2
        {
            get { return fWhere2; }
            set { fWhere2 = value; }
        }

        /// <summary>
        /// Evaluated with the current record itself rather than the open context, then bound and
        /// ANDed after Where2.
        /// </summary>
        private IExpr<string, IRecContext> fWhere;
        /// <summary>
        /// 打开窗体时作为条件的 SQL 表达式或键值对列表
        /// 该表达式支持 &FieldName&（使用 ## 可处理值为 null 的情况）
        /// 这里的FieldName指的是上面的TableName表的字段名
        /// 生成条件SQL示例："LinkCode"="&LinkCode&" and "RecordKind"=0
        /// TagJson: {"LinkCode":"&LinkCode&","RecordKind":0}
        /// 或直接指定插件的名称（必须继承自 IBasePlugin_CreateFilterInfo 接口），
        /// 如"p_get_spQry_whereConditionStr_SP(this,FirstForm.BindItem.FirstRec())"
        /// 如果有了Where2就可以不用这个where
        /// </summary>
        public IExpr<string, IRecContext> Where
        {
            get { return fWhere; }
            set { fWhere = value; }
        }

        
        /// <summary>
        /// Called first inside DoBeforeOpen; returning false stops it before any filter is set on
        /// the second form.
        /// </summary>
        private IExpr<bool, FormOpenPluginContext> fBeforeOpen;
        /// <summary>
        /// 在打开前的自定义代码等插入点以外还需要的事件（外部）插入点
        /// </summary>
        public IExpr<bool, FormOpenPluginContext> BeforeOpen
        {
            get { return fBeforeOpen; }
            set { fBeforeOpen = value; }
        }

        private IExpr<bool, FormOpenPluginContext> fAfterOpen;
        /// <summary>
        /// 在打开后的自定义代码等插入点以外还需要的事件（外部）插入点
        /// </summary>
        public IExpr<bool, FormOpenPluginContext> AfterOpen
        {
            get { return fAfterOpen; }
            set { fAfterOpen = value; }
        }

        /// <summary>
        /// Flags are tested bitwise. Only PerformFixWhereFirst is checked here, choosing between
        /// FixQryInfo and QryInfo.
        /// </summary>
        private FormOpenerOption fOpenOptions;
        /// <summary>
        /// 打开表单的选项，考虑到了打开已有表单的同时 “定位到当前记录”、“并进行查询”、或“总是关闭表单再重开”、
        /// 或“（当有指定表名时）已有表单的实体设置清空后再查询”等这四项过程的组合的方便的设置与选择，每一项都是可以独立地选择可多选
        /// </summary>
        public FormOpenerOption OpenOptions
        {
            get { return fOpenOptions; }
            set { fOpenOptions = value; }
        }

        /// <summary>
        /// Copied to Opener.NewForm at the end of Activate.
        /// </summary>
        private bool fNewForm;
        /// <summary>
        /// 打开的同时或打开后是否关闭打开时的此插件所在的表单，两种方式均可
        /// （此属性的设置在基类的OpenForm方法调用的前后均可,OpenForm使用的是此本属性）
        /// </summary>
        public bool NewForm
        {
            get { return fNewForm; }
            set { fNewForm = value; }
        }

        /// <summary>
        /// Passed to the FormOpener constructor in Activate.
        /// </summary>
        private bool fSameEntity;
        /// <summary>
        /// 与打开时的表单共用实体
        /// （此属性的设置在基类的OpenForm方法调用的前后均可,OpenForm使用的是此本属性）
        /// </summary>
        public bool SameEntity
        {
            get { return fSameEntity; }
            set { fSameEntity = value; }
        }

        public OpenFormForCommand(IBarItem sender) : base(sender) { }

        protected override void Activate()
        {
            base.Activate();

            var aItem = Owner;
            (aItem as BarItem).ItemClick += OpenFormForCommand_ItemClick;
            // The handler is attached only when Condition is non-null at activation, so setting
            // Condition later leaves the item always enabled.
            if (Condition != null) aItem.BarEnableCheck += aItem_BarEnableCheck;
            // Example: FormName "Orders" yields a constant expression returning "Orders" for any
            // record. An empty FormName makes FormExpr decide the name per record. In both cases
            // DoBeforeOpen, not BeforeOpen directly, is the opener's before-open step.
            if (string.IsNullOrEmpty(FormName))//如果指定了静态窗体名称则以窗体名称优先否则以窗体名称的表达式为准
                Opener = new FormOpener<IRecContext>(Owner, Condition, FormExpr, new EventExpr<bool, FormOpenPluginContext>(DoBeforeOpen, ""), AfterOpen, OpenOptions, SameEntity);
            else
                Opener = new FormOpener<IRecContext>(Owner, Condition, new ConstExpr<string, IRecContext>(FormName),
                    new EventExpr<bool, FormOpenPluginContext>(DoBeforeOpen, ""), AfterOpen, OpenOptions, SameEntity);
            Opener.NewForm = NewForm;
        }

        /// <summary>
        /// Enables the bar item only while the chosen table has a current record.
        /// </summary>
        void aItem_BarEnableCheck(object sender, EventArgs e)
        {
            if (Condition == null) return;
            var form = Owner.Owner;
            // A hidden form is skipped, so the item keeps its last enabled state.
            if (!form.AsForm.Visible) return;
            IRecContext rec;
            if (string.IsNullOrEmpty(TableName))
                rec = form.Entity.MTable.CurrentRecord(false);
            else
                rec = form.Entity.GetTable(TableName, true).CurrentRecord(false);
            (Owner as BarItem).Enabled = rec != null;
        }

        /// <summary>
        /// 在命令上点击处理打开表单的醒目
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenFormForCommand_ItemClick(object sender, ItemClickEventArgs e)
        {
            var form = Owner.Owner;
            // CurrentRecord(false) may give null; the null record is still passed to the opener.
            IRecContext rec;
            if (string.IsNullOrEmpty(TableName))
                rec = form.Entity.MTable.CurrentRecord(false);
            else
                rec = form.Entity.GetTable(TableName, true).CurrentRecord(false);
 
            // The opener's out result is not used here.
            bool re;
            Opener.DoOpenForm(sender, Owner.Owner, rec,out re);
        }
        /// <summary>
        /// 打开前得处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool DoBeforeOpen(object sender, FormOpenPluginContext e)
        {
            // A cancellation set earlier ends here before BeforeOpen runs or any filter is built.
            if (e.Cancel ) return false;

            if (BeforeOpen != null)
            {
                if (!BeforeOpen.GetValue(sender, e)) return false;
            }

            TWhereInfo qryWhereInfo = null;

            string sqlwhere1 = null;
            // The record is read again from e.FirstForm rather than taken from the click handler.
            IRecContext rec;
            if (string.IsNullOrEmpty(TableName))
                rec = e.FirstForm.Entity.MTable.CurrentRecord(false);
            else
                rec = e.FirstForm.Entity.GetTable(TableName, true).CurrentRecord(false);

            if (Where2 != null)
            {
                  sqlwhere1 = Where2.GetValue(sender, e);
                  sqlwhere1 = DBHelper.BindSqlString(sqlwhere1, rec);
            }

            string sqlwhere2 = null;
            if (Where != null)
            {
                sqlwhere2 = Where.GetValue(sender, rec);
                sqlwhere2 = DBHelper.BindSqlString(sqlwhere2, rec);
            }

            // Example: Where2 gives "A=1" and Where gives "" gives one AND item. If both are
            // empty, qryWhereInfo stays null.
            if (! string.IsNullOrEmpty(sqlwhere1) || !string.IsNullOrEmpty(sqlwhere2))
            {
                qryWhereInfo = new TWhereInfo();
                if (!string.IsNullOrEmpty(sqlwhere1)) qryWhereInfo.AddSql(TWhereItemOperator.And, sqlwhere1);
                if (!string.IsNullOrEmpty(sqlwhere2)) qryWhereInfo.AddSql(TWhereItemOperator.And, sqlwhere2);
            }

            MDTable t = e.SecondForm.Entity.MTable;

            // With PerformFixWhereFirst the condition becomes the fixed query info, or is added to
            // the existing fixed info. Otherwise it replaces QryInfo, and null is assigned when no
            // condition was built.
            if ((OpenOptions & FormOpenerOption.PerformFixWhereFirst) == FormOpenerOption.PerformFixWhereFirst)
            {
                if (t.FixQryInfo == null)
                    t.FixQryInfo = qryWhereInfo;
                else
                    t.FixQryInfo.AddQryInfo(qryWhereInfo);
            }
            else
            {
                t.QryInfo = qryWhereInfo;
            }

            bool re = true;
            // Only an inactive table is opened here. An already active one returns true without a
            // new query in this method.
            if (!t.Active)
                re = e.SecondForm.Entity.Open();
            return re;
        }

        protected override void Deactivate()
        {
            var barItem = Owner as BarItem;
            if (barItem != null) barItem.ItemClick -= OpenFormForCommand_ItemClick;
            if (Owner != null) Owner.BarEnableCheck -= aItem_BarEnableCheck;
            // Opener is null if Activate never ran.
            if (Opener != null) Opener.Dispose();
            base.Deactivate();
        }
    }

    /// <summary>
    /// 基本网格式表格尾部绘制1
    /// </summary>
    public class GridCustomDrawFooter : BasePlugin_IPresentItem
    {
        /// <summary>
        /// The four expressions below are evaluated on every footer paint with a RecEventContext of
        /// the grid's focused row, or null when no row is focused.
        /// </summary>
        private IExpr<string, IRecContext> fFooterValue1;
        /// <summary>
        /// 当前数据处理获得尾部值1
        /// </summary>
        public IExpr<string, IRecContext> FooterValue1
        {
            get { return fFooterValue1; }
            set { fFooterValue1 = value; }
        }

        private IExpr<string, IRecContext> fFooterValue2;
        /// <summary>
        /// 当前数据处理获得尾部值2
        /// </summary>
        public IExpr<string, IRecContext> FooterValue2
        {
            get { return fFooterValue2; }
            set { fFooterValue2 = value; }
        }

        /// <summary>
        /// Must yield a boxed Color, since the paint handler casts the result directly. When unset,
        /// black is used.
        /// </summary>
        private IExpr<object, IRecContext> fFooterValue1Color;
        /// <summary>
        /// 当前数据处理获得第一尾部显示值的颜色
        /// </summary>
        public IExpr<object, IRecContext> FooterValue1Color
        {
            get { return fFooterValue1Color; }
            set { fFooterValue1Color = value; }
        }

        /// <summary>
        /// When unset, blue is used.
        /// </summary>
        private IExpr<object, IRecContext> fFooterValue2Color;
        /// <summary>
        /// 当前数据处理获得第二尾部显示值的颜色
        /// </summary>
        public IExpr<object, IRecContext> FooterValue2Color
        {
            get { return fFooterValue2Color; }
            set { fFooterValue2Color = value; }
        }

        private int fDrawStyle;
        /// <summary>
        /// 自定义绘制显示的方式
        /// 1:水平方式
        /// 2:垂直方式
        /// </summary>
        public int DrawStyle
        {
            get { return fDrawStyle; }
            set { fDrawStyle = value; }
        }

        public GridCustomDrawFooter(IEditWrapper owner)
            : base(owner)
        { }

        /// <summary>
        /// Set in Activate. gridView stays null unless the main view is a GridView, and then no
        /// handlers are attached.
        /// </summary>
        MDGridControl gridControl = null;
        DevExpress.XtraGrid.Views.Grid.GridView gridView = null;
        /// <summary>
        /// The footer is always filled with this colour before the texts are drawn.
        /// </summary>
        Color footRowBackColor = Color.White;
        protected override void Activate()
        {
            gridControl = Owner.EditItem as MDGridControl;
            if (gridControl != null && gridControl.MainView is DevExpress.XtraGrid.Views.Grid.GridView)
                gridView = gridControl.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gridView != null)
            {
                // When the form loads a format, the footer options are applied after that load,
                // presumably so the format does not overwrite them. The handler is removed before
                // being added so repeated activation attaches it once.
                if (Owner.Owner.HasFormat) {
                    gridControl.AfterLoadFormat -= gridControl_AfterLoadFormat;
                    gridControl.AfterLoadFormat += gridControl_AfterLoadFormat;
                }
                else gridControl_AfterLoadFormat(gridControl);
                gridView.CustomDrawFooter -= gridView_CustomDrawFooter;
                gridView.CustomDrawFooter += gridView_CustomDrawFooter;
            }
            base.Activate();
        }

        void gridControl_AfterLoadFormat(IUnit obj)
        {
            // Shows the footer row that CustomDrawFooter paints and enables its context menu.
            gridView.OptionsView.ShowFooter = true;
            gridView.OptionsMenu.EnableFooterMenu = true;
        }

        /// <summary>
        /// Fills the footer, draws a slate-grey line along its top edge, then draws each text one
        /// character at a time at a fixed step.
        /// </summary>
        void gridView_CustomDrawFooter(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {

            e.Appearance.BackColor = footRowBackColor;
            e.Appearance.FillRectangle(e.Cache, e.Bounds);
            Pen pen = new Pen(Color.SlateGray);
            e.Graphics.DrawLine(pen, new PointF(e.Bounds.Location.X, e.Bounds.Location.Y), new PointF(e.Bounds.X + e.Bounds.Width, e.Bounds.Y));
            pen.Dispose();

            DataRow row = gridControl.FocusedRow;
            // A colour expression returning anything but a Color throws InvalidCastException here.
            Color fooTextColor1 = (Color)(FooterValue1Color == null ? Color.Black : FooterValue1Color.GetValue(this, row == null ? null : new RecEventContext(row)));
            Color fooTextColor2 = (Color)(FooterValue2Color == null ? Color.Blue : FooterValue2Color.GetValue(this, row == null ? null : new RecEventContext(row)));
            string colValue1 = string.Empty;
            if (FooterValue1 != null)
                colValue1 = FooterValue1.GetValue(this, row == null ? null : new RecEventContext(row));
            string colValue2 = string.Empty;
            if (FooterValue2 != null)
                colValue2 = FooterValue2.GetValue(this, row == null ? null : new RecEventContext(row));
            SizeF size = e.Graphics.MeasureString(colValue1, e.Appearance.Font);
            // Value 1 starts at this left offset, vertically centred at y1.
            float x1 = 4;
            float y1 = e.Bounds.Y;
            // Vertical centring: with a bounds height of 30 and a text height of 14, y1 moves down
            // by 8. The condition uses e.Bounds while the offset uses e.Info.Bounds.
            if (size.Height < e.Bounds.Height)
                y1 += (e.Info.Bounds.Height - size.Height) / 2;

            // This becomes the per-character step: the widest single character of either text, but
            // never below 10. For example, if the widest character is 12 wide, every character is
            // placed 12 apart.
            float h = 10;//每个字符的间距

            bool hasValue1 = false;
            // The assignment inside the condition records whether value 1 is present for the
            // drawing step below.
            if (hasValue1 = !string.IsNullOrEmpty(colValue1))
            {
                float max1 = 0;
                foreach (char c in colValue1)
                {
                    float w = e.Graphics.MeasureString(c.ToString(), e.Appearance.Font).Width;
                    if (max1 < w) max1 = w;
                }
                if (max1 > h) h = max1;
            }

            bool hasValue2 = false;
            if (hasValue2 = !string.IsNullOrEmpty(colValue2))
            {
                float max2 = 0;
                foreach (char c in colValue2)
                {
                    float w = e.Graphics.MeasureString(c.ToString(), e.Appearance.Font).Width;
                    if (max2 < w) max2 = w;
                }
                if (max2 > h) h = max2;
            }

            // Value 2 follows value 1 on its line after a space (DrawStyle 1, horizontal), or stands under
            // it (2, vertical), the two lines centred together.
            float x2 = x1, y2 = y1;
            if (hasValue1 && hasValue2)
            {
                if (DrawStyle == 2) { y1 -= size.Height / 2; y2 = y1 + size.Height; }
                else x2 = x1 + (colValue1.Length + 1) * h;
            }

            if (hasValue1)
            {
                // Each brush is created per paint and disposed after drawing.
                Brush drawBrush = new SolidBrush(fooTextColor1);
                float char_x1 = x1;
                for (int i = 0; i < colValue1.Length; i++)
                {
                    string a = colValue1.Substring(i, 1);
                    e.Graphics.DrawString(a, e.Appearance.Font, drawBrush, char_x1, y1);
                    char_x1 += h;
                }
                drawBrush.Dispose();
            }

            if (hasValue2)
            {
                Brush drawBrush = new SolidBrush(fooTextColor2);
                float char_x1 = x2;
                for (int i = 0; i < colValue2.Length; i++)
                {
                    string a = colValue2.Substring(i, 1);
                    e.Graphics.DrawString(a, e.Appearance.Font, drawBrush, char_x1, y2);
                    char_x1 += h;
                }
                drawBrush.Dispose();
            }
            // Marking the event handled stops the grid's default footer drawing from replacing
            // this painting.
            e.Handled = true;
        }

        protected override void Deactivate()
        {
            // Both the paint handler and the AfterLoadFormat handler are removed.
            if (gridView != null)
                gridView.CustomDrawFooter -= gridView_CustomDrawFooter;
            if (gridControl != null)
                gridControl.AfterLoadFormat -= gridControl_AfterLoadFormat;
            base.Deactivate();
        }
    }
    /// <summary>
    /// 在值列表选择，以单选一个有选择，并以该项的内的Value进行赋值的编辑器
    /// </summary>
    public class ValuesSelectEditor : PluginParamEditorBase
    {
        /// <summary>
        /// Returning false for every context limits the editor to choosing one item.
        /// </summary>
        protected override bool IsMultiSelect(PluginParamEditorContext e)
        {
            return false;
        }
    }

}
