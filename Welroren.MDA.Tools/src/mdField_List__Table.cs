/*
 * Attaches plugins to the table registered under host "mdField_List" and to its fields, each time
 * the framework loads plugins. The table gets a duplicate check on the Table_ID plus Field_Title
 * pair. Table_Name, Field_Name and Field_Title get form openers, Plugin gets a plugin loader,
 * IsExport gets a reference query, and SelectFieldName gets two client assignors. Each field is
 * found by HostName and interface name, and its plugin is added only when that lookup returns a
 * field. The private callbacks go to the plugins as EventExpr delegates, together with the column
 * names they read, and F__155861 creates the socket.
 */
namespace Welroren.MDA.Tools {
    /// <summary>
    /// Holds no fields of its own, so everything it configures comes from the MDTable passed to
    /// OnLoadPlugins.
    /// </summary>
    public class mdField_List__Table : Welroren.MDA.Base.PluginSocket_MDTable {
        /// <summary>
        /// Every GetFieldByInterface call below passes this name, so changing it changes which
        /// fields all of the lookups match.
        /// </summary>
        public override string HostName {
            get {
                return "mdField_List";
            }
        }
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender) {
            Welroren.MDA.Base.MDField field = null;
            if ((object)sender != null) {
                // The duplicate check is attached to the table itself rather than to a field. Its
                // key is the two columns Table_ID and Field_Title together, so the pair must be
                // unique and not either column alone, and the fixed message is shown on a clash.
                Welroren.MDA.PlugIn.ClientDupChecker_ForTable dupChecker = new Welroren.MDA.PlugIn.ClientDupChecker_ForTable(sender);
                dupChecker.Owner = sender;
                dupChecker.Fields = new string[] {
                        "Table_ID",
                        "Field_Title"};
                dupChecker.Msg = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("同一个对象属性标题不能重复");
                sender.AddPlugin(1, dupChecker, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = null;
            // From here on the same variable is reassigned by one lookup after another, and each
            // plugin is built only inside the null check that follows its lookup.
            field = sender.GetFieldByInterface(this.HostName, "Table_Name", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.OpenFormForField1 tableOpener = new Welroren.MDA.PlugIn.OpenFormForField1(field);
                tableOpener.Owner = field;
                tableOpener.FormName = "mdTable.Edit";
                // Before mdTable.Edit opens, LocateCurrentField positions the opened form on this
                // record's field; the empty string lists no columns for that callback. The Where
                // text matches the target's <Table_ID> column to the @Table_ID parameter.
                tableOpener.BeforeOpen = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.FormOpenPluginContext>(LocateCurrentField, string.Empty);
                tableOpener.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Table_ID> = @Table_ID");
                tableOpener.Options = Welroren.MDA.PlugIn.FormOpenerOption.Form;
                field.AddPlugin(1, tableOpener, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "Field_Name", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.OpenFormForField1 fieldNameOpener = new Welroren.MDA.PlugIn.OpenFormForField1(field);
                fieldNameOpener.Owner = field;
                fieldNameOpener.FormName = "mdField.List";
                // Field_Name and Field_Title both open mdField.List, each filtered on its own
                // column, so each opens the list limited to rows that share that value.
                fieldNameOpener.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Field_name> = @Field_Name");
                fieldNameOpener.Options = Welroren.MDA.PlugIn.FormOpenerOption.Form;
                field.AddPlugin(3, fieldNameOpener, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "Field_Title", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.OpenFormForField1 fieldTitleOpener = new Welroren.MDA.PlugIn.OpenFormForField1(field);
                fieldTitleOpener.Owner = field;
                fieldTitleOpener.FormName = "mdField.List";
                fieldTitleOpener.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Field_Title> = @Field_Title");
                fieldTitleOpener.Options = Welroren.MDA.PlugIn.FormOpenerOption.Form;
                field.AddPlugin(3, fieldTitleOpener, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "Plugin", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.PluginFormLoader pluginLoader = new Welroren.MDA.PlugIn.PluginFormLoader(field);
                pluginLoader.Owner = field;
                // The class code Field goes to this loader; the form editor's Plugin loader in
                // mdForm_Edit uses the Form code instead.
                pluginLoader.ClassCode = Welroren.MDA.Base.MDClassCode.Field;
                field.AddPlugin(2, pluginLoader, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "IsExport", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.FieldRefQueryPlugIn refQuery = new Welroren.MDA.PlugIn.FieldRefQueryPlugIn(field);
                refQuery.Owner = field;
                field.AddPlugin(1, refQuery, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "SelectFieldName", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.ClientAssignor2_ForField nameAssignor = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(field);
                nameAssignor.Owner = field;
                // First of two assignors on SelectFieldName. It copies Field_Name into it when
                // IsSelectedFieldName holds, and it is triggered by Field_Name; the string names
                // the two columns the condition reads.
                nameAssignor.Condition = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.IRecContext>(IsSelectedFieldName, "Field_Name,SelectFieldName");
                nameAssignor.Expr = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(GetFieldName, "Field_Name");
                nameAssignor.TrigPoint = (Welroren.MDA.PlugIn.ClientTableHookerPoint.Local | Welroren.MDA.PlugIn.ClientTableHookerPoint.Show | Welroren.MDA.PlugIn.ClientTableHookerPoint.Edit);
                nameAssignor.TriggerFields = new string[] {
                        "Field_Name"};
                nameAssignor.NoOverride = false;
                nameAssignor.NoTrig = false;
                nameAssignor.NoLookUp = false;
                nameAssignor.NoModifyAssignedField = false;
                nameAssignor.AJAXType = Welroren.MDA.Base.AJAXTypeCode.None;
                nameAssignor.DelayMilliseconds = 0;
                field.AddPlugin(1, nameAssignor, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "SelectFieldName", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.ClientAssignor2_ForField sourceAssignor = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(field);
                sourceAssignor.Owner = field;
                // Second assignor on the same field, added with 2 instead of 1. It copies
                // Field_Name when IsDefaultFieldSource finds FieldSrc_Code equal to 0.
                sourceAssignor.Condition = new Welroren.MDA.Base.EventExpr<bool, Welroren.MDA.Base.IRecContext>(IsDefaultFieldSource, "FieldSrc_Code");
                sourceAssignor.Expr = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(GetSourceFieldName, "Field_Name");
                sourceAssignor.TrigPoint = (Welroren.MDA.PlugIn.ClientTableHookerPoint.Local | Welroren.MDA.PlugIn.ClientTableHookerPoint.Show | Welroren.MDA.PlugIn.ClientTableHookerPoint.Edit);
                sourceAssignor.TriggerFields = new string[] {
                        ""};
                sourceAssignor.NoOverride = false;
                sourceAssignor.NoTrig = false;
                sourceAssignor.NoLookUp = false;
                sourceAssignor.NoModifyAssignedField = false;
                sourceAssignor.AJAXType = Welroren.MDA.Base.AJAXTypeCode.None;
                sourceAssignor.DelayMilliseconds = 0;
                field.AddPlugin(2, sourceAssignor, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
        }
        /// <summary>
        /// Reads Field_ID from the first form's current record and locates that ID in the second
        /// form's "Field" source, then returns true in every case.
        /// </summary>
        private bool LocateCurrentField(object sender, Welroren.MDA.Base.FormOpenPluginContext e) {
            e.SecondForm.Entity.GetSource("Field").Locate("Field_ID", e.FirstForm.Entity.CurrentRecord(true)["Field_ID"].AsInt);
            return true;
        }
        /// <summary>
        /// Compares the two columns' string values, e.g. Field_Name "Code" with SelectFieldName
        /// "Code" gives true, and with "Name" gives false.
        /// </summary>
        private bool IsSelectedFieldName(object sender, Welroren.MDA.Base.IRecContext e) {
            return (e["Field_Name"].AsString == e["SelectFieldName"].AsString);
        }
        /// <summary>
        /// Returns Field_Name's string as is; GetSourceFieldName below does the same for the second
        /// assignor.
        /// </summary>
        private object GetFieldName(object sender, Welroren.MDA.Base.IRecContext e) {
            return e["Field_Name"].AsString;
        }
        /// <summary>
        /// FieldSrc_Code is read as an int and narrowed to sbyte before it is compared with 0, e.g.
        /// 0 gives true and 1 gives false.
        /// </summary>
        private bool IsDefaultFieldSource(object sender, Welroren.MDA.Base.IRecContext e) {
            return ((sbyte)(e["FieldSrc_Code"].AsInt) == (sbyte)(0));
        }
        private object GetSourceFieldName(object sender, Welroren.MDA.Base.IRecContext e) {
            return e["Field_Name"].AsString;
        }
    }
    /// <summary>
    /// Factory that builds the socket. It ignores host and returns a new instance on each call.
    /// </summary>
    public class F__155861 : Welroren.MDA.Base.BaseSocketFactory {
        public override object Create(Welroren.MDA.Base.ISocketDefine host) {
            return new mdField_List__Table();
        }
    }
}
