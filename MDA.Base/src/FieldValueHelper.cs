/*
 * Caches per-section preferred field values from the mymda_PreferFieldValue table and saves
 * changes to them. One instance per section ID is kept in a static dictionary. Each table's rows
 * are loaded on first use and reloaded once 120 seconds have passed. Lookups fall back from
 * user-specific rows to role-wide rows to global rows. Writes go through SaveRec, which runs
 * per-field change handlers and then DoUpdate, while BeginUpdates/EndUpdates hold DoUpdate back
 * until the outermost batch ends. A separate name-keyed cache holds arbitrary values until the
 * instance is reinitialised.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class FieldValueHelper
    {
        #region 常量属性
        public const int DefaultUserID = 0;
        public const int DefaultRoleID = 0;
        #endregion

        #region 变量定义
        /// <summary>
        /// One helper per section ID, created lazily in GetCurrent and never removed.
        /// </summary>
        static Dictionary<int, FieldValueHelper> s_Currents;

        private MDTable m_ItemTable;
        private MDEntityClient Entity;
        /// <summary>
        /// Time each table ID was last loaded, which CheckLoad uses to decide whether to reload.
        /// </summary>
        private Dictionary<int, DateTime> m_Loads;
        /// <summary>
        /// Nesting depth of BeginUpdates; while it is positive, DoUpdate and both Refresh methods
        /// return without acting.
        /// </summary>
        private int _BeginUpdatingLevel;
        private int mSectionID;
        private Dictionary<string, object> _TempCaches;
        #endregion

        #region 构造相关信息
        /// <summary>
        /// Returns the section's helper, creating and registering it on first request; later calls
        /// get the same instance.
        /// </summary>
        public static FieldValueHelper GetCurrent(int SectionID)
        {
            if(s_Currents==null)
                s_Currents = new Dictionary<int,FieldValueHelper>(1);

            FieldValueHelper ret;
            if (!s_Currents.TryGetValue(SectionID, out ret))
            {
                ret = new FieldValueHelper(SectionID);
                s_Currents.Add(SectionID, ret);
            }
            return ret;
        }

        /// <summary>
        /// 取当前字段设置值的实列
        /// </summary>
        public static FieldValueHelper Current
        {
            get { return GetCurrent(AppEnv.Current.Section.ID); }
        }

        /// <summary>
        /// 从字段数值设置中，加载属于该表用户指定的值
        /// </summary>
        /// <param name="row"></param>
        public static void LoadPreferValue(DataRow row)
        {
            FieldValueHelper g = GetCurrent(AppEnv.Current.Section.ID);
            // The row must belong to an MDTable. Returns early when no preference row for the
            // current role and user exists for its table.
            MDTable t = row.Table as MDTable; 
            if (!g.ExistsTableValue(t.TDefine))
                return;

            foreach (MDField f in t.Fields)
            {
                // Only fields with a stored row are written, so other columns keep their values;
                // the most specific row wins, as in GetFieldValue.
                if (g.ExistsFieldValue(f.TDefine))
                    row[f] = g.GetFieldValue(f.TDefine, true).Value;
            }
        }

        /// <summary>
        /// 保存用户指定的字段值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="field"></param>
        /// <param name="roleID"></param>
        /// <param name="userID"></param>
        public static void SavePreferValue(DataRow row, MDField field, int roleID, int userID)
        {
            FieldValueHelper g = GetCurrent(AppEnv.Current.Section.ID);
            g.SetFieldValue(field.TDefine, roleID, userID, row[field]);
        }

        public static void ClearPreferValue(MDField field, int roleID, int userID)
        {
            FieldValueHelper g = GetCurrent(AppEnv.Current.Section.ID);
            g.ClearFieldValue(field.TDefine, roleID, userID);
        }
        
        public int SectionID
        {
            get { return mSectionID; }
            set { mSectionID = value; }
        }


        public Dictionary<string, object> TempCaches
        {
            get { return _TempCaches; }
            private set { _TempCaches = value; }
        }

        /// <summary>
        /// Seconds for which a table's loaded rows are trusted before CheckLoad reloads them.
        /// </summary>
        private int KeepSecond = 120;

        /// <summary>
        /// Change handlers keyed by field ID only, run from SaveRec.
        /// </summary>
        private Dictionary<int, EventHandler<TOptionChangedArgs>> m_OptionChangedList = new Dictionary<int, EventHandler<TOptionChangedArgs>>();

        private FieldValueHelper(int SectionID)
        {
            this.SectionID = SectionID;
            Init();
        }
        #endregion
        #region 内部实现方法
        private bool CheckLoad(int tableID)
        {
            {
                DateTime dt;
                // A table loaded at time t counts as fresh until t plus 120 seconds.
                if (m_Loads.TryGetValue(tableID, out dt))
                    if (dt.AddSeconds(KeepSecond) > DateTime.Now)
                        return true;
            }
            // When the table was loaded before and no batch is open, Refresh flushes pending
            // changes and drops its cached rows before the fresh ones are merged in.
            if (m_ItemTable.Active)
                this.Refresh(tableID);

            TWhereInfo wi = new TWhereInfo();
            wi.AndField("Table_ID",TWhereOperator.Equal,tableID);
            wi.AndField("Section_ID", TWhereOperator.Equal, SectionID);
            // Only rows of this table and this section are fetched and merged into the shared item
            // table.
            m_ItemTable.MergeData(DataService.GetTable(m_ItemTable.TDefine,wi));
            m_Loads[tableID] = DateTime.Now;
            return true;
        }

        #region 取数部分
        public FieldValue GetFieldValue(FieldDefine field, int RoleID, int UserID, bool needExits)
        {
            if (!CheckLoad(field.Table_ID))
            {
                if (needExits)
                    return GetEmptyFieldValue(field, RoleID, UserID);
                else
                    return null;
            }
            String s;
            s = String.Format("Table_ID = {0} and Field_ID = {1} and Role_id in (0, {2}) and user_ID in (0,{3})",
               field.Table_ID, field.ID, RoleID, UserID);
            // Matches the exact role or role 0 and the exact user or user 0, and the descending
            // User_ID, Role_ID sort puts the most specific row first. With RoleID 5, UserID 7 and
            // rows (role 0, user 0), (5, 0), (0, 7), the order is (0, 7), (5, 0), (0, 0), so the
            // user's own row is used.
            DataRow[] rows = m_ItemTable.Select(s, "Table_ID,Field_ID,User_ID Desc, Role_ID Desc");
            if (rows == null || rows.Length == 0)
                if (needExits)
                    return GetEmptyFieldValue(field, RoleID, UserID);
                else
                    return null;
            else
                return new FieldValue(this, rows[0]);
        }

        private FieldValue GetEmptyFieldValue(FieldDefine field, int RoleID, int UserID)
        {
            // Builds a placeholder row filled from the field's constant or expression default. Its
            // TempField source makes the next DoUpdate remove it, unless SaveRec first writes a
            // value and promotes it.
            DataRow dr = m_ItemTable.NewRow(true);
            dr["Table_Id"] = field.Table_ID;
            dr["Field_ID"] = field.ID;
            dr["Role_ID"] = RoleID;
            dr["User_ID"] = UserID;
            dr["Section_ID"] = SectionID;
            object value;
            if (field.HasConstDefault())
                value = field.GetConstDefaultValue();
            else if (field.HasExprDefault())
                value = field.GetExprDefaultValue(field);
            else
                value = null;
            // With no default the text is an empty string, not DB null.
            dr["ValueStr"] = value != null ? TConvert.ToString(value) : String.Empty;
            dr["RecSrc_Code"] = (sbyte)RecSourceCodeEnum.TempField;
            m_ItemTable.Rows.Add(dr);
            return new FieldValue(this, dr);
        }

        public Boolean ExistsTableValue(TableDefine table)
        {
            return ExistsTableValue(table, AppEnv.Current.RoleID, AppEnv.Current.UserID);
        }

        public Boolean ExistsTableValue(TableDefine table, int RoleID, int UserID)
        {
            if (!CheckLoad(table.ID))
                return false;

            String s;
            s = String.Format("Table_ID = {0} and Role_id in (0, {1}) and user_ID in (0,{2})",
               table.ID, RoleID, UserID);
            // Same role and user fallback as GetFieldValue, but across every field of the table;
            // true if any row matches.
            DataRow[] rows = m_ItemTable.Select(s, "Table_ID,Field_ID,User_ID Desc, Role_ID Desc");
            if (rows == null || rows.Length == 0)
                return false;
            else
                return true;
        }

        public Boolean ExistsFieldValue(FieldDefine field, int RoleID, int UserID)
        {
            if (!CheckLoad(field.Table_ID))
                return false;
            String s;
            s = String.Format("Table_ID = {0} and Field_ID = {1} and Role_id in (0, {2}) and user_ID in (0,{3})",
               field.Table_ID, field.ID, RoleID, UserID);
            DataRow[] rows = m_ItemTable.Select(s, "Table_ID,Field_ID,User_ID Desc, Role_ID Desc");
            if (rows == null || rows.Length == 0)
                return false;
            else
                return true;
        }


        public void RemoverFieldValue(FieldDefine field, int RoleID, int UserID)
        {
            // Exact role and user match only, with no fallback to 0. No load is triggered, so only
            // rows already cached are deleted; all matches go before the flush.
            String s;
            s = String.Format("Table_ID = {0} and Field_ID = {1} and Role_id ={2} and user_ID ={3}",
               field.Table_ID, field.ID, RoleID, UserID);
            DataRow[] rows = m_ItemTable.Select(s);
            if (rows == null || rows.Length == 0)
                return;
            foreach (DataRow row in rows)
            {
                m_ItemTable.DeleteRow(row);
            }
            DoUpdate();
        }

        public void ClearFieldValue(FieldDefine field, int RoleID, int UserID)
        {
            // Loads the table first, then deletes only the first exact match and flushes.
            CheckLoad(field.Table_ID);
            String s;
            s = String.Format("Table_ID = {0} and Field_ID = {1} and Role_id ={2} and user_ID ={3}",
                field.Table_ID, field.ID, RoleID, UserID);
            DataRow[] rows = m_ItemTable.Select(s);
            if (rows != null && rows.Length > 0)
            {
                rows[0].Delete();
                DoUpdate();
            }
        }

        public void SetFieldValue(FieldDefine field, int RoleID, int UserID, object value)
        {
            CheckLoad(field.Table_ID);
            string s;
            s = String.Format("Table_ID = {0} and Field_ID = {1} and Role_id ={2} and user_ID ={3}",
                field.Table_ID, field.ID, RoleID, UserID);

            // An exact match updates the existing row; otherwise a new ModifiedField row is added
            // so that the flush in SaveRec keeps it.
            DataRow[] rows = m_ItemTable.Select(s);
            if (rows != null && rows.Length > 0)
            {
                SaveRec(rows[0], value);
            }
            else
            {
                DataRow dr = m_ItemTable.NewRow(true);
                dr["Table_Id"] = field.Table_ID;
                dr["Field_ID"] = field.ID;
                dr["Role_ID"] = RoleID;
                dr["User_ID"] = UserID;
                dr["Section_ID"] = SectionID;
                dr["RecSrc_Code"] = (sbyte)RecSourceCodeEnum.ModifiedField;
                m_ItemTable.Rows.Add(dr);
                SaveRec(dr, value);
            }
        }
        #endregion
        #endregion

        private void Init()
        {
            // Disposes any previous entity and starts from an empty cache, resetting load times,
            // batch depth and TempCaches.
            if (Entity != null)
                Entity.Dispose();
            Entity = MDEntityClient.BuildByTable("mymda_PreferFieldValue", false);
            m_ItemTable = Entity.MTable;
            m_Loads = new Dictionary<int, DateTime>();
            _BeginUpdatingLevel = 0;
            TempCaches = new Dictionary<string, object>();
        }

        public void Refresh()
        {
            // Skipped during a batch. Otherwise pending changes are saved before everything is
            // discarded, and rows reload on demand.
            if (_BeginUpdatingLevel > 0)
                return;
            DoUpdate();
            Init();
        }

        public void Refresh(int tableID)
        {
            // A table that was never loaded has nothing cached to drop.
            if (!m_Loads.ContainsKey(tableID))
                return;
            if (_BeginUpdatingLevel > 0)
                return;
            DoUpdate();
            string s = String.Format("Table_ID = {0}", tableID);
            // The table's cached rows are deleted and the changes accepted. Removing the load time
            // then makes the next CheckLoad fetch the table again.
            foreach (DataRow dr in m_ItemTable.Select(s))
            {
                dr.Delete();
            }
            if (Entity.HasChanges())
                Entity.AcceptChanges();
            m_Loads.Remove(tableID);
        }

        private void DoUpdate()
        {
            if (_BeginUpdatingLevel > 0)
                return;
            List<DataRow> list = new List<DataRow>();
            // Rows are collected first and deleted after the loop, because deleting an Added row
            // removes it from Rows and would disturb the enumeration.
            foreach (DataRow recRow in m_ItemTable.Rows)
            {
                // Unchanged and already deleted rows are left alone. Added or modified rows with
                // an empty ValueStr, or still marked TempField, are dropped, so blanks and unsaved
                // defaults are not sent by ApplyUpdate.
                if (recRow.RowState == DataRowState.Unchanged
                        || recRow.RowState == DataRowState.Deleted)
                {
                }
                else if (TConvert.ToString(recRow["ValueStr"]) == String.Empty)
                    list.Add(recRow);
                else if (TConvert.ToSByte(recRow["RecSrc_Code"]) == (sbyte)RecSourceCodeEnum.TempField)
                    list.Add(recRow);
            }
            foreach (DataRow recRow2 in list)
                recRow2.Delete();
            if (Entity.HasChanges())
            {
                try
                {
                    Entity.ApplyUpdate(false, true);
                }
                catch (Exception ex)
                {
                    // On a failed save the cache is rebuilt from scratch, discarding every pending
                    // change, and the exception is rethrown.
                    Init();
                    throw ex;
                }
            }
        }

        public void BeginUpdates()
        {
            _BeginUpdatingLevel++;
        }

        public void EndUpdates()
        {
            // Flushes when the outermost EndUpdates is reached; resetting to 0 also absorbs extra
            // EndUpdates calls.
            _BeginUpdatingLevel--;
            if (_BeginUpdatingLevel <= 0)
            {
                DoUpdate();
                _BeginUpdatingLevel = 0;
            }
        }

        public FieldValue GetFieldValue(FieldDefine field, bool NeedExist)
        {
            return this.GetFieldValue(field, AppEnv.Current.RoleID, AppEnv.Current.UserID, NeedExist);
        }

        public Boolean ExistsFieldValue(FieldDefine field)
        {
            return ExistsFieldValue(field, AppEnv.Current.RoleID, AppEnv.Current.UserID);
        }

        internal void SaveRec(DataRow row, object value)
        {
            String sv;
            // Booleans become 1 or 0; other values go through TConvert.ToString.
            if (value is Boolean)
                sv = (((Boolean)value) ? "1": "0");
            else
                sv = TConvert.ToString(value, false);
            row["ValueStr"] = sv;
            // Writing into a placeholder promotes it to ModifiedField, so DoUpdate saves it
            // instead of dropping it.
            if (TConvert.ToSByte(row["RecSrc_Code"]) == (sbyte)RecSourceCodeEnum.TempField)
                row["RecSrc_Code"] = (sbyte)RecSourceCodeEnum.ModifiedField;
            int fid = TConvert.ToInt(row["Field_ID"]);
            EventHandler<TOptionChangedArgs> l;
            // Handlers registered for this Field_ID run before any delete and receive the original
            // value rather than the stored text.
            if(m_OptionChangedList.TryGetValue(fid,out l))
            {
                TOptionChangedArgs e = new TOptionChangedArgs(new RecEventContext(row), value);
                l(this,e);
            }
            // Empty text removes the preference row instead of storing a blank.
            if (String.IsNullOrEmpty(sv))
                row.Delete();
            DoUpdate();
        }

        internal void AddOptionChange(FieldDefine field, EventHandler<TOptionChangedArgs> handler)
        {
            EventHandler<TOptionChangedArgs> l = null;
            // Handlers for the same field ID are combined into one delegate, so they run in the
            // order they were added.
            if (!m_OptionChangedList.TryGetValue(field.ID, out l))
            {
                l += handler;
                m_OptionChangedList[field.ID] = l;
            }
            else
            {
                l += handler;
                m_OptionChangedList[field.ID] = l;
            }
        }
        #region Save Value
        public void SaveValue(String name, object value)
        {
            // Names are upper-cased, which makes keys case-insensitive. GetValue throws
            // KeyNotFoundException for unknown names, so check ExistValue first.
            TempCaches[name.ToUpper()] = value;
        }

        public object GetValue(String name)
        {
            return TempCaches[name.ToUpper()];
        }

        public Boolean ExistValue(String name)
        {
            return TempCaches.ContainsKey(name.ToUpper());
        }
        
        #endregion

    }

    #region FieldOptionChangedEventArgs
    /// <summary>
    /// Carries the changed preference row and the value passed to SaveRec; Table and Field are
    /// resolved from the row's IDs on each access.
    /// </summary>
    public class TOptionChangedArgs : EventArgs
    {
        private IRecContext _Rec;
        private object _value;

        internal TOptionChangedArgs(IRecContext rec, object value)
        {
            _Rec = rec;
            _value = value;
        }

        public TableDefine Table
        {
            get { return TableDefine.GetByID(_Rec["Table_ID"].AsInt,true);}
        }

        public FieldDefine Field
        {
            get { return TableDefine.GetByID(_Rec["Table_ID"].AsInt, true).FieldByID(_Rec["Field_ID"].AsInt, true) ; }
        }

        public object NewValue
        {
            get { return _value; }
        }
    }
    #endregion
}
