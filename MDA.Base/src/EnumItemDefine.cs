/*
 * Models one value of an enumeration as a serializable record whose integer identifier is kept in
 * the base class. Load fills each field from a record context by column name, and Boxing writes
 * most of them back. Title, Name, No and ObjectName are other views over the title and name
 * fields. The static lookups first find the owning enumeration and then index its item collection.
 * Clone copies an item under a new parent enumeration.
 */
using System;

using Welroren.MDA.Utils ;
using Welroren.MDA.Core ;


namespace Welroren.MDA.Base
{
    [Serializable]
    public class EnumItemDefine
        : BaseModalObject<int>, IInheritedChildItem<int> , ISupportName, ISupportID<int>
    {
        private int _Enum_ID;
        private int _EnumItem_Code;
        private string _EnumItem_Name;
        private string _EnumItem_Title;
        private string _PYShort;
        private string _HintText;
        private bool _IsActive;
        private int _Icon_ID;
        private long _Timestamp;

        #region 构造函数

        public EnumItemDefine()
        {
        }

        public EnumItemDefine(TDataReader reader)
        {
            // Builds a filled item in one step by handing the reader straight to Load, so every
            // field comes from the current record.
            Load(reader);
        }

        #endregion

        #region IBoxingable 成员

        public override void Load(  IRecContext reader )
        {
            // The identifier goes directly into the base field m_ID, which is the same storage
            // EnumItem_ID exposes.
            m_ID = reader["EnumItem_ID"].AsInt;
            Enum_ID = reader["Enum_ID"].AsInt;
            EnumItem_Code = reader["EnumItem_Code"].AsInt;
            EnumItem_Title = reader["EnumItem_Title"].AsString;
            EnumItem_Name = reader["EnumItem_Name"].AsString;
            PYShort = reader["PYShort"].AsString;
            HintText = reader["HintText"].AsString;
            IsActive = reader["IsActive"].AsBool;
            Icon_ID = reader["Icon_ID"].AsInt;
            // The timestamp column is read through AsTimestamp into the long value that the
            // Timestamp override stores.
            Timestamp = reader["Timestamp"].AsTimestamp ;
        }

        /// <summary>
        /// Writes the values back by the same column names that Load reads. Icon_ID and Timestamp
        /// are read by Load but are not written here.
        /// </summary>
        public void Boxing( IRecContext reader )
        {
            reader["EnumItem_ID"].AsInt = EnumItem_ID;
            reader["Enum_ID"].AsInt = Enum_ID;
            reader["EnumItem_Code"].AsInt = EnumItem_Code;
            reader["EnumItem_Title"].AsString = EnumItem_Title;
            reader["EnumItem_Name"].AsString = EnumItem_Name;
            reader["PYShort"].AsString = PYShort;
            reader["HintText"].AsString = HintText;
            reader["IsActive"].AsBool = IsActive;
        }

        #endregion

        #region  FieldName property

        /// <summary>
        /// Alias for the base identifier m_ID, so setting EnumItem_ID or the base ID changes the
        /// same value.
        /// </summary>
        public int EnumItem_ID
        {
            get
            {
                return base.m_ID;
            }
            set
            {
                base.m_ID = value;
            }
        }

        public int Enum_ID
        {
            get { return this._Enum_ID; }
            set { this._Enum_ID = value; }
        }

        public int EnumItem_Code
        {
            get { return this._EnumItem_Code; }
            set { this._EnumItem_Code = value; }
        }

        public string EnumItem_Name
        {
            get { return this._EnumItem_Name; }
            set { this._EnumItem_Name = value; }
        }

        public string EnumItem_Title
        {
            get { return this._EnumItem_Title; }
            set { this._EnumItem_Title = value; }
        }

        public string PYShort
        {
            get { return this._PYShort; }
            set { this._PYShort = value; }
        }
        public string HintText
        {
            get { return this._HintText; }
            set { this._HintText = value; }
        }

        public bool IsActive
        {
            get { return this._IsActive; }
            set { this._IsActive = value; }
        }

        public int Icon_ID
        {
            get { return this._Icon_ID; }
            set { this._Icon_ID = value; }
        }

        /// <summary>
        /// Overrides the base member, so code that works through the base type reads this item's
        /// own stored value.
        /// </summary>
        public override long Timestamp
        {
            get { return this._Timestamp; }
            set { this._Timestamp = value; }
        }

        #endregion

        #region ISupportName Members

        public string Title
        {
            get
            {
                return EnumItem_Title;
            }
            set
            {
                EnumItem_Title = value;
            }
        }

        public override string Name
        {
            get
            {
                return EnumItem_Name;
            }
            set
            {
                EnumItem_Name = value;
            }
        }

        /// <summary>
        /// No reads and writes the same field as Name, so the two always hold the same value.
        /// </summary>
        public override string No
        {
            get
            {
                return EnumItem_Name;
            }
            set
            {
                EnumItem_Name = value;
            }
        }

        #endregion
        #region 静态函数


        /// <summary>
        /// Returns null when the enumeration lookup gives null. Otherwise the item comes from the
        /// enumeration's Items indexer by item identifier. The same checkExits flag is passed to
        /// both lookups.
        /// </summary>
        public static EnumItemDefine GetByID(int Enum_ID, int EnumItem_ID, bool checkExits)
        {
            EnumDefine c = EnumDefine.GetByID(Enum_ID, checkExits);
            if (c == null)
                return null;
            return c.Items[EnumItem_ID, checkExits];
        }

        /// <summary>
        /// 获取枚举值
        /// </summary>
        public static EnumItemDefine GetByName(string EnumName, string EnumItemName, bool checkExits)
        {
            EnumDefine c = EnumDefine.GetByName(EnumName, checkExits);
            if (c == null)
                return null;
            // Same two-step lookup as GetByID, but the item is found by name within the named
            // enumeration.
            return c.Items[EnumItemName, checkExits];
        }
        #endregion

        #region ISupportResource Members

        /// <summary>
        /// ObjectName is a third alias of EnumItem_Name, next to Name and No.
        /// </summary>
        public string ObjectName
        {
            get
            {
                return EnumItem_Name;
            }
            set
            {
                EnumItem_Name = value;
            }
        }

        #endregion

        #region IInheritedChildItem<int> 成员

        public IInheritedChildItem<int> Clone(object Parent)
        {
            // MemberwiseClone makes a shallow copy, so the clone keeps the same item identifier
            // and field values as the source.
            EnumItemDefine ret = base.MemberwiseClone() as EnumItemDefine;
            // Parent must be an EnumDefine. Any other type fails the cast, and a null Parent fails
            // when its ID is read. Only Enum_ID is changed, which moves the copy under the new
            // parent.
            ret.Enum_ID = ((EnumDefine)Parent).ID;
            return ret;
        }


        #endregion
    }
}
