/*
 * Thin subclasses of DevExpress controls: a panel and a marquee progress bar with no added
 * behaviour, a check box whose CheckItemValue also sets the value treated as checked, and a memo
 * box that exposes the ReadOnly flag of its Properties.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace Welroren.MDA.Forms
{
    /// <summary>面板</summary>
    [ToolboxItem(true)]
    public class MDPanel : PanelControl
    {
    }

    /// <summary>复选框; CheckItemValue, when set, is the value that stands for checked</summary>
    [ToolboxItem(true)]
    public class MDCheckBox : CheckEdit
    {
        private object checkItemValue;

        [DefaultValue(null)]
        public object CheckItemValue
        {
            get { return checkItemValue; }
            set
            {
                checkItemValue = value;
                // A null value is kept in the field but leaves Properties.ValueChecked as it was,
                // so the last non-null value stays the checked value.
                if (value != null)
                    Properties.ValueChecked = value;
            }
        }
    }

    /// <summary>跑马进度条</summary>
    [ToolboxItem(true)]
    public class MDMarqueeProgressBar : MarqueeProgressBarControl
    {
    }
}

namespace Welroren.MDA.Forms
{
    /// <summary>多行文字输入框</summary>
    [ToolboxItem(false)]
    public class MDBaseMultilineTextBox : MemoEdit
    {
        public bool ReadOnly
        {
            // ReadOnly reads and writes Properties.ReadOnly and stores nothing itself, so the two
            // values can never differ.
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; }
        }
    }
}
