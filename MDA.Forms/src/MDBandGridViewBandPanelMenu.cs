/*
 * Supplies the right-click menu for a band header in a banded grid view. Init records the band
 * under the pointer. CreateItems then appends band commands after the base grid items: fixing to
 * the left or right, adding a child or sibling band, hiding the band, opening the band chooser and
 * editing the caption. Each handler acts on that stored band, so Init must run before the items
 * are created or clicked.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Forms
{
    public class MDBandGridViewBandPanelMenu:GridViewMenu
    {
        public MDBandGridViewBandPanelMenu(GridView view):base(view){
        }
        GridBand Band;
        public override void Init(object info)
        {
            // The cast yields null when the menu opens for something other than a band, and
            // CreateItems then adds only the base items.
            Band = info as GridBand;
            base.Init(info);
        }
        protected override void CreateItems()
        {
            base.CreateItems();
            if (Band == null) return;

            bool IsFirstBand = (Band.BandLevel == 0);
            // IsOnlyBand counts visible top-level bands, so the hide item's flag is false when
            // this is the single visible top-level band. TUtility.IsRuntime is also passed to the
            // add and hide items.
            bool IsOnlyBand = (Band.BandLevel == 0 && Band.View.Bands.VisibleBandCount == 1);
            bool HasChild = Band.Columns.Count > 0;
            // The check state mirrors the band's current Fixed value, and IsFirstBand is handed to
            // both fixing items.
            Items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.LeftFixBand, new EventHandler(OnLeftFixBand), Band.Fixed == FixedStyle.Left, false, IsFirstBand));
            Items.Add(MDCreateGridMenuItem.CreateMenuCheckItem(GridMenuID.RightFixBand, new EventHandler(OnRightFixBand), Band.Fixed == FixedStyle.Right, false, IsFirstBand));
            Items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.AddChildBand, new EventHandler(OnAddChildBand), true,TUtility.IsRuntime));
            Items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.AddSameLevelBand, new EventHandler(OnAddSameLevelBand), false,TUtility.IsRuntime));
            Items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.VisibleGridband, new EventHandler(OnVisibleGridband), false,!IsOnlyBand&&TUtility.IsRuntime));
            Items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.ShowBandChooser, new EventHandler(OnShowBandChooser), false));
            Items.Add(MDCreateGridMenuItem.CreateMenuItem(GridMenuID.SetBandCaption, new EventHandler(OnSetBandCaption), true));
        }
        /// <summary>
        /// The new band takes its name from the view when the view implements IAddGridBand;
        /// otherwise it keeps its default name.
        /// </summary>
        private void AddChildBand(GridBand ParentBand)
        {
            MDGridBand newBand = new MDGridBand();
            IAddGridBand addIntf = View as IAddGridBand;
            if (addIntf != null)
                newBand.Name = addIntf.GetBandName();
            ParentBand.Children.Add(newBand);
        }
        void OnLeftFixBand(object sender, EventArgs e)
        {
            // Checked is the item's state after the click: checked pins the band to the left edge,
            // and unchecked clears any fixing.
            if ((sender as DevExpress.Utils.Menu.DXMenuCheckItem).Checked)
                Band.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
            else
                Band.Fixed = FixedStyle.None;
        }
        void OnRightFixBand(object sender, EventArgs e)
        {
            if ((sender as DevExpress.Utils.Menu.DXMenuCheckItem).Checked)
                Band.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
            else
                Band.Fixed = FixedStyle.None;
        }

        void OnAddChildBand(object sender, EventArgs e)
        {
            AddChildBand(Band);
        }
        void OnAddSameLevelBand(object sender, EventArgs e)
        {
            MDGridBand newBand = new MDGridBand();
            IAddGridBand addIntf = View as IAddGridBand;
            if (addIntf != null)
                newBand.Name = addIntf.GetBandName();
            // A top-level band (BandLevel 0) gets its sibling in the view's own band collection,
            // while a nested band gets it among its parent's children.
            if (Band.BandLevel == 0)
                Band.View.Bands.Add(newBand);
            else
                Band.ParentBand.Children.Add(newBand);
        }
        [Obsolete("Delete it,wangwu")]
        void OnDelGridBand(object sender, EventArgs e)
        {
            if (Band.BandLevel == 0 && Band.View.Bands.Count == 1)
                return;//至少有一个
            if (Band.BandLevel != 0)
                Band.ParentBand.Children.Remove(Band);
            else
                Band.View.Bands.Remove(Band);
            Band.Dispose();
        }
        void OnVisibleGridband(object sender, EventArgs e)
        {
            // This test uses the total top-level band count, so a lone top-level band is never
            // hidden.
            if (Band.BandLevel == 0 && Band.View.Bands.Count == 1)
                return;
            Band.Visible = false;
        }
        void OnShowBandChooser(object sender, EventArgs e){
            View.ColumnsCustomization();
        }
        void OnSetBandCaption(object sender, EventArgs e)
        {
            // The dialog is filled with the current caption and is disposed by the using block.
            // The caption changes only when the user confirms with OK.
            using (MDStringFormDesign strDesign = new MDStringFormDesign())
            {
                strDesign.StrValue = Band.Caption;
                if (strDesign.ShowDialog() == DialogResult.OK)
                    Band.Caption = strDesign.StrValue;
            }
        }
    }
}
