/*
 * Binds a control to a named source of an MDEntityClient and, through MDFieldBind, to one field of
 * that source's table. Setting BindString or Entity runs Bind, which looks up SourceName in the
 * entity's SourceList. When the source is found, Bind unbinds the old table, swaps BindSource
 * (which also sets Table), then binds the new table. Each step calls Table.DoDataBind for the
 * stored control and raises BindChanging or BindChanged. The entity can be supplied lazily through
 * GettingEntity. The two TypeConverter classes let the designer edit and display these bind
 * objects as properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using Microsoft.Win32;

using Welroren.MDA.Utils;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>
    /// 数据绑定基类
    /// </summary>
    [Editor(typeof(MDTableNameEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(MDDataBindConverter))]
    public class MDDataBind
    {
        /// <summary>数据实体</summary>
        protected MDEntityClient entity = null;
        /// <summary>绑定表</summary>
        protected TBindSource bindSource = null;
        /// <summary>当前查询表</summary>
        protected MDTable table = null;
        /// <summary>绑定对象</summary>
        protected Control control = null;

        /// <summary>绑定改变前事件</summary>
        public event EventHandler BindChanging = null;
        /// <summary> 绑定改变后事件</summary>
        public event EventHandler BindChanged = null;
        /// <summary> 获取实体时事件</summary>
        public event EventHandler GettingEntity = null;

        /// <summary>构造</summary>
        public MDDataBind()
        {

        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="control">Control</param>
        public MDDataBind(Control control)
            : this()
        {
            // Kept so DoDataBind knows which control to unbind and rebind.
            this.control = control;
        }

        /// <summary>绑定字符串</summary>
        protected string bindString = string.Empty;
        /// <summary>
        /// 绑定字段
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public virtual string BindString
        {
            get { return bindString; }
            set
            {
                // Only a real change rebinds. The base class uses the whole string as the source
                // name; for example, "Orders" binds to the source named Orders.
                if (bindString != value)
                {
                    bindString = value;
                    SourceName = BindString;
                    Bind();
                }
            }
        }
        private string sourceName = string.Empty;
        /// <summary>
        /// 查询名称
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string SourceName
        {
            get { return sourceName; }
            protected set
            {
                if (sourceName != value)
                    sourceName = value;
            }
        }

        /// <summary>
        /// 数据实体
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public MDEntityClient Entity
        {
            get
            {
                // With no entity yet, GettingEntity subscribers can assign one; an assignment
                // through the Entity setter also runs Bind. With no subscriber, or if none
                // assigns, null is returned.
                if (entity == null)
                    if (GettingEntity != null)
                        GettingEntity(this, EventArgs.Empty);
                return entity;
            }
            set
            {
                // Assigning the same entity does nothing. Any other value, including null, runs
                // Bind again, and Bind returns early when the entity is null.
                if (entity != value)
                {
                    entity = value;
                    Bind();
                }
            }
        }
        /// <summary>
        /// 绑定表
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TBindSource BindSource
        {
            get { return bindSource; }
            set
            {
                // Table always follows the source: it becomes the source's table, or null when the
                // source is cleared.
                if (bindSource != value)
                {
                    bindSource = value;
                    if (bindSource != null)
                        Table = bindSource.Table;
                    else
                        Table = null;
                }
            }
        }

        /// <summary>
        /// 数据表
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MDTable Table
        {
            get { return table; }
            private set
            {
                if (table != value)
                    table = value;
            }
        }
        /// <summary>
        /// 控件
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Control
        {
            get { return control; }
        }

        /// <summary>
        /// 绑定改变前执行
        /// </summary>
        protected virtual void DoBindChanging()
        {
            // The old table is told to unbind the control before subscribers run, so they see the
            // binding already being released.
            if (Table != null)
                Table.DoDataBind(false, control);

            if (BindChanging != null)
                BindChanging(this, EventArgs.Empty);
        }


        /// <summary>
        /// 绑定改变后执行
        /// </summary>
        protected virtual void DoBindChanged()
        {
            // The new table binds the control before BindChanged fires, so handlers can rely on
            // the control showing the new data.
            if (Table != null)
                Table.DoDataBind(true, control);

            if (BindChanged != null)
                BindChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 绑定
        /// </summary>
        protected virtual void Bind()
        {
            // Binding needs a source name, an entity and a SourceList entry under that name. If
            // any is missing, the current binding stays as it is and no events fire.
            if ((!String.IsNullOrEmpty(SourceName)) && (Entity != null))
            {
                if ((Entity != null) && (entity.SourceList[SourceName] != null))
                {
                    // Order matters. DoBindChanging and DoBindChanged act on whatever Table holds
                    // at that moment, so the old table is unbound before BindSource is replaced
                    // and the new one is bound after.
                    DoBindChanging();
                    BindSource = Entity.SourceList[SourceName].Source;
                    DoBindChanged();
                }
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public virtual void Close()
        {
            // Unbinds the current table and raises BindChanging, but never BindChanged. Setting
            // Entity to null runs Bind, whose read of Entity can raise GettingEntity again; Bind
            // then does nothing while the entity stays null.
            DoBindChanging();
            Entity = null;
            BindSource = null;
            Table = null;
        }

    }

    /// <summary>
    /// 数据字段绑定类
    /// </summary>
    [TypeConverter(typeof(MDFieldBindConverter))]
    public class MDFieldBind : MDDataBind
    {
        /// <summary>
        /// 构造
        /// </summary>
        public MDFieldBind()
        {

        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="control">Control</param>
        public MDFieldBind(Control control)
            : base(control)
        {

        }

        /// <summary>
        /// 字段
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MDField Field
        {
            get
            {
                // Re-read from the table on every access while a table and a field name exist, so
                // the field follows table changes. Otherwise the last cached field is returned,
                // which is null after Close.
                if ((Table != null) && (!String.IsNullOrEmpty(FieldName)))
                    field = Table.Fields[FieldName];
                return field;
            }
            private set
            {
                if (field != value)
                    field = value;
            }
        }

        /// <summary>
        /// Hooks handler to the UpdatableChanged of the table and the field and to the PositionChanged of the source;
        /// the action returned unhooks it from those same objects, also after the bind has changed
        /// </summary>
        public Action HookUpdatable(EventHandler handler)
        {
            // The three objects are copied into locals so the returned action unsubscribes from
            // these same instances. Table and Field must be non-null at this point; only the
            // source may be null.
            MDTable table = Table;
            MDField field = Field;
            TBindSource source = BindSource;
            table.UpdatableChanged += handler;
            field.UpdatableChanged += handler;
            if (source != null)
                source.PositionChanged += handler;
            return delegate
            {
                table.UpdatableChanged -= handler;
                field.UpdatableChanged -= handler;
                if (source != null)
                    source.PositionChanged -= handler;
            };
        }

        /// <summary>
        /// 绑定字段
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string BindString
        {
            get { return base.BindString; }
            set
            {
                if (bindString != value)
                {
                    bindString = value;
                    // Expects "source.field". For example, "Orders.Amount" sets SourceName to
                    // Orders and FieldName to Amount. Any other number of parts keeps the previous
                    // names, and Bind still runs with them.
                    string[] sList = TStringHelper.Split(bindString, '.', true);
                    if ((sList != null) && (sList.Length == 2))
                    {
                        SourceName = sList[0];
                        FieldName = sList[1];
                    }
                    Bind();
                }
            }
        }
        /// <summary>
        /// 查询名称
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string SourceName
        {
            get { return base.SourceName; }
            // Passes straight to the base so the base setter's change check applies.
            protected set { base.SourceName = value; }
        }

        private string fieldName = string.Empty;
        /// <summary>
        /// 字段名
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string FieldName
        {
            get { return fieldName; }
            private set
            {
                if (fieldName != value)
                    fieldName = value;
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            // The base Close clears Table first, so the Field getter can no longer refresh from
            // the table, and the cached field is then cleared.
            base.Close();
            Field = null;
        }


        private MDField field = null;

    }


    /// <summary>
    /// 数据混运类
    /// </summary>
    public class MDDataBindConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// Lets text typed in the property grid be offered for conversion.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            else
                return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Text is not parsed. The bind object the property already holds is returned, so
            // editing the text keeps the existing instance.
            if ((value is string) && (context != null))
            {
                MDDataBind bind = (context.PropertyDescriptor.GetValue(context.Instance)) as MDDataBind;
                if (bind != null)
                {
                    return bind;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Strings pass through unchanged. Any other value is handed to the base conversion.
            if (value is string)
                return value;
            else
            {
                if ((destinationType == typeof(string)) && (context != null))
                {
                    MDDataBind bind = (context.PropertyDescriptor.GetValue(context.Instance)) as MDDataBind;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }

    /// <summary>
    /// MDFieldBind 混运类
    /// </summary>
    public class MDFieldBindConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // For display, the property shows the bound field's caption in parentheses; a field
            // captioned Amount shows "(Amount)". With no bind object, or a field that cannot be
            // resolved, it shows "(None)".
            if ((destinationType == typeof(string)) && (context != null))
            {
                MDFieldBind fieldBind = (context.PropertyDescriptor.GetValue(context.Instance)) as MDFieldBind;
                if ((fieldBind != null) && (fieldBind.Field != null))
                    return string.Format("({0})", fieldBind.Field.Caption );
                else
                    return "(None)";
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
