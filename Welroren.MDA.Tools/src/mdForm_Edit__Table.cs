/*
 * Sets up the form editor for host "mdForm_Edit". It adds a table-level duplicate check on
 * Form_Name, an opener from Form_Name to mdForm.List, and loaders for the Plugin, PartialCode and
 * Documents fields. Each field plugin is attached only when GetFieldByInterface returns a field
 * for HostName, and each loader is given MDClassCode.Form. F__77608 creates the socket.
 */
namespace Welroren.MDA.Tools {
    public class mdForm_Edit__Table : Welroren.MDA.Base.PluginSocket_MDTable {
        public override string HostName {
            get {
                return "mdForm_Edit";
            }
        }
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender) {
            Welroren.MDA.Base.MDField field = null;
            if ((object)sender != null) {
                // Form_Name alone is the key here, so the name by itself must be unique. IsWarning
                // is set to false explicitly, while the mdField_List check leaves it unset, and
                // this check is added with 2.
                Welroren.MDA.PlugIn.ClientDupChecker_ForTable dupChecker = new Welroren.MDA.PlugIn.ClientDupChecker_ForTable(sender);
                dupChecker.Owner = sender;
                dupChecker.Fields = new string[] {
                        "Form_Name"};
                dupChecker.Msg = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("界面名 不能重复");
                dupChecker.IsWarning = false;
                sender.AddPlugin(2, dupChecker, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = null;
            field = sender.GetFieldByInterface(this.HostName, "Form_Name", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.OpenFormForField1 formOpener = new Welroren.MDA.PlugIn.OpenFormForField1(field);
                formOpener.Owner = field;
                formOpener.FormName = "mdForm.List";
                // Opens mdForm.List, with the Where text matching the target's <Form_Name> column
                // to the @Form_Name parameter.
                formOpener.Where = new Welroren.MDA.Base.ConstExpr<string, Welroren.MDA.Base.IRecContext>("<Form_Name> = @Form_Name");
                formOpener.Options = Welroren.MDA.PlugIn.FormOpenerOption.Form;
                field.AddPlugin(1, formOpener, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "Plugin", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.PluginFormLoader pluginLoader = new Welroren.MDA.PlugIn.PluginFormLoader(field);
                pluginLoader.Owner = field;
                pluginLoader.ClassCode = Welroren.MDA.Base.MDClassCode.Form;
                field.AddPlugin(1, pluginLoader, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "PartialCode", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.PartialCodeFormLoader partialCodeLoader = new Welroren.MDA.PlugIn.PartialCodeFormLoader(field);
                partialCodeLoader.Owner = field;
                // The partial-code loader is the only one given a key column, Form_ID. It is added
                // with 3, while the Plugin and Documents loaders use 1.
                partialCodeLoader.KeyFieldName = "Form_ID";
                partialCodeLoader.ClassCode = Welroren.MDA.Base.MDClassCode.Form;
                field.AddPlugin(3, partialCodeLoader, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "Documents", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.DocumentFormLoader documentLoader = new Welroren.MDA.PlugIn.DocumentFormLoader(field);
                documentLoader.Owner = field;
                // All three loaders in this socket share MDClassCode.Form, where mdField_List
                // gives its Plugin loader the Field code.
                documentLoader.ClassCode = Welroren.MDA.Base.MDClassCode.Form;
                field.AddPlugin(1, documentLoader, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
        }
    }
    /// <summary>
    /// Factory that builds the socket. It ignores host and returns a new instance on each call.
    /// </summary>
    public class F__77608 : Welroren.MDA.Base.BaseSocketFactory {
        public override object Create(Welroren.MDA.Base.ISocketDefine host) {
            return new mdForm_Edit__Table();
        }
    }
}
