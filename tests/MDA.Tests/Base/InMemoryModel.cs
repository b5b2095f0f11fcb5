using System;
using System.Data;
using System.Reflection;
using Welroren.MDA.Base;

namespace MDA.Tests.Base
{
    /// <summary>
    /// Model definitions built in memory, the way the model cache loads them: each Load reads a DataRow of the
    /// columns it names. The provider registry (mdProvider) is loaded first, as DBCacheService.Init does.
    /// </summary>
    static class InMemoryModel
    {
        static readonly object gate = new object();
        static bool registered;

        /// <summary>One row of a table whose columns are the given names (untyped, DBNull unless set).</summary>
        public static DataRowContext Row(params object[] namesAndValues)
        {
            DataTable t = new DataTable();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                t.Columns.Add((string)namesAndValues[i], typeof(object));
            DataRow r = t.NewRow();
            for (int i = 0; i < namesAndValues.Length; i += 2)
                r[i / 2] = namesAndValues[i + 1] ?? DBNull.Value;
            t.Rows.Add(r);
            return new DataRowContext(r, DataRowVersion.Default);
        }

        static void RegisterProviders()
        {
            lock (gate)
            {
                if (registered)
                    return;
                DataTable t = new DataTable();
                foreach (string c in new[] { "Provider_ID", "Type_Name", "Table_Name", "IDField_Name", "IDType_Code", "NameField_Name", "VerField_Name",
                    "LoadSize_Code", "LoadSQL", "DB_ID", "GroupField_Name", "Assembly_ID", "Timestamp", "ClientCaches", "ServerCaches" })
                    t.Columns.Add(c, typeof(object));
                t.Rows.Add(26, typeof(FieldFormatterDefine).FullName, "mdFieldFormatter", "FieldFormatter_ID", 3, "FieldFormatter_Name", null, 1, null, 1, null, 0, 1L, 1, 1);
                // keep a registry that the model cache has already loaded (other tests in this process)
                if (ProviderDefine.Provider == null)
                    ProviderDefine.Load(t);
                else if (ProviderDefine.GetByNo(typeof(FieldFormatterDefine).FullName, false) == null)
                {
                    ProviderDefine item = new ProviderDefine();
                    item.Load(new DataRowContext(t.Rows[0], DataRowVersion.Default));
                    ProviderDefine.Provider[item.ID] = item;
                }
                registered = true;
            }
        }

        /// <summary>A formatter definition (mdFieldFormatter row) initialised by its builder, as DisplayStyle/EditStyle do.</summary>
        public static FieldFormatterDefine Formatter(IFieldFormatterBuilder builder, string displayFormat, string editFormat)
        {
            RegisterProviders();
            FieldFormatterDefine d = new FieldFormatterDefine();
            d.Load(Row("FieldFormatter_ID", 1, "FieldFormatter_Name", "F", "FieldFormatter_Title", "F", "DisplayFormat", displayFormat,
                "EditFormat", editFormat, "Class_ID", 0, "Timestamp", 1L));
            builder.Init(d);
            return d;
        }

        static readonly string[] FieldColumns = { "Field_id", "Table_id", "Field_No", "Field_Name", "Field_Title", "Category", "FieldSrc_Code", "Atom_ID",
            "StoreLen", "DecLen", "Enum_ID", "IsKeyFlag", "IsVisible", "IsNullable", "IsUnique", "IsSearchField", "IsTitleField", "IsUpdatable",
            "IsQueriable", "IsNeedSave", "IsDisplayZero", "FieldFormatter_ID", "IsNeedLoad", "IsReserveField", "Replicate_Code", "MaxValue", "MinValue",
            "RegExpr_ID", "FieldOrder_Code", "DefaultExpr_ID", "DefaultValue", "SelectFieldName", "SelectExpr_ID", "SelectExpr", "RefTable_Code",
            "RefTable_ID", "RefField_ID", "ShowField_ID", "RefWhere", "Parent_ID", "LookupField_ID", "LookupType_Code", "IsExport", "IsImport",
            "LastSourceName", "IsActive", "FieldRight_ID", "HintText", "Timestamp" };

        /// <summary>An mdField row loaded by FieldDefine.Load; values not given stay NULL.</summary>
        public static FieldDefine Field(string name, params object[] namesAndValues)
        {
            object[] all = new object[FieldColumns.Length * 2];
            for (int i = 0; i < FieldColumns.Length; i++)
            {
                all[2 * i] = FieldColumns[i];
                int j = Array.IndexOf(namesAndValues, FieldColumns[i]);
                all[2 * i + 1] = FieldColumns[i] == "Field_Name" ? name : j >= 0 && j % 2 == 0 ? namesAndValues[j + 1] : null;
            }
            FieldDefine d = new FieldDefine();
            d.Load(Row(all));
            return d;
        }

        /// <summary>A memory table of the entity wired as MDEntityClient.AddTable wires its tables (MDTable of MDFields, a
        /// TBindSource per table, a detail bound through its master's relation): fields are name/type pairs, the first
        /// the key, a detail's second the master's key.</summary>
        public static MDTable Table(MDEntityClient entity, string name, MDTable master, params object[] fields)
        {
            MDTable table = new MDTable { TableName = name, IsMemoryTable = true };
            for (int i = 0; i < fields.Length; i += 2)
                table.Fields.Add((string)fields[i], (Type)fields[i + 1]);
            table.PrimaryKey = new DataColumn[] { table.Columns[0] };
            entity.MDTables.Add(table);
            entity.Tables.Add(table);
            TBindSource source = new TBindSource();
            table.DefaultSource = source;
            // without a table definition InitNewRow gives no key: the form's new-row handler does
            table.BindNewRow += (s, e) => table.Fields[0].AssignNoTrig(e.Row, MDTable.NextAutoRec_ID());
            if (master == null)
                source.DataSource = table;
            else
            {
                string rela = string.Format("Rela_{0}_{1}", master.TableName, name);
                entity.Relations.Add(rela, new[] { master.Columns[0] }, new[] { table.Columns[1] }, true);
                table.MasterRelation = rela;
                source.DataSource = master.DefaultSource;
                source.DataMember = rela;
                table.AutoMasterEdit = master.AllowEdit;
            }
            return table;
        }

        /// <summary>Gives an MDField its table field definition, as MDField(EntityFieldDefine) does through SetDefine.</summary>
        public static MDField WithDefine(MDField field, FieldDefine define)
        {
            typeof(MDField).GetField("FTDefine", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(field, define);
            return field;
        }
    }
}
