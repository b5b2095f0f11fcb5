/*
 * Loads a field-formatter definition from one database row and keeps all definitions in a shared
 * static collection that refreshes incrementally. DoLoadAll finds the highest Timestamp among the
 * cached entries and passes it to the collection's refresh SQL, so each row it returns replaces
 * the cached entry with the same ID. The display and edit styles are built lazily. The first read
 * of either, while it is null, resolves the owning class from Class_ID and hands this object to
 * that class's instance through IFieldFormatterBuilder.Init.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    public class FieldFormatterDefine : BaseModalObject<int>
    {
        /// <summary>
        /// Not serialized, so after deserialization the Class getter resolves it again from
        /// Class_ID on first access.
        /// </summary>
        [NonSerialized]
        private ClassDefine _Class;
        private object _DisplayStyle;
        private object _EditStyle;

        /// <summary>
        /// Every GetByID and GetByName lookup goes through this collection, which is built with
        /// DoLoadAll as its loader.
        /// </summary>
        public static ModelObjectCollection<FieldFormatterDefine> Provider = new ModelObjectCollection<FieldFormatterDefine>(DoLoadAll, null);

        public FieldFormatterDefine()
        {
        }

        /// <summary>
        /// The FieldFormatter_Title column is stored through Title, which writes
        /// FieldFormattere_Title.
        /// </summary>
        public override void Load(IRecContext reader)
        {
            m_ID = reader["FieldFormatter_ID"].AsInt;
            FieldFormatter_Name = reader["FieldFormatter_Name"].AsString;
            Title = reader["FieldFormatter_Title"].AsString;
            DisplayFormat = reader["DisplayFormat"].AsString;
            EditFormat = reader["EditFormat"].AsString;
            Class_ID = reader["Class_ID"].AsInt;
            Timestamp = reader["Timestamp"].AsTimestamp;
        }

        private string _DisplayFormat;

        public string DisplayFormat
        {
            get { return _DisplayFormat; }
            private set { _DisplayFormat = (value); }
        }

        private string _EditFormat;

        public string EditFormat
        {
            get { return _EditFormat; }
            private set { _EditFormat = (value); }
        }

        private string _FieldFormatter_Name;

        public string FieldFormatter_Name
        {
            get { return _FieldFormatter_Name; }
            set { _FieldFormatter_Name = (value); }
        }

        private string _FieldFormattere_Title;

        public string FieldFormattere_Title
        {
            get { return this._FieldFormattere_Title ; }
            set { this._FieldFormattere_Title = value; }
        }

        public ClassDefine Class
        {
            get
            {
                // The resolved class is cached, so only the first read calls ClassDefine.GetByID.
                if (_Class == null)
                    _Class = ClassDefine.GetByID(Class_ID, true);
                return _Class;
            }
        }

        private int _Class_ID;

        public int Class_ID
        {
            get { return _Class_ID; }
            private set { _Class_ID = (value); }
        }

        /// <summary>
        /// No and Name are both aliases of FieldFormatter_Name, so setting either one changes both.
        /// </summary>
        public override string No
        {
            get { return FieldFormatter_Name ; }
            set { FieldFormatter_Name = value; }
        }

        public override string Name
        {
            get { return FieldFormatter_Name; }
            set { FieldFormatter_Name = (value); }
        }

        private long _Timestamp;

        public override long Timestamp
        {
            get { return _Timestamp; }
            set { _Timestamp = (value); }
        }

        public object DisplayStyle
        {
            get
            {
                // The getter returns only what Init assigned through the setter. If Init leaves
                // the style null, every later read calls Init again.
                if (_DisplayStyle == null)
                    (Class.GetInstance() as IFieldFormatterBuilder).Init(this);
                return _DisplayStyle;
            }
            set { _DisplayStyle = value; }
        }

        public object EditStyle 
        {
            get {
                if (_EditStyle == null)
                    (Class.GetInstance() as IFieldFormatterBuilder).Init(this);
                return _EditStyle ; }
            set { _EditStyle = value; }
        } 

        public string Title
        {
            get { return this.FieldFormattere_Title; }
            set { this.FieldFormattere_Title = value; }
        }

        /// <summary>
        /// This uses a direct cast, so a class instance that is not an IFieldFormatterBuilder
        /// throws here. The style getters use an as-cast instead.
        /// </summary>
        internal IFieldFormatterBuilder GetBuilder()
        {
            return (IFieldFormatterBuilder)Class.GetInstance();
        }

        private static void DoLoadAll(ModelObjectCollection<FieldFormatterDefine> e)
        {
            // For example, cached timestamps 5, 9 and 7 give 9. An empty cache passes 0.
            long FMaxStamp = 0;
            foreach (FieldFormatterDefine each in e.List.Values)
            {
                if (FMaxStamp < each.Timestamp)
                    FMaxStamp = each.Timestamp;
            }

            using (TDataReader reader = new TDataReader(DBHelper.ExecuteReader(DBCacheService.GetConnnection(1, e.Define.RelatedTables),
                                                                               e.Define.GetRefreshSQL(), FMaxStamp)))
            {
                while (reader.Read())
                {
                    FieldFormatterDefine obj = new FieldFormatterDefine();
                    obj.Load(reader);

                    FieldFormatterDefine oldobj;
                    // The old entry is cleared and then replaced by the newly loaded object, not
                    // updated in place.
                    if (e.List.TryGetValue(obj.ID, out oldobj))
                        oldobj.Clear();
                    e.List[obj.ID] = obj;
                }
            }
        }

        private void Clear()
        {
        }

        public static FieldFormatterDefine GetByID(int FieldFormatter_ID)
        {
            // This overload always passes true for checkExits.
            return Provider[FieldFormatter_ID, true];
        }

        public static FieldFormatterDefine GetByID(int FieldFormatter_ID, bool checkExits)
        {
            return Provider[FieldFormatter_ID, checkExits];
        }

        public static FieldFormatterDefine GetByName(string FieldFormatterName, bool checkExits)
        {
            return Provider[FieldFormatterName, checkExits];
        }
    }
}
