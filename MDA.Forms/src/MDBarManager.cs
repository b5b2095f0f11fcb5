/*
 * Extends the DevExpress bar manager with four additions: a caption placement for toolbar items, a
 * static main manager, an owned customization form, and layout save and load for the form-format
 * interface. The caption placement is shared by every instance and kept in the current user's
 * registry. Init reads the placement from the registry and sets the main manager; the read is
 * repeated for each new manager until the registry key exists. SetBarItemCaptionOption writes the
 * placement back, and SetBarItemCaptionOptions applies it through reflection to the items of each
 * bar except the main menu. Loading a layout restores it, closes the stream and then raises
 * AfterLoadFormat.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Reflection;
using System.Security.Principal;
using Microsoft.Win32;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Customization;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Localization;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using System.ComponentModel.Design;
using Welroren.MDA.Utils;
using DevExpress.XtraBars.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Base.Events;
using DevExpress.XtraBars.Helpers;

namespace Welroren.MDA.Forms {
    /// <summary>
    /// Represents a manager for visual elements, which constitute the bar menus.
    /// </summary>
    public class MDBarManager : BarManager,IBarManager, ISupportFormat{
        #region Fields
        /// <summary>
        /// Name of the subkey under HKEY_CURRENT_USER that Init reads and SetBarItemCaptionOption
        /// writes; because it is a public static field, changing it redirects both for every
        /// instance.
        /// </summary>
        public static string RegKey = "BarManager";
        /// <summary>
        /// Shared by all instances, so a change made through one manager is returned by the getter
        /// of every other.
        /// </summary>
        static MDBarItemCaptionOption barItemCaptionOption;
        /// <summary>
        /// Becomes true only after a read from an existing registry key; while the key is missing,
        /// each new manager re-reads the registry and falls back to Bottom.
        /// </summary>
        static bool isGetCaptionOptionFromRegistered;
        /// <summary>
        /// Backing delegate for the AfterLoadFormat event, invoked by LoadFormatToStream.
        /// </summary>
        private Action<IUnit> afterLoadFormat;
        private bool isAllowShowMainMenu = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MDBarManager"/> class.
        /// </summary>
        public MDBarManager() {
            this.InitManager();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="MDBarManager"/> class.
        /// </summary>
        /// <param name="container"></param>
        public MDBarManager(IContainer container)
            : base(container) {
            this.InitManager();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes the manager.
        /// </summary>
        protected virtual void InitManager() {
            Init();

            // Image lists come from IconService only at run time; in design mode they are left as
            // they are.
            if (TUtility.IsRuntime) {
                this.Images = IconService.Normal.ImageList;
                this.LargeImages = IconService.Large.ImageList;
            }
        }

        #region Init
        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected void Init() {
            if (!isGetCaptionOptionFromRegistered) {
                using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(RegKey, false)) {
                    try {
                        if (Key != null) {
                            // The stored value is unboxed straight to the enum, so it must be an
                            // integer (DWORD) value; a value of another type throws and is caught
                            // below, which gives Bottom.
                            barItemCaptionOption = (MDBarItemCaptionOption)Key.GetValue("barManagerCaptionOption", (int)MDBarItemCaptionOption.Bottom);
                            isGetCaptionOptionFromRegistered = true;
                        }
                        else {
                            barItemCaptionOption = MDBarItemCaptionOption.Bottom;
                        }
                    }
                    catch {
                        barItemCaptionOption = MDBarItemCaptionOption.Bottom;
                    }
                }
            }
            // The first manager initialised at run time becomes MainManager, and later instances
            // leave it unchanged. MDBaseMultiSelectEdit and other readers of MainManager therefore
            // get that first manager.
            if (TUtility.IsRuntime && current == null)
                current = this;
        }
        #endregion

        [DefaultValue(false)]
        public bool IsAllowShowMainMenu {
            get {
               return isAllowShowMainMenu;
            }
            set {
                // Setting the same value does nothing. Otherwise the field is stored, and if a
                // main menu exists, its visibility and MDI menu merging follow the value; hiding
                // it also removes all its links. With no main menu, only the field changes.
                if (isAllowShowMainMenu != value) {
                    isAllowShowMainMenu = value;
                    if (MainMenu != null) {
                        MainMenu.Visible = value;
                        if (value)
                            MdiMenuMergeStyle = BarMdiMenuMergeStyle.Always;
                        else {
                            MdiMenuMergeStyle = BarMdiMenuMergeStyle.Never;
                            MainMenu.ClearLinks();
                        }
                    }
                }
            }
        }


        private static MDBarManager current = null;
        /// <summary>
        /// Null until a manager has been initialised at run time.
        /// </summary>
        public static MDBarManager MainManager {
            get {
                return current;
            } 
        }

        /// <summary>
        /// Releases all resources used by this instance.
        /// </summary>
        /// <param name="disposing">True to release managed resources; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The tool-tip controller is disposed and set to null, and Owner is dropped, before
            // the base class disposes the rest.
            if (Events != null) Events.Dispose();
            if (ToolTipController != null) {
                ToolTipController.Dispose();
                ToolTipController = null;
            }
            Owner = null;
            base.Dispose(disposing);
        }

        #region Bar Item Caption Option
        /// <summary>
        /// Gets or sets the position of bar item captions in the main toolbars.
        /// </summary>
        /// <value>The bar item caption option.</value>
        [XtraSerializableProperty, Browsable(false)]
        public MDBarItemCaptionOption BarItemCaptionOption {
            // Returns the shared static value, so it reflects the last SetBarItemCaptionOption
            // call made on any manager.
            get {
                return barItemCaptionOption;
            }
        }
        /// <summary>
        /// Sets the bar item caption option.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetBarItemCaptionOption(MDBarItemCaptionOption value) {
            // An unchanged value returns at once, with no registry write and no re-apply. A new
            // value updates the shared field and is written as an integer under RegKey, creating
            // the key if missing. Captions are then re-applied on this manager's bars only; other
            // managers keep their items as they are until their own SetBarItemCaptionOptions runs.
            if (barItemCaptionOption == value) return;
            barItemCaptionOption = value;
            using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(RegKey)) {
                if (Key != null) Key.SetValue("barManagerCaptionOption", (int)value);
            }
            this.SetBarItemCaptionOptions();
        }
        /// <summary>
        /// Sets the bar item caption options.
        /// </summary>
        public void SetBarItemCaptionOptions() {
            // BeginUpdate and EndUpdate in try/finally batch the changes into one refresh, and the
            // update is ended even if a reflection call throws.
            BeginUpdate();
            try {
                foreach (Bar bar in Bars) {
                    // Main-menu bars are skipped, so their captions are never changed here.
                    if (bar.IsMainMenu) continue;
                    foreach (LinkPersistInfo Info in bar.LinksPersistInfo) {
                        Type itemType = Info.Item.GetType();
                        // Properties are looked up by name because item types differ; an item
                        // without ShowCaptionOnBar or CaptionAlignment is skipped for that step
                        // only.
                        PropertyInfo propertyInfo = itemType.GetProperty("ShowCaptionOnBar");
                        if (propertyInfo != null) {
                            // None hides the caption; any other option shows it.
                            if (barItemCaptionOption == MDBarItemCaptionOption.None)
                                propertyInfo.SetValue(Info.Item, false, null);
                            else
                                propertyInfo.SetValue(Info.Item, true, null);
                        }
                        // Alignment is only set when captions are shown.
                        if (barItemCaptionOption != MDBarItemCaptionOption.None) {
                            propertyInfo = itemType.GetProperty("CaptionAlignment");
                            if (propertyInfo != null) {
                                // The option's integer value is reused as a
                                // BarItemCaptionAlignment, so every member of
                                // MDBarItemCaptionOption other than None must share its numeric
                                // value with the alignment it stands for.
                                int alignment = (int)barItemCaptionOption;
                                propertyInfo.SetValue(Info.Item, (BarItemCaptionAlignment)alignment, null);
                            }
                        }
                    }
                }
            }
            finally {
                EndUpdate();
            }
        }
        #endregion

        public override void EndInit() {
            base.EndInit();
        }

        #region Add form to customize bar
        /// <summary>
        /// Creates the customization form and returns its instance.
        /// </summary>
        /// <returns>An instance of the CustomizationForm class.</returns>
        protected override CustomizationForm OnCreateCustomizationForm() {
            // A CreateCustomizationForm handler may supply the form, but it is used only if it is
            // an MDBarCustomizationForm. Otherwise a new one is built from a clone of the active
            // customization localizer and the default look and feel.
            MDBarCustomizationForm newForm = null;
            CreateCustomizationFormEventArgs e = new CreateCustomizationFormEventArgs(null);
            RaiseCreateCustomizationForm(e);
            if (e.CustomizationForm != null)
                newForm = e.CustomizationForm as MDBarCustomizationForm;
            if (newForm == null) newForm = new MDBarCustomizationForm(BarLocalizer.Active.Customization.Clone(), UserLookAndFeel.Default);

            newForm.Init(this);
            // The form is owned by the manager's form, so it stays above it and closes with it. If
            // there is none, the form found from the manager's Form control is tried; with no
            // owner at all, the form is made topmost instead.
            if (GetForm() != null) {
                Form form = GetForm();
                form.AddOwnedForm(newForm);
            } else {
                Form activeForm = Form.FindForm();
                if (activeForm != null) activeForm.AddOwnedForm(newForm);
                else newForm.TopMost = true;
            }
            return newForm;
        }
        #endregion
        #region Create Toolbar
        protected override void RaiseCreateToolbar(CreateToolbarEventArgs e) {
            base.RaiseCreateToolbar(e);
        }
        #endregion
        #endregion

        #region Implementation of ISupportFormat

        /// <summary>
        /// Reports that this manager does not save a format, although SaveFormatToStream still
        /// writes the bar layout when called directly.
        /// </summary>
        public bool CanSaveFormat {
            get { return false; }
        }

        /// <summary>
        /// Saves a form setting to a stream.
        /// </summary>
        /// <param name="stream">The System.IO.Stream object that represents the stream to be saved.</param>
        public void SaveFormatToStream(Stream stream) {

            SaveLayoutToStream(stream);
        }

        /// <summary>
        /// Loads a form setting from a stream.
        /// </summary>
        /// <param name="stream">The System.IO.Stream object that contains the stream to be loaded.</param>
        public void LoadFormatToStream(Stream stream) {
            // A null stream skips the restore, but AfterLoadFormat is still raised, always with a
            // null unit. The stream is closed after restoring, so callers must not use it
            // afterwards.
            if (stream != null) {
                RestoreLayoutFromStream(stream);
                stream.Close();
            }
            if (afterLoadFormat != null)
                afterLoadFormat(null);
        }

        
        /// <summary>
        /// Explicit accessors keep handlers in the private afterLoadFormat delegate.
        /// </summary>
        public event Action<IUnit> AfterLoadFormat {
            add {
                afterLoadFormat += value;
            }
            remove {
                afterLoadFormat -= value;
            }
        }
        #endregion

        /// <summary>
        /// The form this manager belongs to; it is set to null on disposal.
        /// </summary>
        public IBaseMDForm Owner { get; set; }
    }
}
