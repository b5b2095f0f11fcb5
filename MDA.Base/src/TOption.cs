/*
 * Gives each section one cached TOption, built on first request with role and user 0. Every read,
 * write, existence check, refresh, update batch and change subscription is forwarded to
 * FieldValueHelper.GetCurrent(SectionID), together with this instance's RoleID and UserID where
 * the call takes them. A SectionCode maps to its option table by prefixing "Option_". The typed
 * properties at the end read and write fields of the Root option table, and two of them keep their
 * first read in nullable fields.
 */
#pragma warning disable 1591

namespace Welroren.MDA.Base
{
    using System;
    using System.Data;
    
	using System.Collections.Generic;

    

    public class TOption
    {
        /// <summary>
        /// Keyed by section ID and filled on demand by GetCurrent; no code here removes entries, so
        /// a section keeps the same instance once created.
        /// </summary>
        private static Dictionary<int, TOption> m_Currents;
        
        public static TOption GetCurrent(int SectionID)
        {
            if (m_Currents == null) m_Currents = new Dictionary<int, TOption>(1);
            TOption result;
            if (!m_Currents.TryGetValue(SectionID, out result))
            {
                // Cached instances always carry role 0 and user 0; instances for a specific role
                // or user come only from the public constructors and are never stored here.
                result = new TOption(SectionID, 0, 0);
                m_Currents.Add(SectionID, result);
            }
            return result;
        }[NonSerialized]
			private Boolean? _UseFixCurr;[NonSerialized]
			private Boolean? _UseFixUnit;
        
        public static TOption Current
        {
            // Resolved through the application's current section on every access, so the returned
            // instance follows whichever section AppEnv.Current reports at that moment.
            get { return GetCurrent(AppEnv.Current.Section.ID); }
        }
        
        
        private int m_SectionID;
        
        private int m_RoleID;
        
        private int m_UserID;

        public int SectionID
        {
            get
            {
                return m_SectionID;
            }
            private set
            {
                m_SectionID = value;
            }
        }
                        
        public int RoleID
        {
            get
            {
                return m_RoleID;
            }
            private set
            {
                m_RoleID = value;
            }
        }
                        
        public int UserID
        {
            get
            {
                return m_UserID;
            }
            private set
            {
                m_UserID = value;
            }
        }

        public TOption(int SectionID)
            : this(SectionID, 0, 0)
        {
        }

        public TOption(int SectionID, int RoleID, int UserID)
        {
            this.SectionID = SectionID;
            this.RoleID = RoleID;
            this.UserID = UserID;
        }

        /// <summary>
        /// Passes NeedExist through unchanged (true when left out, as the string indexer always passes).
        /// </summary>
        public RecField GetValue(FieldDefine field, bool NeedExist = true)
        {
            return FieldValueHelper.GetCurrent(SectionID).GetFieldValue(field, RoleID, UserID, NeedExist);
        }

        /// <summary>
        /// Forwarded to the section's helper, so pair it with EndUpdates on the same section.
        /// </summary>
        public void BeginUpdates()
        {
            FieldValueHelper.GetCurrent(SectionID).BeginUpdates();
        }

        public void EndUpdates()
        {
            FieldValueHelper.GetCurrent(SectionID).EndUpdates();
        }

        public void Refresh()
        {
            FieldValueHelper.GetCurrent(SectionID).Refresh();
        }

        public void Refresh(SectionCode optionSect)
        {
            // Refreshes just the option table of the given code, looked up by its generated name
            // and passed on by table ID.
            FieldValueHelper.GetCurrent(SectionID).Refresh(TableDefine.GetByName(GetTableName(optionSect), true).ID);
        }

        public RecField this[SectionCode optionSect, string fieldName]
        {
            get
            {
                return this[GetTableName(optionSect), fieldName];
            }
        }

