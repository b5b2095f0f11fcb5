/*
 * Models one condition of a where clause: a field name, a comparison operator and a value, plus
 * the negation flag FIsNeg inherited from TBaseWhereItem. DoGetWhere writes the condition into a
 * WhereBuildContext_New and mostly hands values to AddSQL as {0} arguments. GetWhere instead
 * returns finished text, with values turned into literals by TConvert for SQL or for the Filter
 * database type. Both methods cover null values, Between, In, the like-style operators and nested
 * GLike items. They pass plain comparisons to InnerGetWhere, which swaps the operator when negated
 * and turns a TDateRange value into a half-open start/due test. AssignFrom copies the serialisable
 * state to another item.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using Newtonsoft.Json;

namespace Welroren.MDA.Utils
{
    [Serializable]
    public class TFieldWhereItem : TBaseWhereItem
    {
        private string FFieldName;
        private object FFieldValue;
        private string FAliasFieldName;

        /// <summary>
        /// The display text is the SQL text, so GetOperatorFromDisp can parse either form back.
        /// </summary>
        public static string OperatorToDisp(TWhereOperator aOperator)
        {
            return OperatorToSql(aOperator);
        }

        /// <summary>
        /// Any operator without a case here gives null, and such an operator can never be matched
        /// by GetOperatorFromDisp.
        /// </summary>
        public static string OperatorToSql(TWhereOperator aOperator)
        {
            switch (aOperator)
            {
                case TWhereOperator.Equal:
                    return "=";
                case TWhereOperator.Great:
                    return ">";
                case TWhereOperator.GreateEqual:
                    return ">=";
                case TWhereOperator.Less:
                    return "<";
                case TWhereOperator.LessEqual:
                    return "<=";
                case TWhereOperator.NoEqual:
                    return "<>";
                case TWhereOperator.Between:
                    return "between";
                case TWhereOperator.In:
                    return "in";
                case TWhereOperator.Start:
                    return "start";
                case TWhereOperator.Like:
                    return "like";
                case TWhereOperator.Include:
                    return "include";
                case TWhereOperator.GLike:
                    return "glike";
            }
            return null;
        }

        public static TWhereOperator GetOperatorFromDisp(string str)
        {
            // Walks every TWhereOperator value and returns the first whose text matches under
            // TStringHelper.Equal. Null, empty or unmatched text falls back to Equal, so "=" and
            // an unknown string both give Equal.
            if (!String.IsNullOrEmpty(str))
            {
                Array al = Enum.GetValues(typeof(TWhereOperator));
                foreach (TWhereOperator op in al)
                {
                    if (TStringHelper.Equal(OperatorToDisp(op), str))
                        return op;
                }
            }
            return TWhereOperator.Equal;
        }

        /// <summary>
        /// These two operators expect a list in FieldValue: exactly two bounds for Between, any
        /// number of items for In.
        /// </summary>
        public static bool UseMultiValues(TWhereOperator aOperator)
        {
            return (aOperator == TWhereOperator.In) || (aOperator == TWhereOperator.Between);
        }

        /// <summary>
        /// The initial Equal matches the DefaultValue attribute on Operator, so XML output leaves
        /// the operator out when it is unchanged.
        /// </summary>
        private TWhereOperator FOperator = TWhereOperator.Equal;
        public TFieldWhereItem()
            : base()
        {
        }

        public TFieldWhereItem(TWhereItemOperator relation)
            : base(relation)
        {
        }

        public TFieldWhereItem(TWhereItemOperator relation, string fieldName, TWhereOperator aOperator, object value)
            : base(relation)
        {
            FFieldName = fieldName;
            FOperator = aOperator;
            FFieldValue = value;
        }

        /// <summary>
        /// Items built without an explicit relation are joined with And.
        /// </summary>
        public TFieldWhereItem(string fieldName, TWhereOperator aOperator, object value)
            : this(TWhereItemOperator.And, fieldName, aOperator, value)
        {
        }

        public string FieldName
        {
            get { return FFieldName; }
            set { FFieldName = value; }
        }

        [DefaultValue(TWhereOperator.Equal)]
        public TWhereOperator Operator
        {
            get { return FOperator; }
            set { FOperator = value; }
        }

        [DefaultValue(null)]
        public object FieldValue
        {
            set { FFieldValue = value; }
            get { return FFieldValue; }
        }

        /// <summary>
        /// XmlSerializer calls this by naming convention. String values are left to StrValue, which
        /// writes them as the Value element, so a string is written once and not twice.
        /// </summary>
        public bool ShouldSerializeFieldValue()
        {
            return (FFieldValue != null) && !(FFieldValue is String);
        }

        [XmlElement("Value")]
        [DefaultValue(null)]
        public string StrValue
        {
            // Non-string values read as null here, and DefaultValue(null) then keeps the Value
            // element out of the XML. Setting the property stores the string in the shared
            // FFieldValue and replaces any list held there.
            get { return FFieldValue as string; }
            set { FFieldValue = value; }
        }

        [DefaultValue(null)]
        public string AliasFieldName
        {
            get { return FAliasFieldName; }
            set { FAliasFieldName = value; }
        }

        public string GetUsedFieldName()
        {
            // A non-null alias wins even when it is an empty string.
            return FAliasFieldName == null ? FFieldName : FAliasFieldName;
        }

        protected override TBaseWhereItem NewItem()
        {
            // Gives TBaseWhereItem a blank item of this concrete type where it asks for a new one.
            return new TFieldWhereItem();
        }

        public override void AssignFrom(TBaseWhereItem item)
        {
            // The base state is copied first. The field-specific members are copied only when the
            // source is also a TFieldWhereItem, and otherwise keep their current values.
            // FieldValue is assigned by reference, so a list value ends up shared by both items.
            base.AssignFrom(item);
            if (item is TFieldWhereItem)
            {
                TFieldWhereItem tmp = item as TFieldWhereItem;
                FFieldName = tmp.FieldName;
                FOperator = tmp.Operator;
                FFieldValue = tmp.FieldValue;
                FAliasFieldName = tmp.AliasFieldName;
            }
        }

        public string OperatorSql
        {
            get { return OperatorToSql(FOperator); }
        }

        public string OperatorToDisp()
        {
            // The instance helpers just apply the static ones to FOperator.
            return OperatorToSql(FOperator);
        }

        public bool UseMultiValues()
        {
            return UseMultiValues(FOperator);
        }

        public override bool DoGetWhere(WhereBuildContext_New e)
        {
            // The record source gets the first chance. If it reports that it wrote the condition
            // itself, this item adds nothing.
            if (e.RecordSource.DoGetWhere(e))
                return true;

            // The position is taken before anything is written, so a negated GLike can later
            // insert "not (" in front of this item's text alone.
            int pos = e.GetPosition();
            bool dontAddBracket = true;
            // Here the name is always FFieldName: no alias and no record-source lookup, unlike
            // GetWhere.
            string name = null;
            if (name == null)
                name = FFieldName;
            if (FieldValue == null || FieldValue == System.DBNull.Value)
            {
                // A null or DBNull value never becomes a comparison. GreateEqual is always true,
                // Less always false, Great and NoEqual test for not null, and every other operator
                // tests for null; FIsNeg flips each case. Example: Equal with a null value and
                // FIsNeg set gives "Name is not null".
                switch (Operator)
                {
                    case TWhereOperator.GreateEqual:
                        e.AddSQL(!FIsNeg ? "1>0" : "0>1");
                        break;
                    case TWhereOperator.Great:
                    case TWhereOperator.NoEqual:
                        e.AddSQL(name + (!FIsNeg ? " is not null" : " is null"));
                        break;
                    case TWhereOperator.Less:
                        e.AddSQL(!FIsNeg ? "0>1" : "1>0");
                        break;
                    default:
                        e.AddSQL(name + (!FIsNeg ? " is null" : " is not null"));
                        break;
                }
            }
            else
            {
                switch (Operator)
                {
                    case TWhereOperator.Between:
                        IList vList = FieldValue as IList;
                        // A value that is not a list, or a list whose count is not two, goes to
                        // TrigFalse.
                        if ((vList == null) || (vList.Count != 2))
                            TUtility.TrigFalse("Qry [Between] must have two values");
                        // Open ends: both bounds null tests for null. A null lower bound keeps
                        // only the upper test, <= upper, or > upper when negated. A null upper
                        // bound with a lower bound present gives the constant "0>1", which
                        // negation turns into "1>0".
                        if (vList[0] == null)
                        {
                            if (vList[1] == null)
                                e.AddSQL(String.Format("{0} is {1} null", name,
                                    !FIsNeg ? "" : "not "));
                            else
                                e.AddSQL(InnerGetWhere(e.RecordSource, name, !FIsNeg ? TWhereOperator.LessEqual : TWhereOperator.Great, vList[1]));
                        }
                        else if (vList[1] == null)
                        {
                            e.AddSQL(String.Format(!FIsNeg ? "0>1" : "1>0"));
                        }
                        else
                        {
                            // If either bound is a TDateRange, both go through InnerGetWhere.
                            // GreateEqual on the lower bound gives field >= its StartTime, and
                            // LessEqual on the upper bound gives field < its DueTime. Example:
                            // lower start S1 and upper due D2 give "f >= S1 and f < D2". The
                            // negated form is "(f < S1 or f >= D2)", whose parentheses keep the or
                            // together inside surrounding conditions.
                            if ((vList[0] is TDateRange) || (vList[1] is TDateRange))
                            {
                                if (!FIsNeg)
                                {
                                    e.AddSQL(InnerGetWhere(e.RecordSource, name, TWhereOperator.GreateEqual, vList[0]) + " and ");
                                    e.AddSQL(InnerGetWhere(e.RecordSource, name, TWhereOperator.LessEqual, vList[1]));
                                }
                                else
                                {
                                    e.AddSQL("(" + InnerGetWhere(e.RecordSource, name, TWhereOperator.Less, vList[0]) + " or ");
                                    e.AddSQL(InnerGetWhere(e.RecordSource, name, TWhereOperator.Great, vList[1]) + ")");
                                }
                            }
                            else
                            {
                                // Other database types get SQL "between" with ValueToSqlStr
                                // literals. The Filter type gets the two comparisons with
                                // ValueToFilterStr literals, and its negated form is parenthesised
                                // for the same reason as above.
                                if (e.RecordSource.DatabaseType != DatabaseType.Filter)
                                    e.AddSQL(string.Format("{0} {3} between {1} and {2}", name,
                                        TConvert.ValueToSqlStr(vList[0]),
                                        TConvert.ValueToSqlStr(vList[1]),
                                        !FIsNeg ? "" : "not "));
                                else
                                {
                                    if (!FIsNeg)
                                        e.AddSQL(string.Format("{0} >= {1} and {0} <= {2}", name,
                                            TConvert.ValueToFilterStr(vList[0]),
                                            TConvert.ValueToFilterStr(vList[1])));
                                    else
                                        e.AddSQL(string.Format("({0} < {1} or {0} > {2})", name,
                                            TConvert.ValueToFilterStr(vList[0]),
                                            TConvert.ValueToFilterStr(vList[1])));
                                }
                            }
                        }
                        break;
                    case TWhereOperator.In:
                        ICollection inValuesList = FieldValue as ICollection;
                        if (inValuesList == null)
                        {
                            // When FieldValue is not a collection, the whole value is passed as
                            // the one {0} argument inside the parentheses. The doubled braces
                            // survive string.Format as a literal {0} for AddSQL.
                            e.AddSQL(string.Format("{0} {1}in ({{0}})", name,
                                !FIsNeg ? "" : "not "), FieldValue);
                        }
                        else if (inValuesList.Count == 0)
                        {
                            // An empty list becomes a constant, so it matches no row, or every row
                            // when negated.
                            e.AddSQL(!FIsNeg ? "0>1" : "1>0");
                        }
                        else if (TUtility.HasType(typeof(TDateRange), inValuesList))
                        {
                            // When HasType finds a TDateRange in the list, each item becomes an
                            // Equal test joined by or inside parentheses. Negated, each item
                            // becomes a NoEqual test joined by and; the NoEqual range form carries
                            // its own parentheses.
                            if (!FIsNeg)
                            {
                                e.AddSQL("(");
                                bool addOr = false;
                                foreach (object obj in inValuesList)
                                {
                                    if (addOr)
                                        e.AddSQL(" or ");
                                    e.AddSQL(InnerGetWhere(e.RecordSource, name, TWhereOperator.Equal, obj));
                                    addOr = true;
                                }
                                e.AddSQL(")");
                            }
                            else
                            {
                                bool addAnd = false;
                                foreach (object obj in inValuesList)
                                {
                                    if (addAnd)
                                        e.AddSQL(" and ");
                                    e.AddSQL(InnerGetWhere(e.RecordSource, name, TWhereOperator.NoEqual, obj));
                                    addAnd = true;
                                }
                            }
                        }
                        else
                        {
                            // Each list item is passed to AddSQL as its own {0} argument, and the
                            // addSplit flag puts a comma before every item but the first. Three
                            // items give three value calls separated by two commas.
                            e.AddSQL("{0} {1}in (", name,
                                (!FIsNeg ? "" : "not "));
                            bool addSplit = false;
                            foreach (object obj in inValuesList)
                            {
                                if (addSplit)
                                    e.AddSQL(",");
                                e.AddSQL("{0}", obj);
                                addSplit = true;
                            }
                            e.AddSQL(")");
                        }
                        break;
                    case TWhereOperator.Start:
	                {
                        // Start appends %, so "ab" becomes "ab%" and matches by prefix. Include
                        // below wraps both sides, giving "%ab%". Like passes the value as given,
                        // so the caller supplies any wildcards. For the Filter type a backslash is
                        // written just before the placeholder.
                        string strVal = TConvert.ToString(FieldValue) + '%';
                        e.AddSQL(string.Format("{0} {1}like {2}{{0}}", name, (!FIsNeg ? "" : "not "),
                                               (e.RecordSource.DatabaseType != DatabaseType.Filter ? "" : "\\")), strVal); 
                    }
                        break;
                    case TWhereOperator.Include:
	                {
                        string strVal = '%' + TConvert.ToString(FieldValue) + '%';
                        e.AddSQL(string.Format("{0} {1}like {2}{{0}}", name, (!FIsNeg ? "" : "not "),
                                               (e.RecordSource.DatabaseType != DatabaseType.Filter ? "" : "\\")), strVal); 
                    }
                        break;
                    case TWhereOperator.Like:
	                {
                        string str = TConvert.ToString(FieldValue);
                        e.AddSQL(string.Format("{0} {1}like {2}{{0}}", name, (!FIsNeg ? "" : "not "),
                            (e.RecordSource.DatabaseType != DatabaseType.Filter ? "" : "\\")), str); 
                    }
                        break;
                    case TWhereOperator.GLike:
                        {
                            // FieldValue must be a TValueWhereItem, which builds its own text from
                            // FieldName. Negation is applied here by wrapping that text rather
                            // than by changing operators, hence dontAddBracket is set to false.
                            TValueWhereItem value = FieldValue as TValueWhereItem;
                            if (value == null)
                                TUtility.TrigFalse("Operator complex must be followed by TQryValue");
                            e.AddSQL(value.GetWhere(e.RecordSource, FieldName));
                            dontAddBracket = false;
                        }
                        break;
                    default:
                        // Plain comparisons go through InnerGetWhere, which swaps the operator
                        // when FIsNeg is set. Example: Great 5, negated, gives "name <= 5". The
                        // value is formatted into the text here and not passed as an argument.
                        e.AddSQL(InnerGetWhere(e.RecordSource, FIsNeg, name, Operator, FieldValue));
                        break;
                }
            }
            // Only the GLike branch gets here. "not (" is inserted at the remembered position, and
            // the closing bracket is appended after the nested text.
            if (FIsNeg && (!dontAddBracket))
            {
                e.Insert(pos, "not (");
                e.AddSQL(")");
            }
            // Both exits return true.
            return true;
        }

        public override string GetWhere(IRecordSource recordSource)
        {
            bool dontAddBracket = true;

            string fieldName = null;
            int pos;
            if (recordSource != null)
            {
                if (FAliasFieldName != null)
                {
                    string tmpName = recordSource.GetFieldName(FAliasFieldName);
                    pos = tmpName.IndexOf('.');
                    if (pos > 0)
                        fieldName = tmpName.Substring(0, pos) + '.' + FFieldName;
                }
                else
                {
                    fieldName = recordSource.GetFieldName(FFieldName);
                }
            }
            if (fieldName == null)
                fieldName = FFieldName;

            StringBuilder strBuilder = new StringBuilder();
            // The null-value rules are the same as in DoGetWhere. Every branch below that formats
            // a value reads recordSource.DatabaseType, so those branches need a non-null record
            // source, even though the name lookup above allows null.
            if (FieldValue == null || FieldValue == System.DBNull.Value)
            {
                switch (Operator)
                {
                    case TWhereOperator.GreateEqual:
                        strBuilder.Append(!FIsNeg ? "1>0" : "0>1");
                        break;
                    case TWhereOperator.Great:
                    case TWhereOperator.NoEqual:
                        strBuilder.Append(fieldName + (!FIsNeg ? " is not null" : " is null"));
                        break;
                    case TWhereOperator.Less:
                        strBuilder.Append(!FIsNeg ? "0>1" : "1>0");
                        break;
                    default:
                        strBuilder.Append(fieldName + (!FIsNeg ? " is null" : " is not null"));
                        break;
                }
            }
            else
            {
                switch (Operator)
                {
                    case TWhereOperator.Between:
                        IList vList = FieldValue as IList;
                        if ((vList == null) || (vList.Count != 2))
                            TUtility.TrigFalse("Qry [Between] must have two values");
                        if (vList[0] == null)
                        {
                            // The format puts "not " before "null" only when negated, giving "f is
                            // null" or "f is not null".
                            if (vList[1] == null)
                                strBuilder.Append(String.Format("{0} is {1}null", fieldName,
                                    !FIsNeg ? "" : "not "));
                            else
                                strBuilder.Append(InnerGetWhere(recordSource, fieldName, !FIsNeg ? TWhereOperator.LessEqual : TWhereOperator.Great, vList[1]));
                        }
                        else if (vList[1] == null)
                        {
                            strBuilder.Append(String.Format(!FIsNeg ? "0>1" : "1>0"));
                        }
                        else
                        {
                            if ((vList[0] is TDateRange) || (vList[1] is TDateRange))
                            {
                                if (!FIsNeg)
                                {
                                    strBuilder.Append(InnerGetWhere(recordSource, fieldName, TWhereOperator.GreateEqual, vList[0]) + " and ");
                                    strBuilder.Append(InnerGetWhere(recordSource, fieldName, TWhereOperator.LessEqual, vList[1]));
                                }
                                else
                                {
                                    strBuilder.Append("(" + InnerGetWhere(recordSource, fieldName, TWhereOperator.Less, vList[0]) + " or ");
                                    strBuilder.Append(InnerGetWhere(recordSource, fieldName, TWhereOperator.Great, vList[1]) + ")");
                                }
                            }
                            else
                            {
                                if (recordSource.DatabaseType != DatabaseType.Filter)
                                    strBuilder.Append(String.Format("{0} {3}between {1} and {2}", fieldName,
                                        TConvert.ValueToSqlStr(vList[0]),
                                        TConvert.ValueToSqlStr(vList[1]),
                                        !FIsNeg ? "" : "not "));
                                else
                                {
                                    if (!FIsNeg)
                                        strBuilder.Append(String.Format("{0} >= {1} and {0} <= {2}", fieldName,
                                            TConvert.ValueToFilterStr(vList[0]),
                                            TConvert.ValueToFilterStr(vList[1])));
                                    else
                                        strBuilder.Append(String.Format("({0} < {1} or {0} > {2})", fieldName,
                                            TConvert.ValueToFilterStr(vList[0]),
                                            TConvert.ValueToFilterStr(vList[1])));
                                }
                            }
                        }
                        break;
                    case TWhereOperator.In:
                        ICollection inValuesList = FieldValue as ICollection;
                        StringBuilder str = new StringBuilder();
                        if (inValuesList == null)
                        {
                            // A non-collection value is appended straight after "in " with no
                            // parentheses added, so it must carry its own. Example: the string
                            // "(1,2)" gives "f in (1,2)".
                            str.AppendFormat("{0} {1}in ", fieldName,
                                !FIsNeg ? "" : "not ");
                                str.Append(FieldValue);
                            strBuilder.Append(str.ToString());
                        }
                        else if (inValuesList.Count == 0)
                        {
                            strBuilder.Append(!FIsNeg ? "0>1" : "1>0");
                        }
                        else
                        {
                            if (TUtility.HasType(typeof(TDateRange), inValuesList))
                            {
                                if (!FIsNeg)
                                {
                                    str.Append("(");
                                    foreach (object obj in inValuesList)
                                        str.Append(InnerGetWhere(recordSource, fieldName, TWhereOperator.Equal, obj) + " or ");
                                    // The Replace is limited to the last four characters, so only
                                    // the trailing " or " becomes the closing bracket. Example:
                                    // "(A or B or " becomes "(A or B)".
                                    str.Replace(" or ", ")", str.Length - 4, 4);
                                }
                                else
                                {
                                    foreach (object obj in inValuesList)
                                        str.Append(InnerGetWhere(recordSource, fieldName, TWhereOperator.NoEqual, obj) + " and ");
                                    // Drops the final " and ". The negated range list is not
                                    // wrapped in outer parentheses.
                                    str.Remove(str.Length - 5, 5);
                                }
                            }
                            else
                            {
                                str.AppendFormat("{0} {1}in (", fieldName,
                                    (!FIsNeg ? "" : "not "));
                                // The list is known to be non-empty here, so a trailing comma
                                // always exists, and the Replace limited to the last character
                                // turns it into ")". Example: 1 and 2 give "f in (1,2," and then
                                // "f in (1,2)".
                                foreach (object obj in inValuesList)
                                    str.Append(ValueToStr(recordSource.DatabaseType, obj) + ',');
                                str.Replace(',', ')', str.Length - 1, 1);
                            }
                            strBuilder.Append(str.ToString());
                        }
                        break;
                    case TWhereOperator.Start:
                        {
                            // The pattern is quoted into the text by TStringHelper.QuotedStr
                            // instead of being passed as an argument. Example: Start with "ab"
                            // gives "f like " followed by QuotedStr("ab%").
                            string strVal = TConvert.ToString(FieldValue) + '%';
                            strBuilder.Append(String.Format("{0} {1}like {2}", fieldName,
                                !FIsNeg ? "" : "not ", TStringHelper.QuotedStr(strVal),
                                recordSource.DatabaseType != DatabaseType.Filter ? "" : "\\"));
                        }
                        break;
                    case TWhereOperator.Include:
                        {
                            string strVal = '%' + TConvert.ToString(FieldValue) + '%';
                            strBuilder.Append(String.Format("{0} {1}like {2}", fieldName,
                                !FIsNeg ? "" : "not ", TStringHelper.QuotedStr(strVal),
                                recordSource.DatabaseType != DatabaseType.Filter ? "" : "\\"));
                        }
                        break;
                    case TWhereOperator.Like:
                        {
                            string strVal = TConvert.ToString(FieldValue);
                            strBuilder.Append(String.Format("{0} {1}like {2}", fieldName,
                                !FIsNeg ? "" : "not ", TStringHelper.QuotedStr(strVal),
                                recordSource.DatabaseType != DatabaseType.Filter ? "" : "\\"));
                        }
                        break;
                    case TWhereOperator.GLike:
                        {
                            TValueWhereItem value = FieldValue as TValueWhereItem;
                            if (value == null)
                                TUtility.TrigFalse("Operator complex must be followed by TQryValue");
                            // The nested item gets FieldName, not the resolved fieldName, so alias
                            // and record-source prefixes do not reach GLike text.
                            strBuilder.Append(value.GetWhere(recordSource, FieldName));
                            dontAddBracket = false;
                        }
                        break;
                    default:
                        strBuilder.Append(InnerGetWhere(recordSource, FIsNeg, fieldName,
                            Operator, FieldValue));
                        break;
                }
            }
            if (FIsNeg && (!dontAddBracket))
            {
                // Inserting at index 0 is enough because strBuilder holds only this item's text.
                strBuilder.Insert(0, "not (");
                strBuilder.Append(")");
            }
            return strBuilder.ToString();
        }

        private static TWhereOperator GetNegOperator(TWhereOperator op)
        {
            // Each of the six comparisons maps to its complement, for example Great to LessEqual
            // and GreateEqual to Less. Any other operator goes to TrigFalse, and op comes back
            // unchanged if that returns.
            switch (op)
            {
                case TWhereOperator.Equal: return TWhereOperator.NoEqual;
                case TWhereOperator.NoEqual: return TWhereOperator.Equal;
                case TWhereOperator.Great: return TWhereOperator.LessEqual;
                case TWhereOperator.GreateEqual: return TWhereOperator.Less;
                case TWhereOperator.Less: return TWhereOperator.GreateEqual;
                case TWhereOperator.LessEqual: return TWhereOperator.Great;
            }
            TUtility.TrigFalse("not supported");
            return op;
        }

        private static string DateTimeToStr(DatabaseType type, DateTime time)
        {
            // SqlServer, SQLite, MySql, Access and Other take the SQL date text. Every other type,
            // Filter included, takes the filter date text.
            switch (type)
            {
                case DatabaseType.SqlServer:
                case DatabaseType.SQLite:
                case DatabaseType.MySql:
                    return DateTimeHelper.DateTimeToSqlStr(time);
                case DatabaseType.Access:
                case DatabaseType.Other:
                    return DateTimeHelper.DateTimeToSqlStr(time);
                default:
                    return DateTimeHelper.DateTimeToFilterStr(time);
            }
        }

        private static string ValueToStr(DatabaseType type, object value)
        {
            // The Filter type takes TConvert's filter literal, and every other type takes its SQL
            // literal.
            if (type == DatabaseType.Filter)
                return TConvert.ValueToFilterStr(value);
            else
                return TConvert.ValueToSqlStr(value);
        }

        private string InnerGetWhere(IRecordSource recordSource, bool isNeg, string fieldName, TWhereOperator op, object obj)
        {
            // Negation is done by swapping the operator, so "not (x > 5)" becomes "x <= 5". Null
            // values never reach here because both callers handle them first.
            if (isNeg)
                op = GetNegOperator(op);
            return InnerGetWhere(recordSource, fieldName, op, obj);
        }

        private string InnerGetWhere(IRecordSource recordSource, string fieldName, TWhereOperator op, object obj)
        {
            // A TDateRange value goes to the range form. Anything else becomes "field op literal",
            // for example "Age >= 18".
            if (obj is TDateRange)
                return GetDateRangeWhere(recordSource, fieldName, op, (obj as TDateRange));
            else
                return String.Format("{0} {1} {2}", fieldName, OperatorToSql(op), ValueToStr(recordSource.DatabaseType, obj));
        }

        private string GetDateRangeWhere(IRecordSource recordSource, string fieldName, TWhereOperator op, TDateRange range)
        {
            // A range is treated as the half-open span from StartTime up to but not including
            // DueTime. Equal tests inside it and NoEqual tests outside it, in parentheses. Great
            // means on or after DueTime, GreateEqual on or after StartTime, Less before StartTime
            // and LessEqual before DueTime. Example: StartTime S and DueTime D with Equal give "f
            // >= S and f < D".
            switch (op)
            {
                case TWhereOperator.Equal:
                    return String.Format("{0} >= {1} and {0} < {2}", fieldName, DateTimeToStr(recordSource.DatabaseType, range.StartTime), DateTimeToStr(recordSource.DatabaseType, range.DueTime));
                case TWhereOperator.NoEqual:
                    return String.Format("({0} < {1} or {0} >= {2})", fieldName, DateTimeToStr(recordSource.DatabaseType, range.StartTime), DateTimeToStr(recordSource.DatabaseType, range.DueTime));
                case TWhereOperator.Great:
                    return String.Format("{0} >= {1}", fieldName, DateTimeToStr(recordSource.DatabaseType, range.DueTime));
                case TWhereOperator.GreateEqual:
                    return String.Format("{0} >= {1}", fieldName, DateTimeToStr(recordSource.DatabaseType, range.StartTime));
                case TWhereOperator.Less:
                    return String.Format("{0} < {1}", fieldName, DateTimeToStr(recordSource.DatabaseType, range.StartTime));
                case TWhereOperator.LessEqual:
                    return String.Format("{0} < {1}", fieldName, DateTimeToStr(recordSource.DatabaseType, range.DueTime));
                default:
                    // Any other operator goes to TrigFalse, and if that returns, the method gives
                    // an empty string.
                    TUtility.TrigFalse("not supported");
                    break;
            }
            return "";
        }
    }
}
