/*
 * A DevExpress combo box base class. Its list opens on a single click, and it uses the main bar
 * manager as its menu manager. Its EditorClassInfo pairs the editor with MDRepositoryItemComboBox
 * and MDComboBoxViewInfo, so Properties can be read as that repository item type. EditValue skips
 * assignments that TUtility.Equal reports as equal. Dispose detaches the menu manager before base
 * disposal.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using Welroren.MDA.Core;
using DevExpress.XtraEditors.Registrator;
using Welroren.MDA.Utils;
using System.ComponentModel;

namespace Welroren.MDA.Forms
{
  [ToolboxItem(false)]
  public class MDBaseComboBox : ComboBoxEdit
  {
    public MDBaseComboBox()
    {
      Properties.ShowDropDown = ShowDropDown.SingleClick;
      this.MenuManager = (DevExpress.Utils.Menu.IDXMenuManager)MDBarManager.MainManager;
    }

    protected override EditorClassInfo EditorClassInfo
    {
      get
      {
        // The repository item type given here is what base.Properties holds, so the cast in
        // Properties only works while this mapping stays.
        return new EditorClassInfo("MDBaseComboBox", typeof(MDBaseComboBox), typeof(MDRepositoryItemComboBox),
          typeof(MDComboBoxViewInfo), new ButtonEditPainter(), true, EditImageIndexes.ComboBoxEdit,
          typeof(DevExpress.Accessibility.ComboBoxEditAccessible));
      }
    }

    protected override bool CanShowPopup
    {
      get
      {
        return base.CanShowPopup;
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new MDRepositoryItemComboBox Properties
    {
      get
      {
        return base.Properties as MDRepositoryItemComboBox;
      }
    }

    /// <summary>
    /// 编辑域的值
    /// </summary>
    public override object EditValue
    {
      get
      {
        return base.EditValue;
      }
      set
      {
        // An equal value returns before the base setter, so the base change handling does not run
        // again for it.
        if (TUtility.Equal(base.EditValue, value))
          return;
        base.EditValue = value;
      }
    }

    protected override void Dispose(bool disposing)
    {
      this.MenuManager = null;
      base.Dispose(disposing);
    }

    /// <summary>
    /// 可供选择的项
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new ComboBoxItemCollection Items
    {
      get
      {
        // Items live on the repository item, so they go with Properties rather than with the
        // control.
        return this.Properties.Items;
      }
    }
  }
}
