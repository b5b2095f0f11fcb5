/*
 * A DevExpress simple button that MDButtonBuilder sets up in one of three ways from its
 * definition: bound to a data field, tied to a function client, or plain with a caption. On click
 * it first runs the function client, after committing the current row of every grid bound to the
 * entity's tables. It then clicks the matching toolbar bar item if one resolves, and finally fires
 * the bound field's relation logic for the current row. UpdateState and UpdateText resync the
 * enabled state and caption from the function client or bar item, and the view info draws the
 * button with a transparent back colour in a forced selected state.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using BaseForm = System.Windows.Forms.Form;

namespace Welroren.MDA.Forms
{
    [System.ComponentModel.ToolboxItem(true)]
    public class MDButton : DevExpress.XtraEditors.SimpleButton, IUnit,IStateUpdate
    {
        public MDButton()
        {
            base.AllowFocus = true;
            base.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;            
            // TabStop is off so keyboard tabbing skips the button, while FocusOnMouseDown still
            // lets a mouse click give it focus.
            this.TabStop = false;
            this.FocusOnMouseDown = true;
            // Created for every button, even unbound ones, so DataBind is non-null until Dispose.
            fieldBind = new MDFieldBind(this);
        }
        /// <summary>
        /// Copies the tooltip from the definition, so editWrapper and its Define must not be null
        /// here.
        /// </summary>
        public MDButton(IEditWrapper editWrapper)
            : this()
        {
            this.EditWrapper = editWrapper;
            this.ToolTip = editWrapper.Define.ToolTip;
        }
        private Size GetMaxSize(string Caption)
        {
            int width = 30;
            int height =  18;           
            Graphics g = this.CreateGraphics();
            Size size = g.MeasureString(Caption, this.Font).ToSize();
            width = Math.Max(20,size.Width + width);
            height = Math.Max(height, size.Height + 4);
            return new Size(width, height);
        }

        private MDFieldBind fieldBind;
        [Category("资料")]
        [DisplayName("栏位")]
        [DesignVisible(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MDFieldBind DataBind
        {
            get
            {
                return fieldBind;
            }
        }
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }
        private MDFunctionClient funcClient;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MDFunctionClient FuncClient
        {
            get
            {
                return funcClient;
            }
            set
            {
                // Assigning the same client does nothing, and assigning null only clears it,
                // leaving name, image and text as they were; a new client gives the button the
                // function's name, image and title.
                if (funcClient == value) return;
                funcClient = value;
                if (value == null) return;
                if (funcClient != null)
                {
                    this.Name = funcClient.Define.Function_Name;
                    this.Image = funcClient.Image;
                    if (funcClient.Define != null)
                        this.Text = funcClient.Define.Function_Title;
                }
            }
        }
        private IBarItem barItem;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IBarItem BarItem
        {
            get
            {
                // Re-resolves the bar item on every read, asking the owner by the definition's
                // command name; when any link in that chain is null, the item resolved last time
                // is returned instead.
                if (this.EditWrapper != null && this.EditWrapper.Owner != null &&
                    this.EditWrapper.Define != null && this.EditWrapper.Define.Command != null)
                    barItem = this.EditWrapper.Owner.GetBarItem(this.EditWrapper.Define.Command.Command_Name, false);
                return barItem;
            }
        }



        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            // Makes every paint go through MDEllipseButtonViewInfo.
            return new MDEllipseButtonViewInfo(this);
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (funcClient != null)
            {
                // the function takes the rows of the grids with their edits ended (a tick just cleared in a cell, its row still focused)
                foreach (MDTable table in funcClient.Entity.Tables)
                    if (table.GetBindControl(typeof(MDGridControl)) is MDGridControl grid) grid.MainView.UpdateCurrentRow();
                // The client is passed itself as the argument to Execute.
                funcClient.Execute(funcClient);
            }
            // A button can both run a function and click a bar item; the bar item fires only when
            // the resolved item is a DevExpress BarItem.
            if (BarItem as DevExpress.XtraBars.BarItem != null)
                ((DevExpress.XtraBars.BarItem)BarItem).PerformClick();
            // Runs last, after the function and bar item, and reads the current row from the
            // binding's source.
            if (fieldBind!=null && fieldBind.Field!=null)
                fieldBind.Field.Relation(fieldBind.Field, fieldBind.BindSource.Row);
        }



        #region IUnit 成员
        private IEditWrapper dy;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEditWrapper EditWrapper
        {
            get
            {
                return dy;
            }
            set
            {
                dy = value;
            }
        }
        public bool FocusOnMouseDown
        {
            get { return base.FocusOnMouseDown; }
            set { base.FocusOnMouseDown = value; }
        }
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Closes the field binding and clears references before the base dispose; DataBind returns
        /// null afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (funcClient!=null)
                funcClient = null;
            if (fieldBind != null)
            {
                fieldBind.Close();
                fieldBind = null;
            }
            this.EditWrapper = null;
            base.Dispose(disposing);
        }

        #endregion
        /// <summary>
        /// The function client takes precedence over the bar item, and with neither the button is
        /// disabled. Enabled is only written when it differs from the current value.
        /// </summary>
        public void UpdateState()
        {
            
            bool bEnabled = false;
            if (funcClient != null)
                bEnabled = FuncClient.Enabled;
            else if (BarItem as DevExpress.XtraBars.BarItem != null)
                bEnabled = ((DevExpress.XtraBars.BarItem)BarItem).Enabled;
            if (bEnabled != this.Enabled)
                this.Enabled = bEnabled;
        }

        /// <summary>
        /// Only function-bound buttons refresh their caption; others keep the text the builder gave
        /// them.
        /// </summary>
        public void UpdateText()
        {
            if (funcClient == null) return;
            string caption = funcClient.Define.Function_Title;
            if (this.Text != caption)
                this.Text = caption;
        }


    }
    public class MDEllipseButtonViewInfo : SimpleButtonViewInfo
    {
        MDButton Button;
        public MDEllipseButtonViewInfo(MDButton owner)
            : base(owner)
        {
            Button = owner;
        }
        /// <summary>
        /// Back colour is forced transparent before the base fills in the rest, and State is set to
        /// Selected afterwards, overriding whatever state the base computed.
        /// </summary>
        protected override void UpdateButton(EditorButtonObjectInfoArgs buttonInfo)
        {
            buttonInfo.Appearance.Options.UseBackColor = true;
            buttonInfo.Appearance.BackColor = Color.Transparent;
            base.UpdateButton(buttonInfo);
            buttonInfo.State = ObjectState.Selected;
        }
    }
    public class MDButtonBuilder : BaseEditBuilder
    {
        #region IEditBuilder 成员
         /// <summary>
         /// Returns null without a definition or owner. A nonzero Field_ID takes precedence over
         /// Function_ID. A field button binds to TABLE.COLUMN in upper case (table Order and column
         /// Qty give ORDER.QTY) and is enabled only when both the field and its table are
         /// updatable.
         /// </summary>
         public override object Build(IEditWrapper editWrapper)
        {
             if (editWrapper.Define == null || editWrapper.Owner == null) return null;
            MDButton tempButton = null;
            if (editWrapper.Define.Field_ID !=0)
            {
                // The source found by table name and the field found by name must both exist, or
                // the following lines throw.
                TBindSource tempSource = editWrapper.Owner.Entity.SourceList.GetSource(editWrapper.Define.Table.Name);
                MDField tempField = tempSource.Table.Fields[editWrapper.Define.Field.Name];                
                tempButton = new MDButton(editWrapper);
                tempButton.DataBind.Entity = editWrapper.Owner.Entity;
                tempButton.DataBind.BindString = tempSource.Table.TableName.ToUpper() + "." + tempField.ColumnName.ToUpper();
                tempButton.Name = editWrapper.EditName;
                tempButton.Text = tempField.Caption;
                tempButton.Enabled = tempField.Updatable && tempField.Table.Define.IsUpdatable;
            }
            else if (editWrapper.Define.Function_ID != 0)
            {
                //工具栏上的按钮
                MDFunctionClient tempFunc = editWrapper.Owner.Entity.Funcs[editWrapper.Define.Function_ID, true];
                tempButton = new MDButton(editWrapper);
                tempButton.Name = editWrapper.EditName;
                tempButton.Text = editWrapper.Define.Control_Title;
                tempButton.FuncClient = tempFunc;
            }
            else //一般按钮
            {
                tempButton =new MDButton(editWrapper);
                tempButton.Name = editWrapper.EditName;
                tempButton.Text = editWrapper.Define.Control_Title;
            }
            
            // With a parent edit, the parent wraps the button; the wrapper is stored and returned
            // while the button itself is kept as EditItem. Otherwise the button is returned
            // directly.
            if(editWrapper.ParentEdit!=null)
            {
                object t = editWrapper.ParentEdit.CreateEdit(tempButton);
                editWrapper.Wrapper = t;
                editWrapper.EditItem = tempButton;
                return t;
            }
            else
            {
                editWrapper.EditItem = tempButton;
                return tempButton;
            }
        }
        #endregion
    }
}
