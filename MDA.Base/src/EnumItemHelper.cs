/*
 * Serves one enumeration's items out of a DataTable shared through EnumHelper, and adds an Enum_id
 * condition to each query so several helpers can use the same table. The constructor merges the
 * definition's items into that table and Dispose removes them again, so lookups work between those
 * two calls. Conversions go both ways: codes become titles, names or code text such as Class.Item,
 * and user text becomes codes through a cascade of title, PYShort and numeric matches. Flags
 * enumerations combine items with bitwise OR and join their texts with separators, while plain
 * enumerations map one code to one item.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{    /// <summary>
    /// 枚举项助手类
    /// </summary>
    internal class EnumItemHelper : IDisposable, Welroren.MDA.Utils.ISupportName
    {
        /// <summary>
        /// 枚举定义信息
        /// </summary>
        public EnumDefine Define { get; private set; }
        /// <summary>
        /// 辅助助手类
        /// </summary>
        public EnumHelper Helper { get; private set; }

        /// <summary>
        /// 构造函数,初始化枚举项助手类
        /// </summary>
        /// <param name="helper"></param>
        /// <param name="Define"></param>
        public EnumItemHelper(EnumHelper helper, EnumDefine Define)
        {
            Helper = helper;
            this.Define = Define;
            // Merging here makes the items searchable as soon as the helper exists; Helper must
            // already be assigned because ItemTable reads through it.
            ReloadItems();
        }

        internal DataTable ItemTable
        {
            // Every helper of the same EnumHelper reads and writes this one table, which is why
            // the queries below filter on Enum_id.
            get { return Helper.ItemTable; }
        }

        /// <summary>
        /// 输出枚举数据的说明字符串
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string GetHelpString(string values)
        {
            string filter;
            // Values is inserted as is into an IN list, so it is expected to be a comma-separated
            // list of codes such as "1,2"; null or empty lists every item of the enumeration.
            if (string.IsNullOrEmpty(values))
                filter = string.Format("Enum_id={0}", Define.ID);
            else
                filter = string.Format("Enum_id={0} and EnumItem_Code in ({1})", Define.ID,values);

            DataRow[] rows = ItemTable.Select(filter, "EnumItem_Code");
            StringBuilder sb = new StringBuilder();
            // Rows come sorted by code and are joined as code:title pairs, e.g. items 1 Red and 2
            // Green give "1:Red , 2:Green".
            foreach (DataRow item in rows)
            {
                if (sb.Length != 0) sb.Append(" , ");
                sb.Append(item["EnumItem_Code"]);
                sb.Append(':');
                sb.Append((string)item["EnumItem_Title"]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取数值的文本表示，如果不存在合适的值则返回假
        /// </summary>
        /// <param name="text"></param>
        /// <param name="value"></param>
        public bool OnGetText(ref string text, int value)
        {
            // Only flags enumerations are handled; a plain enumeration gets an MDAException
            // instead of a lookup.
            if (!Define.IsFlags)
            {
                throw new MDAException("Ask me Alex");
            }
            DataRow[] rows = ItemTable.Select(string.Format("Enum_id={0}", Define.ID), "EnumItem_Code");
            StringBuilder sb = new StringBuilder();
            foreach (DataRow item in rows)
            {
                // An item matches if its code shares any bit with value: with items 1 Read, 2
                // Write and 4 Exec, value 3 yields "Read|Write". A code of 0 never matches here,
                // since anything AND 0 is 0.
                if ((value & (int)item["EnumItem_Code"]) != 0)
                {
                    if (sb.Length != 0) sb.Append("|");
                    sb.Append((string)item["EnumItem_Title"]);
                }
            }
            //如果没找到符合条件的任何内容,则如果有默认值,就用默认值来处理
            if (sb.Length == 0)
            {
                // So value 0, or value 8 with the items above, gives the code-0 item's title, or
                // false when the enumeration has no such item.
                rows = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Code =0", Define.ID));
                if (rows.Length > 0)
                    sb.Append((string)rows[0]["EnumItem_Title"]);
            }
            // On false, text keeps whatever the caller passed in.
            if (sb.Length != 0)
            {
                text = sb.ToString();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 获取数值的文本表示，如果不存在合适的值则返回假
        /// </summary>
        /// <param name="text"></param>
        /// <param name="value"></param>
        public bool OnGetName(ref string text, int value)
        {
            DataRow[] rows;
            if (!Define.IsFlags)
            {
                // A plain enumeration needs an exact code match; the name is read with as, so a
                // DBNull name gives null text while still returning true.
                rows = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Code ={1}", Define.ID,value), "EnumItem_Code");
                if (rows.Length == 0)
                {
                    return false;
                }
                else
                {
                    text = rows[0]["EnumItem_name"] as string;
                    return true;
                }
            }
            else
            {
                // Flags use the same bit matching and code-0 fallback as OnGetText but collect the
                // EnumItem_Name column instead of titles.
                rows = ItemTable.Select(string.Format("Enum_id={0}", Define.ID), "EnumItem_Code");
                StringBuilder sb = new StringBuilder();
                foreach (DataRow item in rows)
                {
                    if ((value & (int)item["EnumItem_Code"]) != 0)
                    {
                        if (sb.Length != 0) sb.Append("|");
                        sb.Append((string)item["EnumItem_Name"]);
                    }
                }
                //如果没找到符合条件的任何内容,则如果有默认值,就用默认值来处理
                if (sb.Length == 0)
                {
                    rows = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Code =0", Define.ID));
                    if (rows.Length > 0)
                        sb.Append((string)rows[0]["EnumItem_Name"]);
                }
                if (sb.Length != 0)
                {
                    text = sb.ToString();
                    return true;
                }
                else
                    return false;

            }

        }

        public string StringToString(string str)
        {
            // A plain enumeration resolves the whole string through DoGetOneValue with needExists
            // set, so text that matches nothing raises an MDAException.
            if (!Define.IsFlags)
            {
                DataRow[] rows = DoGetOneValue(str, true);
                if (rows.Length > 0)
                {
                    return (string)rows[0]["EnumItem_Title"];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // Flags text is split on '|', ',' and ';' and each piece is resolved on its own;
                // pieces that match nothing are dropped, so with titles Read and Write, "Re; Wr"
                // gives "Read|Write". If nothing matches, the result is an empty string.
                string[] items = str.Split("|,;".ToCharArray());
                StringBuilder sb = new StringBuilder();
                bool first = true;
                foreach (string itemstr in items)
                {
                    string s = itemstr.Trim();
                    if (s == string.Empty)
                        continue;
                    DataRow[] rows = DoGetOneValue(s, false);
                    if (rows.Length > 0)
                    {
                        if (!first)
                            sb.Append("|");
                        sb.Append(rows[0]["EnumItem_Title"]);
                        first = false;
                    }

                }
                return sb.ToString();
            }
        }
        public bool OnSetText(string text, ref int value)
        {
            DataRow[] rows;
            if (!Define.IsFlags)
            {
                // Unlike StringToString, lookups here pass needExists false, so unmatched text
                // returns false instead of throwing and value is left unchanged.
                rows = DoGetOneValue(text, false);
                if (rows.Length > 0)
                {
                    value = (int)rows[0]["EnumItem_Code"];
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                string[] items = text.Split("|,;".ToCharArray());
                int retValue = 0;
                bool matched = false;
                foreach (string itemstr in items)
                {
                    string s = itemstr.Trim();
                    if (s == string.Empty)
                        continue;
                    rows = DoGetOneValue(s, false);
                    if (rows.Length > 0)
                    {
                        // Matched codes are ORed together: "Read, Write" with codes 1 and 2 sets
                        // value to 3; unmatched pieces are ignored as long as at least one piece
                        // matched.
                        retValue |= (int)rows[0]["EnumItem_Code"];
                        matched = true;
                    }

                }
                if (matched)
                {
                    value = retValue;
                    return true;
                }
                else
                    return false;
            }


        }

        /// <summary>
        /// Tries ever looser filters and stops at the first one that returns rows: an exact title
        /// beats a prefix, a prefix beats a substring, titles come before PYShort at each level,
        /// and a numeric code is the last resort. Several rows can come back, and callers use the
        /// first.
        /// </summary>
        private DataRow[] DoGetOneValue(string text, bool needExists)
        {
            DataRow[] rows;
            // Two escapings are needed because '=' comparisons only need quotes doubled, while
            // LIKE patterns also treat brackets, '*' and '%' as special.
            string quoted = EscapeFilterValue(text);
            string liked = EscapeLikeValue(text);
            //先用标题全匹配
            rows = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Title= '{1}'", Define.ID, quoted));
            //再用标题前匹配
            if (rows.Length == 0)
                rows = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Title like '{1}%'", Define.ID, liked));
            //再用拼音全匹配
            if (rows.Length == 0)
                rows = ItemTable.Select(string.Format("Enum_id={0} and PYShort like '{1}%'", Define.ID, liked));
            //再用标题后匹配
            if (rows.Length == 0)
                rows = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Title like '%{1}%'", Define.ID, liked));
            //再用拼音后匹配
            if (rows.Length == 0)
                rows = ItemTable.Select(string.Format("Enum_id={0} and PYShort like '%{1}%'", Define.ID, liked));
            //再尝试,数值直接匹配
            if (rows.Length == 0)
            {
                short numvalue;
                // The code is parsed as a short, so non-numeric text or numbers outside -32768 to
                // 32767 skip this step.
                if (short.TryParse(text, out numvalue))
                    rows = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Code = {1}", Define.ID, numvalue));

            }
            //如果还为空,则抛出异常
            if (rows.Length == 0)
            {
                // With needExists false, an empty array goes back to the caller.
                if (needExists)
                {
                    string msg = "内容错误 “{1}” 不是正确的选择项{0}.";

                    throw new MDAException(msg, new object[] { Define.Title, text });
                }
            }
            return rows;

        }

        private static string EscapeFilterValue(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        private static string EscapeLikeValue(string value)
        {
            if (value == null)
                return null;
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                // In DataTable LIKE patterns a wildcard or bracket is matched literally by
                // enclosing it in brackets, so "50%" becomes "50[%]"; a quote is doubled as in
                // plain literals.
                if (ch == '[' || ch == ']' || ch == '*' || ch == '%')
                    sb.Append('[').Append(ch).Append(']');
                else if (ch == '\'')
                    sb.Append("''");
                else
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        private void MergeTable(DataTable table, EnumItemDefineList items)
        {
            DataRow row;
            foreach (EnumItemDefine item in items)
            {
                // Rows are keyed by enumeration ID and item code; an existing row with the same
                // key is deleted first so the reloaded definition replaces it rather than clashing
                // with it.
                row = table.Rows.Find(new object[] { item.Enum_ID, item.EnumItem_Code });
                if (row != null) row.Delete();

                row = table.NewRow();
                IRecContext context = new RecEventContext(row);
                // Boxing writes the item's values into the new row through the record context
                // before the row is added.
                item.Boxing(context);

                table.Rows.Add(row);

            }
            // Committing removes the deleted rows for good and marks the added ones unchanged, so
            // the shared table carries no pending edits afterwards.
            table.AcceptChanges();
        }

        /// <summary>
        /// 清空当前枚举项
        /// </summary>
        public void ClearItems()
        {
            DataRow[] rows = ItemTable.Select(string.Format("Enum_ID = {0}", Define.ID));
            for (int i = 0; i < rows.Length; i++)
            {
                // Rows.Remove takes rows out at once instead of marking them deleted; only this
                // enumeration's rows are touched, and other enumerations in the shared table stay.
                ItemTable.Rows.Remove(rows[i]);
            }
            ItemTable.AcceptChanges();
        }

        public string ValueToCode(string value)
        {
            StringBuilder sb = new StringBuilder();
            // The prefix here uses the short ClassName, while the int overload uses ClassFullName;
            // without a class the item names are emitted bare.
            ClassDefine enumclass = Define.GetClass();
            string headString;
            if (enumclass != null)
                headString = enumclass.ClassName + ".";
            else
                headString = string.Empty;

            if (Define.IsFlags)
            {
                // Flags values may list codes or titles separated by ',' or '|', each resolved
                // with GetInnerName and joined with " | ", so "1|Write" for class Perm gives
                // "Perm.Read | Perm.Write".
                string[] items = value.Split(new char[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries);
                bool first = true;
                foreach (string item in items)
                {
                    if (!first)
                        sb.Append(" | ");
                    sb.Append(headString);
                    //尝试转换数值
                    sb.Append(GetInnerName(item));
                    first = false;
                }
            }
            else
            {
                sb.Append(headString);
                sb.Append(GetInnerName(value));
            }
            return sb.ToString();
        }

        public string ValueToCode(int value)
        {
            StringBuilder sb = new StringBuilder();
            ClassDefine enumclass = Define.GetClass();
            // Without an owning class there is no type name to qualify with, so the number's own
            // text is returned.
            if (enumclass == null)
                return value.ToString();
            string headString = enumclass.ClassFullName + ".";

            DataRow[] rows;
            if (!Define.IsFlags)
            {
                rows = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Code = {1}", Define.ID, value), "EnumItem_Code");
                if (rows.Length > 0)
                {
                    sb.Append(headString);
                    sb.Append(TConvert.ToString(rows[0]["EnumItem_Name"]));
                }
            }
            else
            {
                rows = ItemTable.Select(string.Format("Enum_id={0}", Define.ID), "EnumItem_Code");
                bool first = true;
                foreach (DataRow item in rows)
                {
                    int Item_Code = (int)item["EnumItem_Code"];
                    // An item is kept if its code equals value or shares a bit with it, so a
                    // code-0 item is kept only when value is 0.
                    if (Item_Code != value && (Item_Code & value) == 0)
                        continue;
                    // Multi-bit items are skipped so a combined member is not printed beside the
                    // single bits it covers: with items 1, 2, 4 and 3, value 3 gives only the
                    // names of 1 and 2, even though item 3 equals the value.
                    if (IsCombinedEnum(Item_Code)) continue;

                    if (!first)
                        sb.Append("|");
                    sb.Append(headString);
                    sb.Append((string)item["EnumItem_Name"]);
                    first = false;
                }

            }
            // Null means no item fits, e.g. a plain value with no matching code.
            if (sb.Length == 0)
                return null;
            return sb.ToString();

        }

        /// <summary>
        /// 指定的枚举值,是否联合枚举值
        /// </summary>
        /// <param name="Item_Code"></param>
        /// <returns></returns>
        private static bool IsCombinedEnum(int Item_Code)
        {
            if (Item_Code == 0) return false;//0只能是单、
                                             //判断是否只有有一个位是1
            int efficeBit = 1;
            // Finds the lowest set bit among bits 0 to 30, and the code counts as single only if
            // it equals that bit: 4 has lowest bit 4, so it is single; 6 has lowest bit 2, so it
            // is combined.
            for (int i = 0; i < 31; i++)
            {
                if ((Item_Code & efficeBit) != 0)
                {
                    if (Item_Code == efficeBit) return false;//如果相等,说明想只有一个位,是单枚举
                    return true;
                }
                efficeBit <<= 1;
            }
            return true;
        }

        private string GetInnerName(string value)
        {
            int numvalue;
            // Numeric text is looked up as a code first, then the text is tried as an exact title,
            // and if both fail it is returned unchanged, so the emitted code text still contains
            // it.
            if (int.TryParse(value, out numvalue))
            {
                DataRow[] rows = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Code = {1}", Define.ID, numvalue));
                if (rows.Length > 0)
                {
                    return TConvert.ToString(rows[0]["EnumItem_Name"]);
                }

            }
            DataRow[] rows2 = ItemTable.Select(string.Format("Enum_id={0} and EnumItem_Title = '{1}'", Define.ID, EscapeFilterValue(value)));
            if (rows2.Length > 0)
            {
                return TConvert.ToString(rows2[0]["EnumItem_Name"]);
            }
            return value;


        }





        /// <summary>
        /// 判断是否包含指定的值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsIncluded(short value)
        {
            // Goes through the table's primary key of enumeration ID and code, so this is a keyed
            // lookup rather than a filter.
            return ItemTable.Rows.Find(new object[] { Define.ID, value }) != null;
        }



        /// <summary>
        /// 返回所有的图标对应表
        /// </summary>
        /// <returns></returns>
        internal Dictionary<int, int> GetIconList()
        {
            DataRow[] rows = ItemTable.Select(string.Format("Enum_id={0} and Icon_id is not null",
                Define.ID), "EnumItem_Code");
            // Returns null rather than an empty dictionary when no item has an icon; otherwise
            // each code maps to its Icon_ID.
            if (rows.Length == 0)
                return null;
            Dictionary<int, int> result = new Dictionary<int, int>();
            foreach (DataRow row in rows)
            {
                result[TConvert.ToInt(row["EnumItem_Code"])] = TConvert.ToInt(row["Icon_ID"]);
            }
            return result;

        }

        /// <summary>
        /// 获得默认值
        /// </summary>
        /// <returns></returns>
        public int GetDefaultValue()
        {
            // The first row in code order, i.e. the smallest code, is the default; an enumeration
            // with no items yields 0.
            DataRow[] rows = ItemTable.Select(string.Format("Enum_id={0}", Define.ID), "EnumItem_Code");
            if (rows.Length > 0)
                return (int)rows[0]["EnumItem_Code"];
            else
                return 0;

        }

        /// <summary>
        /// 重新加载枚举项
        /// </summary>
        public void ReloadItems()
        {
            //写到这里来的理由是,可能每次只是加载有限的枚举项,还没有加载完所有的枚举项,后续加载时,可能要重新加载枚举项
            MergeTable(ItemTable, Define.Items);
        }


        #region IDisposable 成员

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            // Removes this enumeration's rows from the shared table, so lookups through this
            // helper find nothing afterwards.
            ClearItems();
        }

        #endregion

        #region ISupportName 成员

        /// <summary>
        /// Identifies the helper by the enumeration's Enum_No.
        /// </summary>
        public string ObjectName
        {
            get { return Define.Enum_No; }
        }

        #endregion
    }
}
