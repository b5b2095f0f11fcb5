/*
 * A combo box bound to a table field through MDFieldBind. Whenever the bind changes, it drops the
 * previous updatable hook and Text binding, hooks the new field, refreshes its read-only state and
 * binds Text to the field's column. It is read-only unless the field and its table are updatable
 * and the bind source has a current row. Dispose unhooks the handlers and closes the field bind
 * and color helper.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
  [ToolboxItem(true)]
  public class MDComboBox : MDBaseComboBox, Welroren.MDA.Base.IUnit
  {
    private MDFieldBind fieldBind = null;
    private Binding binding = null;
    /// <summary>
    /// Detach action returned by HookUpdatable; calling it removes the updatable handlers it added.
    /// </summary>
    private Action unbindHandlers = null;
    private MDControlColor colors;

    public MDComboBox()
      : base()
    {
      colors = new MDControlColor(this);

      fieldBind = new MDFieldBind(this);
      fieldBind.BindChanged += new EventHandler(onBindChanged);
    }

    public MDComboBox(IEditWrapper editWrapper)
      : this()
    {
      this.EditWrapper = editWrapper;
      this.ToolTip = editWrapper.Define.ToolTip;
    }


    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("栏位")]
    [DesignVisible(true)]
    [Category("资料")]
    public MDFieldBind DataBind
    {
      get
      {
        return fieldBind;
      }
    }

    [DesignVisible(false)]
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

    private void onBindChanged(object sender, EventArgs e)
    {
      // Old handlers and the old binding are removed before new ones are added, so a rebind never
      // leaves two hooks or two bindings.
      if (unbindHandlers != null)
      {
        unbindHandlers();
        unbindHandlers = null;
      }
      if (fieldBind.Field != null)
      {
        unbindHandlers = fieldBind.HookUpdatable(Table_UpdatableChanged);
        // Called once at once so the read-only state matches the new field without waiting for a
        // change event.
        Table_UpdatableChanged(fieldBind.Field, EventArgs.Empty);
      }
      if (binding != null)
      {
        this.DataBindings.Remove(binding);
        binding = null;
      }
      if (fieldBind.Field != null)
        binding = this.DataBindings.Add("Text", fieldBind.BindSource, fieldBind.Field.ColumnName, true);
    }

    void Table_UpdatableChanged(object sender, EventArgs e)
    {
      if (!DesignMode)
      {
        try
        {
          // A field and table that are both updatable still give read-only when Position is -1, as
          // in an empty source.
          this.Properties.ReadOnly = !(fieldBind.Field.Updatable &&
                                      fieldBind.Field.Table.Define.IsUpdatable) ||
                                      fieldBind.BindSource.Position < 0;
        }
        finally
        {
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (fieldBind != null)
      {
        fieldBind.BindChanged -= new EventHandler(onBindChanged);
        if (unbindHandlers != null)
        {
          unbindHandlers();
          unbindHandlers = null;
        }
        if (this.fieldBind.Field != null)
          this.fieldBind.Field.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
        if (this.fieldBind.Table != null)
          this.fieldBind.Table.UpdatableChanged -= new EventHandler(Table_UpdatableChanged);
        if (this.fieldBind.BindSource != null)
          this.fieldBind.BindSource.PositionChanged -= new EventHandler(Table_UpdatableChanged);
        // The field bind is closed and cleared, so a second Dispose skips this block.
        fieldBind.Close();
        fieldBind = null;
      }
      this.EditWrapper = null;
      if (colors != null)
      {
        colors.Close();
        colors = null;
      }
      base.Dispose(disposing);
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IEditWrapper EditWrapper { get; set; }
  }
}
