/*
 * Identifies an entity table definition in one of three ways and rebuilds it on demand, with a
 * 64-bit key and an ordering over the same data. GetDefine resolves the stored IDs through the
 * definition caches. HaskKey and the static GetHashKey must compute the same key for the ByTableID
 * and ByFields cases. EditWrappers is a list of edit wrappers searched by name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    [Serializable]
    [KnownType(typeof(TFieldWhereItem))]
    public class EntityTableInfo
    {
        /// <summary>
        /// DefineType selects how Parent_ID, ID, style and FieldNames are read. ByEntityID uses
        /// both IDs, ByTableID uses ID with style, and ByFields uses ID with FieldNames.
        /// </summary>
        internal EntityTableDefineType DefineType;
        internal Int32 Parent_ID,  ID;
        internal TableStyle style;
        internal List<string> FieldNames;

        public EntityTableDefine GetDefine()
        {
            // A table ID missing from the cache, or an unhandled define type, yields null instead
            // of an error.
            switch (DefineType)
            {
                case EntityTableDefineType.ByEntityID:
                    return EntityTableDefine.GetByID(Parent_ID, ID, false);
                case EntityTableDefineType.ByTableID:
                    TableDefine define = TableDefine.GetByID(ID, false);
                    if (define == null)
                        return null;
                    return new EntityTableDefine(define, style);
                case EntityTableDefineType.ByFields:
                    TableDefine define2 = TableDefine.GetByID(ID, false);
                    if (define2 == null)
                        return null;
                    return new EntityTableDefine(define2, TableStyle.Custom, FieldNames);
            }
            return null;
        }
        /// <summary>
        /// 内部成员,需与GetHashKey的算法保持一致
        /// </summary>
        internal Int64 HaskKey
        {
            // The ID fills the high 32 bits and the low part is added. For example, ID 3 with
            // style value 2 gives (3 << 32) + 2 = 12884901890. For ByFields the list's GetHashCode
            // is reference-based, so two equal name lists in different List instances give
            // different keys.
            get
            {
                switch (DefineType)
                {
                    case EntityTableDefineType.ByEntityID:
                        return (((long)ID) << 32) + Parent_ID;
                    case EntityTableDefineType.ByTableID:
                        return (((long)ID) << 32) + (int)style;
                    case EntityTableDefineType.ByFields:
                        return ((long)ID << 32) + FieldNames.GetHashCode();
                    default: return 0;
                }
            }
        }
    
        /// <summary>
        /// A null field list selects the style form; otherwise the list's reference hash is used.
        /// This matches HaskKey for the ByTableID and ByFields cases.
        /// </summary>
        internal static Int64 GetHashKey(TableDefine define, TableStyle style, List<string> FieldNames)
        {
            if (FieldNames == null)
                return (((long)define.ID) << 32) + (int)style;
            else
                return (((long)define.ID) << 32) + FieldNames.GetHashCode();
        }

        /// <summary>
        /// Orders by ID, Parent_ID, DefineType and field count, then by field names pairwise. Style
        /// is not compared. A null argument or another type sorts before this instance.
        /// </summary>
        public int CompareTo(object obj)
        {
            EntityTableInfo other = obj as EntityTableInfo;
            if (other == null)
                return 1;
            Int32 res = ID - other.ID;
            if (res != 0)
                return res;
            res = Parent_ID - other.Parent_ID;
            if (res != 0)
                return res;
            res = DefineType - other.DefineType;
            if (res != 0)
                return res;
            res = (FieldNames == null ? 0 : FieldNames.Count) - (other.FieldNames == null ? 0 : other.FieldNames.Count);
            if (res != 0)
                return res;
            for (int i = 0; FieldNames != null && i < FieldNames.Count; i++)
            {
                res = FieldNames[i].CompareTo(other.FieldNames[i]);
                if (res != 0)
                    return res;
            }
            return res;
        }
    }

    public class EditWrappers : List<IEditWrapper>
    {
        /// <summary>
        /// Returns the first non-null wrapper whose EditName matches exactly. With none found it
        /// returns null, or throws when needExists is true.
        /// </summary>
        public IEditWrapper this[String itemName, Boolean needExists]
        {
            get
            {
                IEditWrapper result = null;
                foreach (IEditWrapper item in this)
                {
                    if ((item != null) && (item.EditName == itemName))
                    {
                        result = item;
                        break;
                    }
                }
                if ((result == null) && needExists)
                    throw new Exception(string.Format("不存在名字为{0}的 IEditItem 对象", itemName));
                return result;
            }
        }
    }
}
