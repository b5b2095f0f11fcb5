/*
 * Defines one control on a form as loaded from a database row, and works out its display text and
 * relations lazily from the objects it references. Field, Function, Command and Table are resolved
 * through the owning Form, which is found by Form_ID and then cached. The reference IDs are tested
 * in a fixed order (field, function, command, then table), and the first nonzero one supplies the
 * title and tooltip. Layout comes from Parent_ID: Container looks up the parent, and SubControls
 * scans the form's controls for children. Duplicate and Clone make shallow copies bound to another
 * form ID.
 */
using System;
using Welroren.MDA.Utils;
using Tag = System.UInt32;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 用于通用显示的标记
    /// </summary>
    [Serializable]
    public class ControlDefine : BaseModalObject<int>, IInheritedChildItem<int>, ISupportName
    {
        /// <summary>
        /// Title used when the control references no field, function, command or table.
        /// </summary>
        private const String UnAssignTitle = "_Untitled";
        /// <summary>
        /// Caches the derived title once it has been computed, so a later change to the referenced
        /// object's title is not seen.
        /// </summary>
        private String _Control_Title;//建立时确定的显示标题
        private String _Category;
        /// <summary>
        /// Not serialized, so after deserialization the Form getter looks it up again from Form_ID.
        /// </summary>
        [NonSerialized]
        private FormDefine _Form;
        /// <summary>
        /// A form "Order" with control "Amount" and IDs 3 and 17 gives "Order.Amount(ID=3.17)".
        /// Building the text forces the Form lookup.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}.{1}(ID={2}.{3})", Form.Form_Name, Control_Name, Form_ID, ID);
        }

        #region 公共属性
        public int Form_ID { get; private set; }
        public int Control_No { get; private set; }
        public string Control_Name { get; set; }
        /// <summary>
        /// 显示标题
        /// </summary>
        public string Control_Title
        {
            get
            {
                // An empty string counts as unset, so an empty title read from the database leads
                // to a derived title.
                if (String.IsNullOrEmpty(_Control_Title))
                {
                    if (Field_ID != 0)
                        _Control_Title = Field.Title;
                    else if (Function_ID != 0)
                        _Control_Title = Function.Title;
                    else if (Command_ID != 0)
                        _Control_Title = Command.Title;
                    else if (ETable_ID != 0)
                        _Control_Title = Table.Title;
                    else
                        _Control_Title = UnAssignTitle;
                }
                return _Control_Title;
            }
            set
            {
                _Control_Title = value;
            }
        }
        public String Category
        {
            // Null means unset. Without a field the getter returns an empty string without caching
            // it, so the check runs again on every read.
            get
            {
                if (_Category == null)
                {
                    if (Field_ID != 0)
                        _Category = Field.Category;
                    else
                        return string.Empty;
                }
                return _Category;
            }
            private set
            {
                // Empty input is stored as null so that the getter falls back to the field's
                // category.
                if (!String.IsNullOrEmpty(value))
                {
                    _Category = value;
                }
                else
                    _Category = null;
            }
        }
        public int ControlType_ID { get; private set; }
        public int ETable_ID { get; private set; }
        public int Field_ID { get; private set; }
        public int Function_ID { get; private set; }
        public int Command_ID { get; private set; }
        public int CommandForm_ID { get; private set; }
        public bool IsNative { get; private set; }
        public bool IsActive { get; private set; }
        public int Parent_ID { get; set; }
        public int Ancestor_ID { get; set; }
        public Guid Control_UID { get; private set; }
        public String Props { get; private set; }
        /// <summary>
        /// 提示信息的文字
        /// </summary>
        public String HintText { get; set; }
        public override long Timestamp { get; set; }

        #endregion

        /// <summary>
        /// Resolves through the form's entity tables with the existence flag set. The setter stores
        /// only the ID.
        /// </summary>
        public EntityTableDefine Table
        {
            get
            {
                if (ETable_ID == 0) return null;
                return Form.Entity.Tables[ETable_ID, true];
            }
            set
            {
                if (value == null)
                    ETable_ID = 0;
                else
                    ETable_ID = value.ID;
            }
        }
        /// <summary>
        /// 编号
        /// </summary>
        public Int32 Control_ID { get { return m_ID; } }
        /// <summary>
        /// Needs both Field_ID and ETable_ID. The field is looked up under the ID of the table that
        /// the entity table wraps, not under ETable_ID.
        /// </summary>
        public FieldDefine Field
        {
            get
            {
                if (Field_ID == 0 || ETable_ID == 0)
                    return null;
                return FieldDefine.GetByID(Table.Table.ID, Field_ID, true);
            }
        }
        public FunctionDefine Function
        {
            get
            {
                if (Function_ID == 0)
                    return null;
                return Form.Entity.Funcs[Function_ID, true];
            }
        }
        public CommandDefine Command
        {
            get
            {
                if (Command_ID == 0)
                    return null;
                return Form.Commands[Command_ID, true];
            }
        }
        public ControlTypeDefine ControlType
        {
            get
            {
                return ControlTypeDefine.GetByID(ControlType_ID, true);
            }
        }
        public IEditBuilder ControlBuilder
        {
            get
            {
                return ControlType.Builder;
            }
        }
        /// <summary>
        /// Builds a new list on each call by scanning all controls of the form. It returns only
        /// direct children, in the order Form.Controls lists them.
        /// </summary>
        public System.Collections.Generic.List<ControlDefine> SubControls
        {
            get
            {
                System.Collections.Generic.List<ControlDefine> list = new System.Collections.Generic.List<ControlDefine>();
                foreach (ControlDefine cd in Form.Controls)
                {
                    if (cd.Parent_ID == Control_ID)
                        list.Add(cd);
                }
                return list;
            }
        }
        public bool IsContainer
        {
            get
            {
                return ControlType.IsContainer;
            }
        }

        public ControlDefine Container
        {
            get
            {
                // A zero Parent_ID marks a top-level control, and any other value is looked up on
                // the same form.
                return Parent_ID == 0 ? null : ControlDefine.GetByID(Form_ID, Parent_ID, true);
            }
        }
        public FormDefine Form
        {
            get
            {
                // The first access loads the form by ID and throws if it is absent, and later
                // accesses reuse the cached instance.
                if (_Form == null)
                    _Form = FormDefine.GetByID(this.Form_ID, true);
                return _Form;
            }
        }

        /// <summary>
        /// 如果HintText有值则返回HintText，否则如果关联字段则取字段HintText或Title,否则返回控件Title
        /// </summary>
        public string ToolTip
        {
            get
            {
                // The first nonzero reference ID decides the source, even when that object has no
                // hint, in which case its title is used.
                if (!string.IsNullOrEmpty(HintText))
                    return HintText;
                else if (Field_ID != 0)
                {
                    if (!string.IsNullOrEmpty(Field.HintText))
                        return Field.HintText;
                    else
                        return Field.Field_Title;
                }
                else if (Function_ID != 0)
                {
                    if (!string.IsNullOrEmpty(Function.HintText))
                        return Function.HintText;
                    else
                        return Function.Function_Title;
                }
                else if (Command_ID != 0)
                {
                    if (!string.IsNullOrEmpty(Command.HintText))
                        return Command.HintText;
                    else
                        return Command.Command_Title;
                }
                else
                    return Control_Title;
            }
        }

        #region 替代性属性IObjectByID<int>
        public override String No
        {
            get
            {
                // Joins the form ID and the control name, for example "3.Amount", so names are
                // unique only within one form.
                return Form_ID + "." + Control_Name;
            }
            set
            {
                String[] s = value.Split('.');
                switch (s.Length)
                {
                    case 2:
                        break;
                    case 1:
                        break;
                }
            }
        }
        public override String Name
        {
            get
            {
                return Control_Name;
            }
            set
            {
            }
        }
        /// <summary>
        /// Aliases Control_Title, and assigning an empty value lets the title be derived again on
        /// the next read.
        /// </summary>
        public string Title
        {
            get
            {
                return Control_Title;
            }
            set
            {
                Control_Title = value;
            }
        }
        #endregion

        /// <summary>
        /// The form is looked up first. When checkExits is false, a missing form or control gives
        /// null.
        /// </summary>
        public static ControlDefine GetByID(int Form_ID, int Control_ID, bool checkExits)
        {
            FormDefine fd = FormDefine.GetByID(Form_ID, checkExits);
            if (fd == null)
                return null;
            return fd.Controls[Control_ID, checkExits];
        }
        public static ControlDefine GetByName(String FormName, String ControlName, bool checkExits)
        {
            FormDefine fd = FormDefine.GetByName(FormName, checkExits);
            if (fd == null)
                return null;
            return fd.Controls[ControlName, checkExits];
        }
        /// <summary>
        /// Shallow copy in which every field, including Control_ID and Parent_ID, is kept and only
        /// Form_ID changes.
        /// </summary>
        internal ControlDefine Duplicate(int Form_ID)
        {
            ControlDefine cd = MemberwiseClone() as ControlDefine;
            cd.Form_ID = Form_ID;
            return cd;
        }

        #region IInheritedChildItem<int> 成员

        /// <summary>
        /// Parent is cast with as, so a parent that is not a FormDefine ends in a null dereference.
        /// </summary>
        public IInheritedChildItem<int> Clone(Object Parent)
        {//只复制当前控件对象
            ControlDefine cd = MemberwiseClone() as ControlDefine;
            cd.Form_ID = (Parent as FormDefine).ID;
            return cd;
        }
        /// <summary>
        /// A missing Control_Name is replaced from the ID in hex, for example ID 255 becomes
        /// "C__FF". Category passes through its setter, which turns empty text into null.
        /// Ancestor_ID is not read here.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["Control_ID"].AsInt;
            Form_ID = reader["Form_ID"].AsInt;
            Control_No = reader["Control_No"].AsInt;
            Control_Name = reader["Control_Name"].AsString;
            if (String.IsNullOrEmpty(Control_Name))
                Control_Name = string.Format("C__{0:X}", ID);
            Control_Title = reader["Control_Title"].AsString;
            Category = reader["Category"].AsString;
            ControlType_ID = reader["ControlType_ID"].AsInt;
            ETable_ID = reader["ETable_ID"].AsInt;
            Field_ID = reader["Field_ID"].AsInt;
            Function_ID = reader["Function_ID"].AsInt;
            CommandForm_ID = reader["CommandForm_ID"].AsInt;
            Command_ID = reader["Command_ID"].AsInt;
            IsNative = reader["IsNative"].AsBool;
            IsActive = reader["IsActive"].AsBool;
            Props = reader["Props"].AsString;
            Form_ID = reader["Form_ID"].AsInt;
            HintText = reader["HintText"].AsString;
            Parent_ID = reader["Parent_ID"].AsInt;
            Control_UID = reader["Control_UID"].AsGuid;
        }
        #endregion

        #region ISupportName 成员

        /// <summary>
        /// Exposes Name through the explicit interface.
        /// </summary>
        string ISupportName.ObjectName
        {
            get
            {
                return Name;
            }
        }

        #endregion
    }
}
