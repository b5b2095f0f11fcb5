/*
 * Answers enum lookups for metadata definitions, converting between an enum value and its title,
 * name or code, and listing active items and icons. Each definition gets one EnumItemHelper,
 * created on first use and cached by definition ID. Flag enums and code conversions go through
 * that helper, while plain values are looked up in mdEnumItem by enum ID and item code. When the
 * cache service reports mdEnum or mdEnumItem as updated or staled, the cached helpers are disposed
 * and the item table is dropped, so the next call rebuilds them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 与枚举表通讯
    /// </summary>
    public class EnumHelper
    {
        /// <summary>
        /// Shared instance; each instance registers its own cache handlers in its constructor.
        /// </summary>
        public static EnumHelper Current = new EnumHelper();

        private DataTable _ItemTable;

        private void CreateItemEntity()
        {
            TConnection cnn = DBCacheService.GetConnnection(1, "mdEnumItem");
            DBHelper.ExecuteTable(cnn,
                "select EnumItem_ID,Enum_ID,EnumItem_Code,EnumItem_Title,EnumItem_Name,PYShort,Icon_ID,IsActive,Timestamp,App_ID from mdEnumItem");
            _ItemTable = new DataTable();

            // Columns follow the fields selected from mdEnumItem, plus HintText.
            _ItemTable.Columns.Add("Enum_ID", typeof(int));
            _ItemTable.Columns.Add("EnumItem_Code", typeof(int));
            _ItemTable.Columns.Add("EnumItem_ID", typeof(int));
            _ItemTable.Columns.Add("EnumItem_Title", typeof(string));
            _ItemTable.Columns.Add("EnumItem_Name", typeof(string));
            _ItemTable.Columns.Add("HintText", typeof(string));
            _ItemTable.Columns.Add("PYShort", typeof(string));
            _ItemTable.Columns.Add("Icon_ID", typeof(int));
            _ItemTable.Columns.Add("IsActive", typeof(bool));
            _ItemTable.Columns.Add("Timestamp", typeof(long));
            _ItemTable.Columns.Add("App_ID", typeof(int));

            // Enum ID plus item code identify a row, so a code may appear only once per enum;
            // adding a duplicate pair throws a ConstraintException.
            _ItemTable.PrimaryKey = new DataColumn[] { _ItemTable.Columns["Enum_ID"], 
                _ItemTable.Columns["EnumItem_Code"] };
        }

        public DataTable ItemTable
        {
            get 
            {
                if (_ItemTable == null)
                    CreateItemEntity();
                return _ItemTable;
            }
        }

        /// <summary>
        /// One helper per enum definition, keyed by EnumDefine.ID; filled by ByDefine and emptied
        /// by ClearAll.
        /// </summary>
        private KeyNameDictionary<int, EnumItemHelper> IDIndex;

        public EnumHelper()
        {
            this.IDIndex = new KeyNameDictionary<int, EnumItemHelper>();
            // Both Updated and Staled notifications on either table trigger the same reset.
            DBCacheService.AddHandler(new String[] { "mdEnum", "mdEnumItem" }, Provider_Refreshed, TableCacheChangeActionReason.Updated);
            DBCacheService.AddHandler(new String[] { "mdEnum", "mdEnumItem" }, Provider_Refreshed, TableCacheChangeActionReason.Staled);
        }

        private void ClearAll()
        {
            // While the item table has not been built, or is already cleared, this returns at once
            // and the cached helpers stay in the index.
            if (_ItemTable == null)
                return;
            foreach (EnumItemHelper eItem in this.IDIndex.Values)
            {
                // Helpers are disposed before the index is cleared, so the index holds no disposed
                // helper afterwards.
                eItem.Dispose();
            }
            this.IDIndex.Clear();
            _ItemTable = null;
        }

        public void Refresh()
        {
            ClearAll();
        }

        private void Dispose()
        {
            ClearAll();
        }

        private void Provider_Refreshed(TableCacheStatus e)
        {
            ClearAll();
        }

        private EnumItemHelper ByDefine(EnumDefine define)
        {
            EnumItemHelper enumItem = null;
            // The first call for an ID creates the helper; later calls for any definition with the
            // same ID reuse it.
            if (!IDIndex.TryGetValue(define.ID, out enumItem))
            {
                enumItem = new EnumItemHelper(this, define);
                IDIndex[define.ID] = enumItem;
            }
            return enumItem;
        }

        private string ValueToString(EnumDefine define, bool value)
        {
            return DataService.GetTitle(TableDefine.GetByName("mdEnumItem"), "Enum_ID", "EnumItem_Code", define.ID,  
                value ? 1 : 0, "EnumItem_Title");
        }

        public string ValueToName(EnumDefine define, int value)
        {
            // A null definition yields an empty string. A flag value may combine several items, so
            // the helper composes the name; otherwise the row matching enum ID and code supplies
            // EnumItem_Name.
            if (define == null)
                return string.Empty;
            else if (define.IsFlags)
            {
                string result = String.Empty;
                ByDefine(define).OnGetName(ref result, value);
                return result;
            }
            else
                return DataService.GetTitle(TableDefine.GetByName("mdEnumItem"), "Enum_ID", "EnumItem_Code", define.ID, 
                    value, "EnumItem_Name");
        }

        public string HelpString(EnumDefine define, String value)
        {
            return ByDefine(define).GetHelpString(value);
        }

        public String ValueToString(EnumDefine define, int value)
        {
            if (define == null)
                return string.Empty;
            else if (define.IsFlags)
            {
                String result = String.Empty;
                ByDefine(define).OnGetText(ref result, value);
                return result;
            }
            else
                return DataService.GetTitle(TableDefine.GetByName("mdEnumItem"), "Enum_ID", "EnumItem_Code", define.ID, 
                    value, "EnumItem_Title");
        }

        public Dictionary<int, int> GetIconList(EnumDefine define)
        {
            return ByDefine(define).GetIconList();
        }

        internal string ValueToCode(EnumDefine define, String value)
        {
            int intValue;
            // A numeric string such as "3" is converted as the integer 3; anything else, such as
            // "abc", is passed on as text.
            if (int.TryParse(value, out intValue))
                return ByDefine(define).ValueToCode(intValue);
            else
                return ByDefine(define).ValueToCode(value);
        }

        public string ValueToCode(EnumDefine define, int value)
        {
            return ByDefine(define).ValueToCode(value);
        }

        public DataView SelectDataView(EnumDefine define)
        {
            EnumItemHelper eItem = ByDefine(define);
            // For define.ID 5 the filter reads "Enum_id= 5 and IsActive=1", sorted by item code,
            // so only active items of that enum appear.
            DataView view = new DataView(ItemTable, 
                String.Format("Enum_id= {0} and IsActive=1", define.ID), "EnumItem_Code", DataViewRowState.CurrentRows);
            return view;
        }

        public int StringToValue(EnumDefine define, String str)
        {
            int result = 0;
            // When the helper cannot convert the text, 0 is returned, which looks the same as a
            // real value of 0.
            if (ByDefine(define).OnSetText(str, ref result))
                return result;
            else
                return 0;
        }

        public String StringToString(EnumDefine define, String str)
        {
            return ByDefine(define).StringToString(str);
        }

        public List<String> GetValues(EnumDefine define)
        {
            EnumItemHelper eItem = ByDefine(define);
            List<String> result = new List<String>();
            // Same filter and order as SelectDataView, but only the item titles are returned, as
            // strings.
            DataRow[] rows = ItemTable.Select(
                String.Format("Enum_id= {0} and IsActive=1", define.ID), "EnumItem_Code");
            foreach (DataRow rd in rows)
            {
                string title = rd["EnumItem_Title"].ToString();
                result.Add(title);
            }
            return result;
        }

    }
}
