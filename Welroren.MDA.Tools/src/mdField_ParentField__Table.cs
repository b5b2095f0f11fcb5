/*
 * Fills in the reference columns of "mdField_ParentField" records from the table chosen in
 * RefTable_ID. When RefTable_ID changes, one assignor writes the ID of that table's ID field into
 * RefField_ID, and another writes the ID of its first identifying field into ShowField_ID. Both
 * callbacks look up the table with TableDefine.GetByID and return DBNull.Value when there is
 * nothing to assign. F__157599 creates the socket.
 */
namespace Welroren.MDA.Tools {
    public class mdField_ParentField__Table : Welroren.MDA.Base.PluginSocket_MDTable {
        public override string HostName {
            get {
                return "mdField_ParentField";
            }
        }
        protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender) {
            Welroren.MDA.Base.MDField mdField = null;
            // RefField_ID follows RefTable_ID: both the trigger list and the column list given
            // with GetIdFieldId name RefTable_ID.
            mdField = sender.GetFieldByInterface(this.HostName, "RefField_ID", true);
            if ((object)mdField != null) {
                Welroren.MDA.PlugIn.ClientAssignor2_ForField refFieldAssignor = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(mdField);
                refFieldAssignor.Owner = mdField;
                refFieldAssignor.Expr = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(GetIdFieldId, "RefTable_ID");
                refFieldAssignor.TrigPoint = (Welroren.MDA.PlugIn.ClientTableHookerPoint.Local | Welroren.MDA.PlugIn.ClientTableHookerPoint.Show | Welroren.MDA.PlugIn.ClientTableHookerPoint.Edit);
                refFieldAssignor.TriggerFields = new string[] {
                        "RefTable_ID"};
                refFieldAssignor.NoOverride = false;
                refFieldAssignor.NoTrig = false;
                // NoLookUp is true here but false on the ShowField_ID assignor below; apart from
                // the target and the callback, it is the only setting that differs between the
                // two.
                refFieldAssignor.NoLookUp = true;
                refFieldAssignor.NoModifyAssignedField = false;
                refFieldAssignor.AJAXType = Welroren.MDA.Base.AJAXTypeCode.None;
                refFieldAssignor.DelayMilliseconds = 0;
                mdField.AddPlugin(1, refFieldAssignor, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
            mdField = sender.GetFieldByInterface(this.HostName, "ShowField_ID", true);
            if ((object)mdField != null) {
                Welroren.MDA.PlugIn.ClientAssignor2_ForField showFieldAssignor = new Welroren.MDA.PlugIn.ClientAssignor2_ForField(mdField);
                showFieldAssignor.Owner = mdField;
                showFieldAssignor.Expr = new Welroren.MDA.Base.EventExpr<object, Welroren.MDA.Base.IRecContext>(GetIdentifyingFieldId, "RefTable_ID");
                showFieldAssignor.TrigPoint = (Welroren.MDA.PlugIn.ClientTableHookerPoint.Local | Welroren.MDA.PlugIn.ClientTableHookerPoint.Show | Welroren.MDA.PlugIn.ClientTableHookerPoint.Edit);
                showFieldAssignor.TriggerFields = new string[] {
                        "RefTable_ID"};
                showFieldAssignor.NoOverride = false;
                showFieldAssignor.NoTrig = false;
                showFieldAssignor.NoLookUp = false;
                showFieldAssignor.NoModifyAssignedField = false;
                showFieldAssignor.AJAXType = Welroren.MDA.Base.AJAXTypeCode.None;
                showFieldAssignor.DelayMilliseconds = 0;
                mdField.AddPlugin(1, showFieldAssignor, Welroren.MDA.Base.PluginSocketReplaceCode.System);
            }
        }
        /// <summary>
        /// Turns RefTable_ID into a TableDefine and returns the ID of that table's ID field. If no
        /// table has that ID, or the table has no ID field, it returns DBNull.Value instead of an
        /// ID.
        /// </summary>
        private object GetIdFieldId(object sender, Welroren.MDA.Base.IRecContext e) {
            Welroren.MDA.Base.FieldDefine idField = null;
            Welroren.MDA.Base.TableDefine table = Welroren.MDA.Base.TableDefine.GetByID(e["RefTable_ID"].AsInt, false);
            idField = ((object)table == null) ? null : table.GetIDField(false);
            if ((object)idField != null) {
                return idField.ID;
            }
            else {
                return System.DBNull.Value;
            }
        }
        /// <summary>
        /// Does the same lookup as GetIdFieldId but takes the first field of kind
        /// FieldSelectType.Identifying. For example, if that list holds fields with IDs 12 and 15,
        /// ShowField_ID gets 12; a missing table or an empty list gives DBNull.Value.
        /// </summary>
        private object GetIdentifyingFieldId(object sender, Welroren.MDA.Base.IRecContext e) {
            Welroren.MDA.Base.TableDefine table = Welroren.MDA.Base.TableDefine.GetByID(e["RefTable_ID"].AsInt, false);
            if ((object)table == null) {
                return System.DBNull.Value;
            }
            System.Collections.Generic.List<Welroren.MDA.Base.FieldDefine> fields = table.GetFields(Welroren.MDA.Base.FieldSelectType.Identifying);
            if (fields.Count == 0) {
                return System.DBNull.Value;
            }
            return fields[0].ID;
        }
    }
    /// <summary>
    /// Factory that builds the socket. It ignores host and returns a new instance on each call.
    /// </summary>
    public class F__157599 : Welroren.MDA.Base.BaseSocketFactory {
        public override object Create(Welroren.MDA.Base.ISocketDefine host) {
            return new mdField_ParentField__Table();
        }
    }
}
