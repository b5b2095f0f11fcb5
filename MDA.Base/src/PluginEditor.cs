/*
 * Supports editing plugin parameters stored as DataTable rows. PluginParamEditorContext wraps one
 * parameter row and reads its parent plugin row, whose Owner_ID, Container_ID and MDClass_Code
 * columns identify the metadata object the plugin is attached to. From those values it resolves
 * the owner and its table, entity table, form or entity, each by a switch on the class code. It
 * also picks the editor for the parameter and writes text and value back, using CheckIsConst to
 * decide whether the value is a constant or a script. PluginEditor is an abstract validator base.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welroren.MDA.Base
{
    public abstract class PluginEditor : Welroren.MDA.Utils.IValidator
    {
        /// <summary>
        /// Virtual and empty, so a subclass that does not override it adds no errors to the
        /// manager.
        /// </summary>
        public virtual void Validate(object sender, Welroren.MDA.Utils.ErrorManager manager)
        {
        }
    }
    /// <summary>
    /// Holds a reference to a parameter DataRow rather than copies of its values, so every property
    /// reads and writes the current row contents. Only the constructors and DuplicateRow change
    /// which row is wrapped.
    /// </summary>
    public class PluginParamEditorContext
    {
        /// <summary>
        /// Maps the owner to the entity-table list of its entity. An EntityDefine gives its list
        /// directly. Functions, entity tables and forms go through Entity, and controls and
        /// commands through Form.Entity. A null owner or any other type, such as an AtomDefine or
        /// TableDefine, yields null.
        /// </summary>
        private EntityTableDefineList GetTableDefineList(Object owner)
        {
            if (owner == null)
                return null;
            if (owner is EntityDefine)
            {
                return (owner as EntityDefine).Tables;
            }
            if (owner is FunctionDefine)
            {
                return (owner as FunctionDefine).Entity.Tables;
            }
            if (owner is EntityTableDefine)
            {
                return (owner as EntityTableDefine).Entity.Tables;
            }
            if (owner is FormDefine)
            {
                return (owner as FormDefine).Entity.Tables;
            }
            if (owner is ControlDefine)
            {
                return (owner as ControlDefine).Form.Entity.Tables;
            }
            if (owner is CommandDefine)
            {
                return (owner as CommandDefine).Form.Entity.Tables;
            }
            return null;
        }

        /// <summary>
        /// Collects the distinct table IDs tied to the parameter: the table from GetTable plus
        /// every table of the owner's entity. The dictionary keyed by ID drops duplicates, e.g.
        /// main table 10 with entity tables 10 and 12 yields {10, 12}. Returns null when GetTable
        /// finds no table, even if the owner has an entity.
        /// </summary>
        public int[] GetTableIDs()
        {
            TableDefine mainTable = this.GetTable();
            if (mainTable == null)
                return null;
            Object owner = this.GetOwner();
            Dictionary<int, int> tables = new Dictionary<int, int>();
            tables.Add(mainTable.Table_ID, mainTable.Table_ID);
            EntityTableDefineList list = GetTableDefineList(owner);
            if (list!=null)
            {
                foreach (EntityTableDefine iter in list)
                    tables[iter.Table.ID] = iter.Table.ID;
            }            
            return tables.Values.ToArray<Int32>();
        }


        #region Attribute
        /// <summary>
        /// The parameter row currently wrapped; DuplicateRow moves it to the copied row.
        /// </summary>
        private DataRow _Row;
        /// <summary>
        /// Set by the two-argument constructor, so a proposed null still counts as supplied and is
        /// not replaced by ParamText.
        /// </summary>
        private bool _HasProposedValue;
        private object _ProposedValue;
        private const string DefaultParamEditorAssemblyName = "MDA.Base.Form";
        private const string DefaultScriptEditorClassName = "RowExprEditor";
        /// <summary>
        /// Static, so once s_ScriptEditor creates it, a single script editor instance is shared by
        /// all contexts.
        /// </summary>
        private static IPluginParamEditor _ScriptEditor;
        #endregion
        public PluginParamEditorContext(DataRow row)
        {
            this._Row = row;
            this._HasProposedValue = false;
        }
        public PluginParamEditorContext(DataRow row, Object ProposedValue)
        {
            this._Row = row;
            this._ProposedValue = ProposedValue;
            this._HasProposedValue = true;
        }
        /// <summary>
        /// Returns the value passed to the constructor when one was given, otherwise the row's
        /// current ParamText.
        /// </summary>
        public Object ProposedValue
        {
            get
            {
                if (this._HasProposedValue)
                    return this._ProposedValue;
                else
                    return this.ParamText;
            }
        }

        /// <summary>
        /// Created lazily on first access from the RowExprEditor class in the MDA.Base.Form
        /// assembly, then cached in _ScriptEditor for later calls.
        /// </summary>
        public static IPluginParamEditor s_ScriptEditor
        {
            get 
            {
                if (_ScriptEditor == null)
                    _ScriptEditor = (IPluginParamEditor)ClassDefine.GetByName(DefaultParamEditorAssemblyName, DefaultScriptEditorClassName, true).GetInstance();
                return _ScriptEditor; 
            }
        }
        /// <summary>
        /// Resolves the owning metadata object from the parent row. Atoms, tables, entities and
        /// forms are looked up by Owner_ID alone. Fields, entity tables, functions, controls and
        /// commands take Form_ID first, which is read from the Container_ID column, then Owner_ID.
        /// Class codes not listed return null.
        /// </summary>
        public Object GetOwner()
        {
            Int32 Owner_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Owner_ID"]);
            Int32 Container_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Container_ID"]);
            Int32 Form_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Container_ID"]);
            switch (this.MDClass_Code)
            {
                case Welroren.MDA.Base.MDClassCode.Atom:
                    return AtomDefine.GetByID(Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.Field:
                    return FieldDefine.GetByID(Form_ID, Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.Table:
                    return TableDefine.GetByID(Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.EntityTable:
                    return EntityTableDefine.GetByID(Form_ID, Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.Function:
                    return FunctionDefine.GetByID(Form_ID, Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.Entity:
                    return EntityDefine.GetByID(Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.Form:
                    return FormDefine.GetByID(Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.Control:
                    return ControlDefine.GetByID(Form_ID, Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.Command:
                    return CommandDefine.GetByID(Form_ID, Owner_ID, true);
            }
            return null;
        }
        /// <summary>
        /// Reads the owner ID through the Rela_mdPlugin_mdPluginParam relation, so the row must
        /// belong to a DataSet that defines that relation.
        /// </summary>
        public int Owner_ID
        {
            get
            {
                return Utils.TConvert.ToInt(this._Row.GetParentRow("Rela_mdPlugin_mdPluginParam")["Owner_ID"]);
            }
        }
        /// <summary>
        /// The parent row's code goes through TConvert.ToSByte before the cast to MDClassCode;
        /// GetOwner switches on this value.
        /// </summary>
        public MDClassCode MDClass_Code
        { 
            get
            {
                return (MDClassCode)Utils.TConvert.ToSByte(this._Row.GetParentRow("Rela_mdPlugin_mdPluginParam")["MDClass_Code"]);
            }
        }
        /// <summary>
        /// Appends a copy of the current parameter row as the next array element, then makes the
        /// copy the wrapped row. Later calls such as SaveParam therefore edit the copy, not the
        /// original.
        /// </summary>
        public void DuplicateRow()
        {
            DataTable table = _Row.Table;
            DataRow newRow = table.NewRow();
            TTableHelper.AssignSameFields(newRow, _Row, new List<DataColumn>() { table.Columns["PluginParam_id"], table.Columns["ArrayIndex"] }, false, false);
            // The new element's index is the source index plus one, e.g. a row at ArrayIndex 2
            // produces a copy at 3.
            newRow[table.Columns["ArrayIndex"]] = Utils.TConvert.ToInt(_Row[table.Columns["ArrayIndex"]]) + 1;
            table.Rows.Add(newRow);
            this._Row = newRow;
        }
        public int PluginParam_id
        {
            get { return Utils.TConvert.ToInt(this._Row["PluginParam_id"]); }
            set { this._Row["PluginParam_id"] = value; }
        }
        /// <summary>
        /// Constant-valued parameters get the singleton editor of the class tied to the parameter's
        /// type; script-valued ones share s_ScriptEditor. The choice follows the IsConstValue
        /// column, so it changes after SaveParam updates that flag.
        /// </summary>
        public IPluginParamEditor Editor
        {
            get
            {
                if (Utils.TConvert.ToBoolean(this._Row["IsConstValue"]))
                {
                    Int32 Editor_Class_ID = this.ParamDefine.Type.Class_ID;
                    return (IPluginParamEditor)ClassDefine.GetByID(Editor_Class_ID, true).GetSingleton(true);
                }
                else
                {
                    return s_ScriptEditor;
                }
            }
        }
        /// <summary>
        /// Looked up from the parent row's PluginType_ID with checkExits true; ParamDefine depends
        /// on it.
        /// </summary>
        public PluginTypeDefine PluginType
        {
            get
            {
                Int32 PluginType_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["PluginType_ID"]);
                return PluginTypeDefine.GetByID(PluginType_ID, true);
            }
        }
        [Obsolete("Please use ParamDefine instead")]
        public PluginTypeParamDefine Param
        {
            get
            {
                return ParamDefine;
            }
        }
        /// <summary>
        /// Finds the parameter definition within PluginType by the row's PluginTypeParam_ID; each
        /// access reads both the parent row and the current row again.
        /// </summary>
        public PluginTypeParamDefine ParamDefine
        {
            get
            {
                return PluginType.GetParamByID(Utils.TConvert.ToInt(this._Row["PluginTypeParam_ID"]), true);
            }
        }
        public Boolean IsConstValue
        {
            get
            {
                return Utils.TConvert.ToBoolean(this._Row["IsConstValue"]);
            }
            set { this._Row["IsConstValue"] = value; }
        }
        /// <summary>
        /// Resolves the entity table the owner works on, along the same lines as GetTable; fields
        /// and plain tables have no entity table and give null. Controls check Table, then Field,
        /// then Function, so a control bound to a field gets null even if it also has a function.
        /// </summary>
        public EntityTableDefine GetEntityTable()
        {
            Int32 Owner_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Owner_ID"]);
            Int32 Container_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Container_ID"]);
            switch ((MDClassCode)Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["MDClass_Code"]))
            {
                case Welroren.MDA.Base.MDClassCode.Field:
                    return null;
                case Welroren.MDA.Base.MDClassCode.Table:
                    return null;
                case Welroren.MDA.Base.MDClassCode.EntityTable:
                    return EntityDefine.GetByID(Container_ID, true).Tables[Owner_ID, true];
                case Welroren.MDA.Base.MDClassCode.Function:
                    return FunctionDefine.GetByID(Container_ID, Owner_ID, true).ETable;
                case Welroren.MDA.Base.MDClassCode.Entity:
                    return EntityDefine.GetByID(Owner_ID, true).MainETable;
                case Welroren.MDA.Base.MDClassCode.Form:
                    return FormDefine.GetByID(Owner_ID, true).Entity.MainETable;
                case Welroren.MDA.Base.MDClassCode.Control:
                    ControlDefine Def = FormDefine.GetByID(Container_ID, true).Controls[Owner_ID, true];
                    if (Def.Table != null)
                        return Def.Table;
                    else if (Def.Field != null)
                        return null;
                    else if (Def.Function != null)
                        return Def.Function.ETable;
                    else
                        return null;
                // A command without its own function falls back to the main entity table of its
                // form's entity.
                case Welroren.MDA.Base.MDClassCode.Command:
                    CommandDefine command = CommandDefine.GetByID(Container_ID, Owner_ID, true);
                    if (command.Function != null)
                        return command.Function.ETable;
                    else
                        return command.Form.Entity.MainETable;
                default:
                    return null;

            }
        }
        /// <summary>
        /// Returns the physical table behind the owner. This is a field's container table, a table
        /// itself, the Table of an entity table or of a function's ETable, or the main table of an
        /// entity or of a form's entity. Controls use the same Table, Field, Function order as
        /// GetEntityTable, here taking Field.Table for field-bound controls.
        /// </summary>
        public TableDefine GetTable()
        {

            Int32 Owner_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Owner_ID"]);
            Int32 Container_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Container_ID"]);
            switch ((MDClassCode)Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["MDClass_Code"]))
            {
                case Welroren.MDA.Base.MDClassCode.Field:
                    return TableDefine.GetByID(Container_ID, true);
                case Welroren.MDA.Base.MDClassCode.Table:
                    return TableDefine.GetByID(Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.EntityTable:
                    return EntityDefine.GetByID(Container_ID, true).Tables[Owner_ID, true].Table; 
                case Welroren.MDA.Base.MDClassCode.Function:
                    return FunctionDefine.GetByID(Container_ID, Owner_ID, true).ETable.Table;
                case Welroren.MDA.Base.MDClassCode.Entity:
                    return EntityDefine.GetByID(Owner_ID, true).MainTable;
                case Welroren.MDA.Base.MDClassCode.Form:
                    return FormDefine.GetByID(Owner_ID, true).Entity.MainTable;
                case Welroren.MDA.Base.MDClassCode.Control:
                    ControlDefine Def = FormDefine.GetByID(Container_ID, true).Controls[Owner_ID, true];
                    if (Def.Table != null)
                        return Def.Table.Table;
                    else if (Def.Field != null)
                        return Def.Field.Table;
                    else if (Def.Function != null)
                        return Def.Function.ETable.Table;
                    else
                        return null;
                case Welroren.MDA.Base.MDClassCode.Command:
                    CommandDefine command =  CommandDefine.GetByID(Container_ID, Owner_ID, true);
                    if (command.Function != null)
                        return command.Function.ETable.Table;
                    else
                        return command.Form.Entity.MainTable;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only forms, controls and commands have a form: a form owner is its own form, while
        /// controls and commands use Container_ID as the form ID. Every other code, including
        /// unknown ones, returns null.
        /// </summary>
        public FormDefine GetForm()
        {

            Int32 Owner_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Owner_ID"]);
            Int32 Container_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Container_ID"]);
            switch ((MDClassCode)Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["MDClass_Code"]))
            {
                case Welroren.MDA.Base.MDClassCode.Field:
                case Welroren.MDA.Base.MDClassCode.Table:
                case Welroren.MDA.Base.MDClassCode.EntityField:
                case Welroren.MDA.Base.MDClassCode.EntityTable:
                case Welroren.MDA.Base.MDClassCode.Entity:
                case Welroren.MDA.Base.MDClassCode.Function:
                    return null;
                case Welroren.MDA.Base.MDClassCode.Form:
                    return FormDefine.GetByID(Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.Control:
                case Welroren.MDA.Base.MDClassCode.Command:
                    return FormDefine.GetByID(Container_ID, true);
                default:
                    return null;
            }
        }
        /// <summary>
        /// Entity fields, entity tables and functions use Container_ID as the entity ID; forms,
        /// controls and commands go through their form's Entity. Fields, tables and unknown codes
        /// return null.
        /// </summary>
        public EntityDefine GetEntity()
        {

            Int32 Owner_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Owner_ID"]);
            Int32 Container_ID = Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["Container_ID"]);
            switch ((MDClassCode)Utils.TConvert.ToInt(TTableHelper.GetParentRow(_Row)["MDClass_Code"]))
            {
                case Welroren.MDA.Base.MDClassCode.Field:
                case Welroren.MDA.Base.MDClassCode.Table:
                    return null;
                case Welroren.MDA.Base.MDClassCode.EntityField:
                case Welroren.MDA.Base.MDClassCode.EntityTable:
                case Welroren.MDA.Base.MDClassCode.Function:
                    return EntityDefine.GetByID(Container_ID, true);
                case Welroren.MDA.Base.MDClassCode.Form:
                    return FormDefine.GetByID(Owner_ID, true).Entity;
                case Welroren.MDA.Base.MDClassCode.Entity:
                    return EntityDefine.GetByID(Owner_ID, true);
                case Welroren.MDA.Base.MDClassCode.Control:
                case Welroren.MDA.Base.MDClassCode.Command:
                    return FormDefine.GetByID(Container_ID, true).Entity;
                default:
                    return null;
            }
        }

        public String ParamValue
        {
            get
            {
                return Utils.TConvert.ToString(this._Row["ParamValue"]);
            }
        }

        public String ParamText
        {
            get
            {
                return Utils.TConvert.ToString(this._Row["ParamText"]);
            }
        }

        /// <summary>
        /// Stores one string as both the display text and the value.
        /// </summary>
        public void SaveParam(String ParamValue)
        {
            this.SaveParam(ParamValue, ParamValue);
        }
        /// <summary>
        /// Writes text and value through the MDField objects of the row's MDTable, then records
        /// whether the value is constant. A null or empty value clears both columns to DBNull and
        /// leaves the parameter marked constant. Otherwise both strings of a non-constant value
        /// pass through MDTranslator.PadScript before they are stored.
        /// </summary>
        public void SaveParam(String ParamText, String ParamValue)
        {
            MDField fTextField = ((MDTable)_Row.Table).Fields["ParamText"];
            MDField fValueField = ((MDTable)_Row.Table).Fields["ParamValue"];
            // The constant test uses the trimmed value, while the emptiness test below uses it
            // untrimmed: a value of three spaces counts as constant, yet it is still stored as
            // written.
            Boolean isConst = this.CheckIsConst(ParamValue == null ? String.Empty : ParamValue.Trim());
            if (string.IsNullOrEmpty(ParamValue))
            {
                fTextField.AssignNoTrig(_Row, DBNull.Value);
                fValueField.AssignNoTrig(_Row, DBNull.Value);
            }
            else
            {
                if (!isConst)
                {
                    ParamText = MDTranslator.PadScript(ParamText);
                    ParamValue = MDTranslator.PadScript(ParamValue);
                }
                fTextField.AssignNoTrig(this._Row, ParamText);
                fValueField.AssignNoTrig(this._Row, ParamValue);
            }
            // Set after the fields are written; Editor reads this flag to choose between a type
            // editor and the script editor.
            this.IsConstValue = isConst;
        }

        /// <summary>
        /// Classifies a parameter value as a plain constant (true) or a script (false). A value
        /// longer than 2000 characters is a script. A semicolon makes it a script unless the whole
        /// value is one quoted string with no inner quote. Otherwise any script marker, such as an
        /// opening brace, '&lt;%', 'return ', '//' or 'DateTime.', makes it a script. E.g. 123 and
        /// "a;b" are constants; a;b and DateTime.Now are scripts.
        /// </summary>
        private bool CheckIsConst(string pstring)
        {
            bool ret = false;
            // Checked first, so null or empty input counts as constant before any other rule is
            // tried.
            if (string.IsNullOrEmpty(pstring))
                return true;
            else if (pstring.Length > 2000)
                return false;
            else if (pstring.IndexOf(';')>= 0 
                && (!pstring.EndsWith("\"") 
                || !pstring.StartsWith("\"")
                || pstring.Trim(new char[] { '"' }).Contains("\"")))
                return false;
            else if (pstring.IndexOf('{') < 0 &&
                pstring.IndexOf("<%") < 0 &&
                pstring.IndexOf("<#") < 0 &&
                pstring.IndexOf("return ") < 0 &&
                pstring.IndexOf("[\"") < 0 &&
                pstring.IndexOf("(\"") < 0 &&
                pstring.IndexOf("//") < 0 &&
                pstring.IndexOf("TOption.") < 0 && 
                pstring.IndexOf("DateTime.") < 0 &&
                pstring.IndexOf("System.Drawing.Color.") < 0 &&
                pstring.IndexOf("[<%") < 0
                )
                ret = true;
            else
                ret = false;
            return ret;
        }

        /// <summary>
        /// Adds a new array element with the same string as text and value.
        /// </summary>
        public void SaveNewParam(String ParamValue)
        {
            this.SaveNewParam(ParamValue, ParamValue);
        }
        /// <summary>
        /// For array parameters only: adds a new row through the table's DefaultSource, writes the
        /// given text and value, and copies Param_Name, IsArray and PluginTypeParam_id from the
        /// current row. Unlike SaveParam, the value is neither checked with CheckIsConst nor
        /// padded, and the context keeps wrapping the original row.
        /// </summary>
        public void SaveNewParam(string ParamText, string ParamValue)
        {
            // Non-array parameters return without any change.
            if (!this.ParamDefine.IsArray) return;
            MDTable table = _Row.Table as MDTable;
            MDField fTextField = ((MDTable)_Row.Table).Fields["ParamText"];
            MDField fValueField = ((MDTable)_Row.Table).Fields["ParamValue"];

            if (table != null)
            {
                // The dataset's IsUserModifyDTable property is set to false while the row is
                // added. The finally block puts it back to true, so it is restored even if adding
                // the row throws.
                try
                {
                    (table.DataSet as MDEntityClient).Props.Add("IsUserModifyDTable", ParamDirection.Input, false);

                    DataRowView dr = table.DefaultSource.AddNew() as DataRowView;
                    fTextField.AssignNoTrig(dr.Row, ParamText);
                    fValueField.AssignNoTrig(dr.Row, ParamValue);

                    dr.Row["Param_Name"] = _Row["Param_Name"];
                    dr.Row["IsArray"] = _Row["IsArray"];
                    dr.Row["PluginTypeParam_id"] = _Row["PluginTypeParam_id"];


                }
                finally
                {
                    (table.DataSet as MDEntityClient).Props.Add("IsUserModifyDTable", ParamDirection.Input, true);
                }
            }
        }

        /// <summary>
        /// Finds a sibling parameter of the same plugin by name and wraps the first match in a new
        /// context, or returns null when none matches.
        /// </summary>
        public PluginParamEditorContext GetParam(String paramName)
        {
            MDTable table = (MDTable)_Row.Table;
            // Single quotes are doubled to escape them inside the DataTable.Select filter string,
            // e.g. it's becomes it''s.
            String safeName = paramName == null ? null : paramName.Replace("'", "''");
            DataRow[] rows = table.Select(String.Format("Param_Name ='{0}' and Plugin_ID ={1}", safeName, Utils.TConvert.ToInt(_Row["Plugin_ID"])));
            if (rows.Length > 0)
                return new PluginParamEditorContext(rows[0]);
            else
                return null;
        }

        static Dictionary<Int32, IPluginParamEditor> s_Editors = new Dictionary<Int32, IPluginParamEditor>(10);
    }
}
