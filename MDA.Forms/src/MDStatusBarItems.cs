using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using Welroren.MDA.Core;

namespace Welroren.MDA.Forms
{
    /// <summary>工具栏按钮标题的位置 (the numbers of BarItemCaptionAlignment); None hides the captions</summary>
    public enum MDBarItemCaptionOption
    {
        None = -1,
        Left = BarItemCaptionAlignment.Left,
        Top = BarItemCaptionAlignment.Top,
        Right = BarItemCaptionAlignment.Right,
        Bottom = BarItemCaptionAlignment.Bottom
    }

    /// <summary>状态栏上的文字项, sorted on the bar by its section</summary>
    public class MDBarStaticItem : BarStaticItem, IStatusBarSection
    {
        public MDBarStaticItem(StatusBarSection sectionNo)
        {
            SectionNo = sectionNo;
        }

        public StatusBarSection SectionNo { get; set; }
    }

    /// <summary>状态栏上的编辑项, sorted on the bar by its section</summary>
    public class MDBarEditItem : BarEditItem, IStatusBarSection
    {
        public MDBarEditItem(StatusBarSection sectionNo)
        {
            SectionNo = sectionNo;
        }

        public StatusBarSection SectionNo { get; set; }
    }

    /// <summary>状态栏的跑马进度条</summary>
    public class StatusMarqueeProgressBar : RepositoryItemMarqueeProgressBar
    {
    }
}
