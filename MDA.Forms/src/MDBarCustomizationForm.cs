/*
 * Extends the bar customization form with a drop-down that chooses where tool bar buttons show
 * their captions, and builds a look-and-feel menu. The drop-down lists every
 * MDBarItemCaptionOption and shows the manager's current choice on Init. Later selections are
 * written back only when the manager is an MDBarManager; for other managers the drop-down is
 * hidden. MDLookAndFeelMenu adds one check button per LookAndFeelStyle and keeps only the chosen
 * style pressed.
 */
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Customization;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 工具栏定制窗: the bars to show, and where the tool bar buttons show their captions
    /// (kept by the bar manager for this user).
    /// </summary>
    public class MDBarCustomizationForm : CustomizationForm
    {
        private readonly ComboBox captionOption = new ComboBox();
        private MDBarManager manager;

        public MDBarCustomizationForm(CustomizationControl control, UserLookAndFeel lookAndFeel)
            : base(control, lookAndFeel)
        {
            captionOption.Dock = DockStyle.Top;
            captionOption.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (MDBarItemCaptionOption option in Enum.GetValues(typeof(MDBarItemCaptionOption)))
                captionOption.Items.Add(option);
            captionOption.SelectedIndexChanged += delegate
            {
                if (manager != null && captionOption.SelectedItem != null)
                    manager.SetBarItemCaptionOption((MDBarItemCaptionOption)captionOption.SelectedItem);
            };
            Controls.Add(captionOption);
        }

        public override void Init(BarManager manager)
        {
            // The field is cleared before the drop-down is set, so the SelectedIndexChanged raised
            // by showing the current option is not written back. It is assigned only after
            // base.Init.
            this.manager = null;
            MDBarManager md = manager as MDBarManager;
            if (md != null)
                captionOption.SelectedItem = md.BarItemCaptionOption;
            captionOption.Visible = md != null;
            base.Init(manager);
            this.manager = md;
        }
    }

    /// <summary>外观菜单: fills a sub-menu with the look-and-feel styles; choosing one applies it.</summary>
    public static class MDLookAndFeelMenu
    {
        public static void Mount(BarSubItem subItem, DefaultLookAndFeel lookAndFeel, MDBarManager manager)
        {
            foreach (LookAndFeelStyle style in Enum.GetValues(typeof(LookAndFeelStyle)))
            {
                BarButtonItem item = new BarButtonItem(manager, style.ToString());
                item.ButtonStyle = BarButtonStyle.Check;
                // The button of the style now in use starts pressed.
                item.Down = lookAndFeel.LookAndFeel.Style == style;
                // Tag carries the style so that the handler shared in shape by all buttons knows
                // which style was clicked.
                item.Tag = style;
                item.ItemClick += delegate(object sender, ItemClickEventArgs e)
                {
                    lookAndFeel.LookAndFeel.Style = (LookAndFeelStyle)e.Item.Tag;
                    // Every button of the sub-menu is released except the clicked one, so the
                    // check marks follow the chosen style.
                    foreach (BarItemLink link in subItem.ItemLinks)
                    {
                        BarButtonItem button = link.Item as BarButtonItem;
                        if (button != null) button.Down = button == e.Item;
                    }
                };
                subItem.AddItem(item);
            }
        }
    }
}
