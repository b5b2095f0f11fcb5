/*
 * These tests check how where-clause items render into SQL text. The items are TWhereInfo and its
 * field, value, sql, tag, refresh and nested query items, rendered through an IRecordSource that
 * supplies the database type and field naming. DBDependRecordSource gives plain field names, while
 * AliasSource prefixes "t." and answers the "Mine" tag itself. The expected strings fix details
 * such as bracketing around or, how null and empty inputs collapse to the constant conditions 1>0
 * and 0>1, and how date ranges become half-open comparisons. The filter-form output is also run
 * through DataTable.Select to show it is a valid expression there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Utils
{
    /// <summary>Where-clause building: TWhereInfo with its field, value, sql, tag and sub-query items.</summary>
    public class WhereInfoTests
    {
        /// <summary>A record source that qualifies field names with "t." and builds the "Mine" tag itself.</summary>
        class AliasSource : IRecordSource
        {
            public AliasSource(DatabaseType type) { DatabaseType = type; }
            public DatabaseType DatabaseType { get; }
            public string GetFieldName(string fieldName) { return "t." + fieldName; }
            /// <summary>
            /// Returning null for other items lets them use their own default rendering.
            /// </summary>
            public string GetWhere(TBaseWhereItem item)
            {
                TTagWhereItem tag = item as TTagWhereItem;
                return tag != null && tag.TagName == "Mine" ? "t.Owner_ID = 7" : null;
            }
            public bool DoGetWhere(WhereBuildContext_New e) { return false; }
        }

        /// <summary>
        /// Renders an item with plain field names for the given database type, which defaults to
        /// SqlServer.
        /// </summary>
        static string Sql(TBaseWhereItem item, DatabaseType type = DatabaseType.SqlServer)
        {
            return item.GetWhere(new DBDependRecordSource(type));
        }

        [Theory]
        [InlineData(DatabaseType.SqlServer)]
        [InlineData(DatabaseType.SQLite)]
        public void RendersFieldValueAndSqlItems(DatabaseType type)
        {
            // Quotes are doubled and the value item's ors are grouped in brackets. Exclude adds a
            // separate <> condition, and the sql item loses its angle brackets and is bracketed.
            TWhereInfo q = new TWhereInfo("Code", TWhereOperator.Equal, "A'1");
            q.AddField("Qty", TWhereOperator.GreateEqual, 5);
            TValueWhereItem kinds = new TValueWhereItem();
            kinds.Or(TWhereOperator.Equal, 1);
            kinds.Or(TWhereOperator.Equal, 2);
            kinds.Exclude(TWhereOperator.Equal, 3);
            q.AddComplexField("Kind", kinds);
            q.AddSql("<Price> > 10");
            Assert.Equal("Code = 'A''1' and Qty >= 5 and (Kind = 1 or Kind = 2) and Kind <> 3 and (Price > 10)", Sql(q, type));
        }

        [Fact]
        public void RecordSourceNamesFieldsAndBuildsTags()
        {
            TWhereInfo q = new TWhereInfo("Qty", TWhereOperator.Great, 5);
            // The or relation pulls the preceding item into the group, so the whole clause is
            // bracketed. The and binds inside without more brackets.
            q.AddTag(TWhereItemOperator.Or, "Mine");
            q.AddSql("<Price> > <Cost>");
            Assert.Equal("(t.Qty > 5 or t.Owner_ID = 7 and (t.Price > t.Cost))", q.GetWhere(new AliasSource(DatabaseType.SqlServer)));
        }

        /// <summary>
        /// Null is treated as the smallest value. Equality becomes is null, &gt;= null is always
        /// true (1&gt;0) and &lt; null is always false (0&gt;1). DBNull behaves the same.
        /// </summary>
        [Theory]
        [InlineData(TWhereOperator.Equal, false, "F is null")]
        [InlineData(TWhereOperator.Equal, true, "F is not null")]
        [InlineData(TWhereOperator.NoEqual, false, "F is not null")]
        [InlineData(TWhereOperator.GreateEqual, false, "1>0")]
        [InlineData(TWhereOperator.Less, false, "0>1")]
        public void NullValueTakesNullAsSmallest(TWhereOperator op, bool neg, string expected)
        {
            TFieldWhereItem item = new TFieldWhereItem("F", op, null);
            item.IsNeg = neg;
            Assert.Equal(expected, Sql(item));
            item.FieldValue = DBNull.Value;
            Assert.Equal(expected, Sql(item));
        }

        /// <summary>
        /// Negation inverts the comparison operator instead of wrapping it in not.
        /// </summary>
        [Theory]
        [InlineData(TWhereOperator.Equal, "F <> 1")]
        [InlineData(TWhereOperator.Great, "F <= 1")]
        public void NegatedCompareFlipsOperator(TWhereOperator op, string expected)
        {
            TFieldWhereItem item = new TFieldWhereItem("F", op, 1);
            item.IsNeg = true;
            Assert.Equal(expected, Sql(item));
        }

        /// <summary>
        /// The Filter form has no between, so it uses two comparisons. Its negation becomes a
        /// bracketed or.
        /// </summary>
        [Theory]
        [InlineData(DatabaseType.SqlServer, false, "F between 1 and 5")]
        [InlineData(DatabaseType.SqlServer, true, "F not between 1 and 5")]
        [InlineData(DatabaseType.Filter, false, "F >= 1 and F <= 5")]
        [InlineData(DatabaseType.Filter, true, "(F < 1 or F > 5)")]
        public void BetweenRendersPerDatabase(DatabaseType type, bool neg, string expected)
        {
            TFieldWhereItem item = new TFieldWhereItem("F", TWhereOperator.Between, new object[] { 1, 5 });
            item.IsNeg = neg;
            Assert.Equal(expected, Sql(item, type));
        }

        [Fact]
        public void BetweenOpenEndsAndErrors()
        {
            // A null lower bound leaves only the upper test. A null upper bound can match nothing
            // under null-as-smallest, and two nulls mean is null.
            Assert.Equal("F <= 5", Sql(new TFieldWhereItem("F", TWhereOperator.Between, new object[] { null, 5 })));
            Assert.Equal("0>1", Sql(new TFieldWhereItem("F", TWhereOperator.Between, new object[] { 1, null })));
            Assert.Equal("F is null", Sql(new TFieldWhereItem("F", TWhereOperator.Between, new object[] { null, null })));
            // A between list needs two values, and GLike needs a value item rather than plain
            // text. Both throw an ApplicationException otherwise.
            Assert.Throws<ApplicationException>(() => Sql(new TFieldWhereItem("F", TWhereOperator.Between, new object[] { 1 })));
            Assert.Throws<ApplicationException>(() => Sql(new TFieldWhereItem("F", TWhereOperator.GLike, "x")));
        }

        [Fact]
        public void InListsEmptyListsAndSubQueries()
        {
            // Any list is accepted, with each element written as its own literal. An empty list
            // gives the always-false 0>1.
            Assert.Equal("F in (1,'a')", Sql(new TFieldWhereItem("F", TWhereOperator.In, new object[] { 1, "a" })));
            TFieldWhereItem neg = new TFieldWhereItem("F", TWhereOperator.In, new List<int> { 1, 2 }) { IsNeg = true };
            Assert.Equal("F not in (1,2)", Sql(neg));
            Assert.Equal("0>1", Sql(new TFieldWhereItem("F", TWhereOperator.In, new object[0])));
            // Text that starts with a bracket is inserted as a sub-query unchanged.
            Assert.Equal("F in (select ID from T)", Sql(new TFieldWhereItem("F", TWhereOperator.In, "(select ID from T)")));
        }

        /// <summary>
        /// Like uses the pattern as given, Start appends %, and Include wraps it in %. Wildcards in
        /// the value are not escaped, only quotes are doubled.
        /// </summary>
        [Theory]
        [InlineData(TWhereOperator.Like, false, "F like 'a''_%'")]
        [InlineData(TWhereOperator.Start, false, "F like 'a''_%%'")]
        [InlineData(TWhereOperator.Include, true, "F not like '%a''_%%'")]
        public void LikeFamilyQuotesPattern(TWhereOperator op, bool neg, string expected)
        {
            TFieldWhereItem item = new TFieldWhereItem("F", op, "a'_%");
            item.IsNeg = neg;
            Assert.Equal(expected, Sql(item));
        }

        [Fact]
        public void DateRangeValuesCoverWholePeriods()
        {
            // Each TDateRange becomes start <= D < due. Between spans from the first range's start
            // to the last range's due. In joins the ranges with or, and not in becomes the
            // bracketed complement.
            TDateRange d5 = TDateRange.Parse("2024-03-05"), d7 = TDateRange.Parse("2024-03-07");
            Assert.Equal("D >= '2024-03-05 00:00:00' and D < '2024-03-06 00:00:00'", Sql(new TFieldWhereItem("D", TWhereOperator.Equal, d5)));
            Assert.Equal("D >= '2024-03-05 00:00:00' and D < '2024-03-08 00:00:00'",
                Sql(new TFieldWhereItem("D", TWhereOperator.Between, new object[] { d5, d7 })));
            Assert.Equal("(D >= '2024-03-05 00:00:00' and D < '2024-03-06 00:00:00' or D >= '2024-03-07 00:00:00' and D < '2024-03-08 00:00:00')",
                Sql(new TFieldWhereItem("D", TWhereOperator.In, new object[] { d5, d7 })));
            TFieldWhereItem notIn = new TFieldWhereItem("D", TWhereOperator.In, new object[] { d5 }) { IsNeg = true };
            Assert.Equal("(D < '2024-03-05 00:00:00' or D >= '2024-03-06 00:00:00')", Sql(notIn));
        }

        [Fact]
        public void BracketsRelationsAndNegatedSubQueries()
        {
            TWhereInfo q = new TWhereInfo("A", TWhereOperator.Equal, 1);
            q.AddField(TWhereItemOperator.Or, "B", TWhereOperator.Equal, 2);
            q.AndField("C", TWhereOperator.Equal, 3);
            // The or groups A and B first, then C is joined with and outside that bracket.
            Assert.Equal("((A = 1 or B = 2) and C = 3)", Sql(q));

            TWhereInfo outer = new TWhereInfo("A", TWhereOperator.Equal, 1);
            // AddQryInfo returns a nested TWhereInfo. Negating it wraps its bracketed clause in
            // not.
            TWhereInfo sub = outer.AddQryInfo(TWhereItemOperator.And);
            sub.AddField("B", TWhereOperator.Equal, 2);
            sub.AddField(TWhereItemOperator.Or, "C", TWhereOperator.Equal, 3);
            sub.IsNeg = true;
            Assert.Equal("A = 1 and not (B = 2 or C = 3)", Sql(outer));
            // An empty TWhereInfo renders as the always-true 1>0.
            Assert.Equal("1>0", Sql(new TWhereInfo()));

            TValueWhereItem v = new TValueWhereItem();
            v.Or(TWhereOperator.Equal, 1);
            v.Or(TWhereOperator.Equal, 2);
            // GLike applies the value item's bracketed group to the field, and negation adds an
            // outer not.
            TFieldWhereItem glike = new TFieldWhereItem("K", TWhereOperator.GLike, v) { IsNeg = true };
            Assert.Equal("not ((K = 1 or K = 2))", Sql(glike));
        }

        [Fact]
        public void SqlItemsSubstituteFieldTagsUnlessPure()
        {
            // Each <X> tag is replaced through the source's GetFieldName. IsPure leaves the text
            // untouched, and Clone keeps that flag.
            TSqlWhereItem item = new TSqlWhereItem("<A> + <B> > 1");
            AliasSource source = new AliasSource(DatabaseType.SqlServer);
            item.IsNeg = true;
            Assert.Equal("not (t.A + t.B > 1)", item.GetWhere(source));
            TSqlWhereItem pure = new TSqlWhereItem("<A> > 1") { IsPure = true };
            Assert.Equal("(<A> > 1)", pure.GetWhere(source));
            Assert.Equal("(<A> > 1)", pure.Clone().GetWhere(source));
        }

        [Fact]
        public void UsedFieldsSkipOtherTables()
        {
            TWhereInfo q = new TWhereInfo("A", TWhereOperator.Equal, 1);
            q.AddSql("<B> > <A>");
            // A sub-query for another table is skipped, an untagged one is included, and repeated
            // names are listed once in order of first use.
            q.AddQryInfo(TWhereItemOperator.And, "Other").AddField("D", TWhereOperator.Equal, 1);
            q.AddQryInfo(TWhereItemOperator.And).AddField("E", TWhereOperator.Equal, 1);
            List<string> fields = new List<string>();
            q.GetUsedFields("Main", fields);
            Assert.Equal(new[] { "A", "B", "E" }, fields);
        }

        [Fact]
        public void FilterRenderingSelectsDataTableRows()
        {
            DataTable t = new DataTable();
            t.Columns.Add("D", typeof(DateTime));
            t.Columns.Add("N", typeof(string));
            t.Rows.Add(new DateTime(2024, 3, 4, 23, 0, 0), "abc");
            t.Rows.Add(new DateTime(2024, 3, 5, 10, 0, 0), "abd");
            t.Rows.Add(new DateTime(2024, 3, 5, 13, 0, 0), "abe");
            t.Rows.Add(new DateTime(2024, 3, 5, 11, 0, 0), "xab");
            // SQL renders in a form DataTable.Select accepts. Only the 10:00 row is inside the
            // time span and also starts with "ab". The 11:00 row starts with "x", and the other
            // two fall outside the span.
            TWhereInfo q = new TWhereInfo("D", TWhereOperator.Between, new object[] { new DateTime(2024, 3, 5), new DateTime(2024, 3, 5, 12, 0, 0) });
            q.AddField("N", TWhereOperator.Start, "ab");
            DataRow[] rows = t.Select(q.SQL);
            Assert.Single(rows);
            Assert.Equal("abd", rows[0]["N"]);
        }

        [Fact]
        public void CloneKeepsEveryItemKind()
        {
            TWhereInfo q = new TWhereInfo("A", TWhereOperator.Equal, 1);
            q.AddTag(TWhereItemOperator.And, "Mine");
            q.AddRefreshWhere(new RecordRefreshInfo(3, 99, DateTime.Now));
            TWhereInfo copy = new TWhereInfo();
            // AssignFrom copies each item kind as its own type, including a refresh item's
            // RefreshInfo.
            copy.AssignFrom(q);
            Assert.Equal("A = 1", Sql(copy.Items[0]));
            Assert.Equal("Mine", Assert.IsType<TTagWhereItem>(copy.Items[1]).TagName);
            Assert.Equal(99, Assert.IsType<TRefreshWhereItem>(copy.Items[2]).RefreshInfo.MaxTimestamp);
        }
    }
}
