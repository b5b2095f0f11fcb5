// Part of the stand-in for the DevExpress WinForms controls (not the real suite): the bar customization
// window (shows the bars, lets the user hide/show them and add tool bars) and the bar localizer.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraBars.Customization
{
    /// <summary>The list of bars shown in the customization window.</summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class CustomizationControl : UserControl
    {
        internal readonly CheckedListBox List = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        internal readonly Button NewBar = new Button { Text = "New...", Dock = DockStyle.Bottom };
        public CustomizationControl() { Controls.Add(List); Controls.Add(NewBar); }
        public CustomizationControl Clone() => new CustomizationControl();
    }

    public class CustomizationForm : Form
    {
        BarManager manager;
        public CustomizationForm(CustomizationControl control, UserLookAndFeel lookAndFeel)
        {
            Control = control ?? new CustomizationControl();
            Text = "Customize"; ShowInTaskbar = false; FormBorderStyle = FormBorderStyle.SizableToolWindow; ClientSize = new Size(240, 300);
            Control.Dock = DockStyle.Fill;
            Controls.Add(Control);
            Control.List.ItemCheck += (s, e) => { if (Control.List.Items[e.Index] is BarEntry b) b.Bar.Visible = e.NewValue == CheckState.Checked; };
            Control.NewBar.Click += (s, e) => { manager?.AddToolbar("Custom " + (manager.Bars.Count + 1)); Fill(); };
        }
        public CustomizationControl Control { get; }
        public virtual void Init(BarManager manager) { this.manager = manager; Fill(); }
        void Fill()
        {
            Control.List.Items.Clear();
            if (manager == null) return;
            foreach (Bar b in manager.Bars) if (!b.IsMainMenu) Control.List.Items.Add(new BarEntry(b), b.Visible);
        }
        class BarEntry
        {
            public BarEntry(Bar bar) { Bar = bar; }
            public Bar Bar { get; }
            public override string ToString() => string.IsNullOrEmpty(Bar.Text) ? Bar.BarName : Bar.Text;
        }
    }
}

namespace DevExpress.XtraBars.Localization
{
    using DevExpress.XtraBars.Customization;

    public class BarLocalizer
    {
        public static BarLocalizer Active { get; set; } = new BarLocalizer();
        public virtual CustomizationControl Customization => new CustomizationControl();
    }
}
