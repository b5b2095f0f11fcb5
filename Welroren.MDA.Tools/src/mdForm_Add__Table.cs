/*
 * Prefills a new form record's name and title from its entity for host "mdForm_Add". Form_Name is
 * assigned from Entity_Name, and Form_Title from Entity_Title, each through a callback that reads
 * one column of the record context. Of the two assignors' flags, only NoOverride differs: it is
 * true for the title and false for the name. F__128919 creates the socket.
 */
namespace Welroren.MDA.Tools {
    public class mdForm_Add__Table : Welroren.MDA.Base.PluginSocket_MDTable {
        public override string HostName {
            get {
                return "mdForm_Add";
            }
        }
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender) {
            Welroren.MDA.Base.MDField field = null;
            field = sender.GetFieldByInterface(this.HostName, "Form_Name", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.ClientAssignor2_ForField nameAssignor = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(field);
                nameAssignor.Owner = field;
                // GetEntityName reads Entity_Name, the column named in the second argument.
                // TriggerFields holds one empty string, so it names no column.
                nameAssignor.Expr = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(GetEntityName, "Entity_Name");
                nameAssignor.TrigPoint = (Welroren.MDA.PlugIn.ClientTableHookerPoint.Local | Welroren.MDA.PlugIn.ClientTableHookerPoint.Show | Welroren.MDA.PlugIn.ClientTableHookerPoint.Edit);
                nameAssignor.TriggerFields = new string[] {
                        ""};
                nameAssignor.NoOverride = false;
                nameAssignor.NoTrig = false;
                nameAssignor.NoLookUp = false;
                nameAssignor.NoModifyAssignedField = false;
                nameAssignor.AJAXType = Welroren.MDA.Base.AJAXTypeCode.None;
                nameAssignor.DelayMilliseconds = 0;
                field.AddPlugin(1, nameAssignor, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            field = sender.GetFieldByInterface(this.HostName, "Form_Title", true);
            if ((object)field != null) {
                Welroren.MDA.PlugIn.ClientAssignor2_ForField titleAssignor = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(field);
                titleAssignor.Owner = field;
                titleAssignor.Expr = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(GetEntityTitle, "Entity_Title");
                titleAssignor.TrigPoint = (Welroren.MDA.PlugIn.ClientTableHookerPoint.Local | Welroren.MDA.PlugIn.ClientTableHookerPoint.Show | Welroren.MDA.PlugIn.ClientTableHookerPoint.Edit);
                titleAssignor.TriggerFields = new string[] {
                        ""};
                // Only this assignor sets NoOverride to true; the name assignor above leaves it
                // false.
                titleAssignor.NoOverride = true;
                titleAssignor.NoTrig = false;
                titleAssignor.NoLookUp = false;
                titleAssignor.NoModifyAssignedField = false;
                titleAssignor.AJAXType = Welroren.MDA.Base.AJAXTypeCode.None;
                titleAssignor.DelayMilliseconds = 0;
                field.AddPlugin(1, titleAssignor, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
        }
        /// <summary>
        /// Both callbacks return the entity column's string unchanged, with no trimming and no
        /// default value.
        /// </summary>
        private object GetEntityName(object sender, Welroren.MDA.Base.IRecContext e) {
            return e["Entity_Name"].AsString;
        }
        private object GetEntityTitle(object sender, Welroren.MDA.Base.IRecContext e) {
            return e["Entity_Title"].AsString;
        }
    }
    /// <summary>
    /// Factory that builds the socket. It ignores host and returns a new instance on each call.
    /// </summary>
    public class F__128919 : Welroren.MDA.Base.BaseSocketFactory {
        public override object Create(Welroren.MDA.Base.ISocketDefine host) {
            return new mdForm_Add__Table();
        }
    }
}