        private string GetTableName(SectionCode optionSect)
        {
            // For example, a code that formats as Root yields Option_Root, the table that
            // DBVersion and the flags below read.
            return string.Format("Option_{0}", optionSect);
        }

        public RecField this[string tableName, string fieldName]
        {
            get
            {
                // The field is looked up by table and field name, and NeedExist is always true on
                // this path.
                return FieldValueHelper.GetCurrent(SectionID).GetFieldValue(FieldDefine.GetByName(tableName, fieldName, true), RoleID, UserID, true);
            }
        }

        public bool ExistValue(FieldDefine field)
        {
            return FieldValueHelper.GetCurrent(SectionID).ExistsFieldValue(field, RoleID, UserID);
        }

        public bool ExistValue(string tableName, string fieldName)
        {
            return FieldValueHelper.GetCurrent(SectionID).ExistsFieldValue(FieldDefine.GetByName(tableName, fieldName, true), RoleID, UserID);
        }

        /// <summary>
        /// The name-based SaveValue, GetValue and ExistValue use a separate helper path that takes
        /// no role or user.
        /// </summary>
        public void SaveValue(string name, object value)
        {
            FieldValueHelper.GetCurrent(SectionID).SaveValue(name, value);
        }

        public object GetValue(string name)
        {
            return FieldValueHelper.GetCurrent(SectionID).GetValue(name);
        }

        public bool ExistValue(string name)
        {
            return FieldValueHelper.GetCurrent(SectionID).ExistValue(name);
        }

        public bool OptionTableExists(string tableName)
        {
            // Returns the table's IsMemoryTable flag, so a table that resolves by name can still
            // give false here.
            return TableDefine.GetByName(tableName, true).IsMemoryTable;
        }

        public void AddOptionChange(FieldDefine field, EventHandler<TOptionChangedArgs> handler)
        {
            FieldValueHelper.GetCurrent(SectionID).AddOptionChange(field, handler);
        }

        public void AddOptionChange(SectionCode optionSect, string fieldName, EventHandler<TOptionChangedArgs> handler)
        {
            // The field is found through the table's Fields collection rather than through
            // FieldDefine.GetByName.
            AddOptionChange(TableDefine.GetByName(GetTableName(optionSect), true).Fields[fieldName, true], handler);
        }

        //-------------------------------------------------------------------------------------

        public string DBVersion
        {
            get
            {
                // DBVersion and IsDebug are not cached; each get and set goes through the indexer.
                return this[SectionCode.Root, "DBVersion"].AsString;
            }
            set
            {
                this[SectionCode.Root, "DBVersion"].AsString = value;
            }
        }

        //-------------------------------------------------------------------------------------

        public bool IsDebug
        {
            get
            {
                return this[SectionCode.Root, "IsDebug"].AsBool;
            }
            set
            {
                this[SectionCode.Root, "IsDebug"].AsBool = value;
            }
        }

        public bool UseFixCurr
        {
            get
            {
                // Only the first read loads the stored value. Later reads return the cached value,
                // and Refresh does not clear it; only this property's setter changes it.
                if (!this._UseFixCurr.HasValue)
                    this._UseFixCurr = this[SectionCode.Root, "UseFixCurr"].AsBool;
                return this._UseFixCurr.Value;
            }
            set
            {
                // The cache is updated before the stored field is written.
                this._UseFixCurr = value;
                this[SectionCode.Root, "UseFixCurr"].AsBool = value;
            }
        }

        public bool UseFixUnit
        {
            get
            {
                // Same load-once pattern as UseFixCurr, with its own cache field.
                if (!this._UseFixUnit.HasValue)
                    this._UseFixUnit = this[SectionCode.Root, "UseFixUnit"].AsBool;
                return this._UseFixUnit.Value;
            }
            set
            {
                this._UseFixUnit = value;
                this[SectionCode.Root, "UseFixUnit"].AsBool = value;
            }
        }

        //-------------------------------------------------------------------------------------
    }
}

#pragma warning restore 1591
