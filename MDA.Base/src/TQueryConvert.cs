/*
 * Converts query conditions for a metadata table between typed values and display text. A
 * TWhereInfo tree is copied node by node: nested groups recurse, field conditions have their
 * values converted through the field, and other items are cloned. ToAbsQryInfo turns text into
 * typed values for querying. ValueToText and TextToValue convert values to and from formatted text
 * but keep them as strings. Values starting with "@" are treated as named query values and swapped
 * through the field's query value map instead of being parsed.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;
namespace Welroren.MDA.Base
{
    public static class TQueryConvert
    {
        /// <summary>
        /// Matches the three-argument ConvertFieldValue, ValueToText and TextToValue overloads, so
        /// ConvertQryValue can apply any of them to each value entry.
        /// </summary>
        private delegate object ConvertDelegate(MDField field, TWhereOperator op, String str);
        public static TWhereInfo ToAbsQryInfo(TWhereInfo info, MDTable table)
        {
            if (info == null)
                return null;
            if (table == null)
                TUtility.TrigFalse("表 {0} 不存在", info.TableName);
            TWhereInfo lInfo = new TWhereInfo();
            lInfo.SingleAssignFrom(info);
            // A group naming its own table switches lookups to that table of the same entity, and
            // its nested groups inherit the switched table.
            if (!string.IsNullOrEmpty(lInfo.TableName))
                table = table.Entity.MDTables[lInfo.TableName];
            foreach (TBaseWhereItem fi in info.Items)
            {
                if (fi is TWhereInfo)
                {
                    TWhereInfo bInfo = fi as TWhereInfo;
                    // Empty groups, and groups whose conversion returns null, are dropped; a
                    // result left empty becomes null, so callers can read null as no condition.
                    if (!bInfo.IsEmpty())
                    {
                        TWhereInfo nBInfo = ToAbsQryInfo(bInfo, table);
                        if (nBInfo != null)
                            lInfo.Items.Add(nBInfo);
                    }
                }
                else if (fi is TFieldWhereItem)
                {
                    TFieldWhereItem finfo = fi as TFieldWhereItem;
                    MDField field = table.Fields[finfo.FieldName];
                    ConvertField(lInfo.Items, field, finfo);
                }
                else
                    lInfo.Items.Add(fi.Clone());
            }
            if (lInfo.IsEmpty())
                return null;
            return lInfo;
        }

        private static object ParseValue(string value, MDField field)
        {
            object obj = null;
            // The field gets the first chance to parse the text; only when ParseQueryValue returns
            // false is the text converted by the field's data type.
            if (!field.ParseQueryValue(value, ref obj))
                obj = TConvert.StrToValue(value, field.DataType);
            return obj;
        }
        private static object ConvertFieldValue(MDField field, TWhereOperator op, String vstr)
        {
            vstr = vstr.Trim();
            // Single-value operators yield one parsed object; multi-value operators yield an
            // object[] with one parsed value per comma-separated part. For example, Between with
            // "1,10" gives two values, while "1,5,10" fails the two-value check.
            if (!TFieldWhereItem.UseMultiValues(op))
                return ParseValue(vstr, field);
            else
            {
                List<string> list = TStringHelper.SplitCommaText(vstr);
                if (op == TWhereOperator.Between)
                    if (list.Count != 2)
                        TUtility.TrigFalse("查询条件between必须输入以','隔开的两个值");
                object[] objs = new object[list.Count];
                int ptr = 0;
                foreach (string vv in list)
                    objs[ptr++] = ParseValue(vv, field);
                return objs;
            }
        }
        private static void ConvertField(System.Collections.IList list, MDField field, TFieldWhereItem info)
        {
            if (field == null)
                TUtility.TrigFalse("栏位 {0} 不存在", info.FieldName);
            // The item is copied and only its value replaced: string values are parsed,
            // TValueWhereItem values are rebuilt entry by entry, and any other value stays as
            // AssignFrom set it.
            TFieldWhereItem finfo = new TFieldWhereItem();
            finfo.AssignFrom(info);
            if (info.FieldValue is string)
                finfo.FieldValue = ConvertFieldValue(field, info.Operator, info.FieldValue as string);
            else if (info.FieldValue is TValueWhereItem)
                finfo.FieldValue = ConvertQryValue(field, info.FieldValue as TValueWhereItem, ConvertFieldValue);
            list.Add(finfo);
        }

        private static TValueWhereItem ConvertQryValue(MDField field, TValueWhereItem qv, ConvertDelegate convertCall)
        {
            // Each Or and And entry is copied and, if its value is a string, converted with
            // convertCall using that entry's own operator; other values are left as assigned.
            // Entries keep their list and their order.
            TValueWhereItem vv = new TValueWhereItem();
            foreach (TWhereFieldValue info in qv.OrItems)
            {
                TWhereFieldValue value = info;

                TWhereFieldValue fv = new TWhereFieldValue();
                fv.AssignFrom(value);

                if (value.FieldValue is string)
                    fv.FieldValue = convertCall(field, value.Operator, value.FieldValue as string);
                vv.OrItems.Add(fv);
            }
            foreach (TWhereFieldValue info in qv.AndItems)
            {
                TWhereFieldValue value = info;

                TWhereFieldValue fv = new TWhereFieldValue();
                fv.AssignFrom(value);

                if (value.FieldValue is string)
                    fv.FieldValue = convertCall(field, value.Operator, value.FieldValue as string);
                vv.AndItems.Add(fv);
            }
            return vv;
        }

        /// <summary>
        /// Unlike ToAbsQryInfo, every item is kept, including empty groups, the result is returned
        /// even when empty, and field values stay strings, now in display form.
        /// </summary>
        public static TWhereInfo ValueToText(TWhereInfo qry, MDTable table)
        {
            if (qry == null)
                return null;
            TWhereInfo info = new TWhereInfo();
            info.SingleAssignFrom(qry);
            if (!string.IsNullOrEmpty(qry.TableName))
                table = table.Entity.MDTables[qry.TableName];
            foreach (TBaseWhereItem item in qry.Items)
            {
                if (item is TWhereInfo)
                    info.Items.Add(ValueToText(item as TWhereInfo, table));
                else if (item is TFieldWhereItem)
                {
                    TFieldWhereItem valueInfo = item as TFieldWhereItem;
                    TFieldWhereItem txtInfo = new TFieldWhereItem();
                    txtInfo.AssignFrom(valueInfo);
                    MDField field = table.Fields[valueInfo.FieldName];

                    String vstr = valueInfo.FieldValue as string;
                    if (vstr != null)
                        txtInfo.FieldValue = ValueToText(field, valueInfo.Operator, vstr);
                    else
                        if (valueInfo.FieldValue is TValueWhereItem)
                            txtInfo.FieldValue = ConvertQryValue(field,
                                  valueInfo.FieldValue as TValueWhereItem, ValueToText);
                    info.Items.Add(txtInfo);
                }
                else
                    info.Items.Add(item.Clone());
            }
            return info;
        }

        /// <summary>
        /// Walks the tree like ValueToText but turns display text back into value text.
        /// </summary>
        public static TWhereInfo TextToValue(TWhereInfo qry, MDTable table)
        {
            if (qry == null)
                return null;
            TWhereInfo info = new TWhereInfo();
            info.SingleAssignFrom(qry);
            if (!string.IsNullOrEmpty(qry.TableName))
                table = table.Entity.MDTables[qry.TableName];
            foreach (TBaseWhereItem item in qry.Items)
            {
                if (item is TWhereInfo)
                    info.Items.Add(TextToValue(item as TWhereInfo, table));
                else if (item is TFieldWhereItem)
                {
                    TFieldWhereItem txtInfo = item as TFieldWhereItem;
                    TFieldWhereItem valueInfo = new TFieldWhereItem();
                    valueInfo.AssignFrom(txtInfo);
                    MDField field = table.Fields[txtInfo.FieldName];

                    String vstr = txtInfo.FieldValue as string;
                    if (vstr != null)
                        valueInfo.FieldValue = TextToValue(field, txtInfo.Operator, vstr);
                    else
                        if (txtInfo.FieldValue is TValueWhereItem)
                            valueInfo.FieldValue = ConvertQryValue(field,
                                  txtInfo.FieldValue as TValueWhereItem, TextToValue);
                    info.Items.Add(valueInfo);
                }
                else
                    info.Items.Add(item.Clone());
            }
            return info;
        }

        private static object TextToValue(MDField field, TWhereOperator op, String vstr)
        {
            vstr = vstr.Trim();
            if (!TFieldWhereItem.UseMultiValues(op))
                return TextToValue(vstr, field);
            else
            {
                // Multi-value text is split on commas, each part is converted, and the parts are
                // joined back into one comma text string.
                List<string> list = TStringHelper.SplitCommaText(vstr);
                for (int i = 0; i < list.Count; i++)
                    list[i] = TextToValue(list[i], field);
                return TStringHelper.ToCommaText(list);
            }
        }
        private static object ValueToText(MDField field, TWhereOperator op, String vstr)
        {
            vstr = vstr.Trim();
            if (!TFieldWhereItem.UseMultiValues(op))
                return ValueToText(vstr.Trim(), field);
            else
            {
                List<string> list = TStringHelper.SplitCommaText(vstr);
                for (int i = 0; i < list.Count; i++)
                    list[i] = ValueToText(list[i], field);
                return TStringHelper.ToCommaText(list);
            }
        }

        private static string TextToValue(string text, MDField field)
        {
            // A named "@" value is replaced by its name via GetName. Otherwise the field's
            // ParseValue runs, and if it was applied, its value becomes text, with null staying
            // null. When nothing applies, the text comes back unchanged.
            if (!ReplaceStr(ref text, field.GetQueryValues(), false))
            {
                FieldParseValueEventArgs e = new FieldParseValueEventArgs(null, text, typeof(string), null);
                field.ParseValue(e);
                if (e.Applied)
                {
                    if (e.Value == null)
                        return null;
                    else
                        return TConvert.ToString(e.Value);
                }
            }
            return text;
        }

        private static string ValueToText(string str, MDField field)
        {
            // A named "@" value is replaced via GetMapName. Otherwise the text is converted to the
            // field's data type and passed through FormatValue, returning DisplayValue if applied
            // and the text as given if not.
            if (!ReplaceStr(ref str, field.GetQueryValues(), true))
            {
                object obj = TConvert.StrToValue(str, field.DataType);
                FieldFormatValueEventArgs e = new FieldFormatValueEventArgs(null, obj, typeof(string), null);
                field.FormatValue(e);
                if (e.Applied)
                    return (string)e.DisplayValue;
            }
            return str;
        }

        private static bool ReplaceStr(ref string str, TQuickNameMaps list, bool getMap)
        {
            // Only text starting with "@" can be a named value; anything else returns false and
            // stays unchanged.
            if (string.IsNullOrEmpty(str))
                return false;
            if (!str.StartsWith("@"))
                return false;
            string head = null;
            TSingleParser sp = new TSingleParser(str);
            TSingleToken tk = sp.NextToken();
            if (tk == TSingleToken.Other && sp.TokenStr == "@")
            {
                tk = sp.NextToken();
                // "@" followed by a word forms the head to look up. When the next token is not a
                // word, one leading "@" is cut off and false is returned, so the caller parses the
                // rest as an ordinary value.
                if (tk == TSingleToken.Word)
                    head = "@" + sp.TokenStr;
                else
                    str = str.Substring(1);//截掉一个@
            }

            if (head != null)
            {
                String toBeReplace = null;
                if (getMap)
                    toBeReplace = list.GetMapName(head);
                else
                    toBeReplace = list.GetName(head);
                // The head is replaced and the rest kept: with "@abc" mapped to X, "@abc+1"
                // becomes "X+1". True is returned even without a mapping, so the caller then skips
                // parsing and keeps the text.
                if (toBeReplace != null)
                    str = toBeReplace + str.Substring(head.Length);
                return true;
            }
            else
                return false;
        }
    }
}
