/*
 * Checks the text the framework generates. TSqlBuilder writes select text for each database
 * dialect, and GetFromTableName lists the tables a provider's LoadSQL reads. MDTranslator turns
 * expressions and templates into a method body, PluginService.GetScript cuts that body out by
 * parameter number, and MDUnTranslator turns it back into the template. PadScript removes the
 * indent, and an MDField's reference condition is filled from a row. Translate fixes the parameter
 * number at 7 and the context type at PluginCtx, so GetScript has to be asked for 7.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Base
{
    /// <summary>A plugin parameter's context type: properties and a string indexer (compiled as e.Name / e["Name"]).</summary>
    public class PluginCtx
    {
        /// <summary>
        /// The translator finds this member on the context type, so &lt;#Count&gt; becomes e.Count,
        /// while a tag with no matching member becomes an indexer call.
        /// </summary>
        public int Count { get; set; }
        public string this[string name] { get { return name; } }
    }

    /// <summary>The select text a table fetch sends (TSqlBuilder as CommandDefine.GetSQLBuild fills it), the tables a
    /// provider's LoadSQL reads, plugin script translation (MDTranslator/MDUnTranslator/PluginService.GetScript) and
    /// the field reference condition (MDSqlStringTranslator).</summary>
    public class SqlAndTemplateTests
    {
        static string Lines(params string[] lines) { return string.Join(Environment.NewLine, lines); }
        /// <summary>
        /// Collapses every whitespace run to one space, so expected SQL can be written on one line.
        /// </summary>
        static string Flat(string sql) { return System.Text.RegularExpressions.Regex.Replace(sql, @"\s+", " ").Trim(); }

        /// <summary>
        /// SqlServer puts "top N" after select, while SQLite appends "limit N" on its own line at
        /// the end. A TopCount of -1 gives neither.
        /// </summary>
        [Theory]
        [InlineData(DatabaseType.SqlServer, 50, "select top 50 a.ID, a.Name", "")]
        [InlineData(DatabaseType.SQLite, 50, "select a.ID, a.Name", "\nlimit 50 ")]
        [InlineData(DatabaseType.SqlServer, -1, "select a.ID, a.Name", "")]
        [InlineData(DatabaseType.SQLite, -1, "select a.ID, a.Name", "")]
        public void PageFetchPutsTheRowLimitWhereTheDialectWantsIt(DatabaseType db, int top, string head, string tail)
        {
            TSqlBuilder sb = new TSqlBuilder(db, "a.ID, a.Name", "Item a", "a.IsActive = 1", null);
            sb.TopCount = top;
            sb.AddUserWhere("a.Kind = 2");
            // A blank filter is dropped: the expected where holds only the two real user
            // conditions, joined with and inside parentheses, and then joined with and to the
            // original where.
            sb.AddUserWhere("  ");
            sb.AddUserWhere("a.ID > 10");
            sb.UserOrder = "a.ID";
            // The title becomes a "--" comment line ahead of the select.
            sb.Title = "Fetch Data :Item";
            string expected = Lines("--Fetch Data :Item", head, "from Item a", "where (a.IsActive = 1) and ((a.Kind = 2) and (a.ID > 10))", "order by a.ID")
                + tail.Replace("\n", Environment.NewLine);
            Assert.Equal(expected, sb.Sql);
        }

        [Theory]
        [InlineData(null, null, "")]
        [InlineData("x = 1", null, "where x = 1")]
        [InlineData(null, "y = 2", "where y = 2")]
        public void WhereAppearsOnlyWhenAFilterExists(string orgWhere, string userWhere, string where)
        {
            // The fifth argument becomes the group by list. The where appears only when either
            // filter is set.
            TSqlBuilder sb = new TSqlBuilder(DatabaseType.SqlServer, "*", "T", orgWhere, "Kind");
            sb.AddUserWhere(userWhere);
            Assert.Equal(Flat("select * from T " + where + " group by Kind"), Flat(sb.Sql));
        }

        /// <summary>MDTable.FetchAll and MDTableAdapter's refresh send a page of Count 0 ("0: all", the TRecordPageInfo
        /// default), and CommandDefine.GetSQLBuild copies it into TopCount.</summary>
        [Theory]
        [InlineData(DatabaseType.SqlServer)]
        [InlineData(DatabaseType.SQLite)]
        public void FetchOfAllRowsHasNoRowLimit(DatabaseType db)
        {
            TSqlBuilder sb = new TSqlBuilder(db, "*", "T", null, null);
            // A Refresh page has Count 0, which means all rows, so no top or limit is written.
            sb.TopCount = new TRecordPageInfo(TPageKind.Refresh).Count;
            Assert.Equal("select * from T", Flat(sb.Sql));
        }

        [Theory]
        [InlineData("select * from mdTable where Table_ID in (@ID); select * from mdField where Table_ID in (@ID) order by Table_ID", "mdTable,mdField")]
        [InlineData("SELECT a.* FROM mdEnum a where 1=1; select * From mdEnumItem where Enum_ID in (@ID)", "mdEnum,mdEnumItem")]
        [InlineData("select 1", "")]
        [InlineData("", "")]
        public void ProviderLoadSqlNamesItsTables(string sql, string tables)
        {
            // Each statement contributes the table named after its from, in order and regardless
            // of case. A statement with no from contributes nothing.
            Assert.Equal(tables, string.Join(",", TSqlBuilder.GetFromTableName(sql)));
        }

        static string Translate(TCodeType type, string text, out List<string> refs)
        {
            refs = new List<string>();
            // The 7 given to MDTranslator is the number in the method name P7 and the number
            // GetScript cuts by.
            return new MDTranslator(type, typeof(PluginCtx), 7).Translate("private object P7(object sender, PluginCtx e)", text, ref refs);
        }

        [Fact]
        public void ExpressionBecomesAReturnBetweenTheParamMarks()
        {
            List<string> refs;
            string code = Translate(TCodeType.Expression, "e[\"Qty\"] * e.Parent[\"Rate\"]", out refs);
            Assert.StartsWith("private object P7(object sender, PluginCtx e)", code);
            Assert.Equal("return e[\"Qty\"] * e.Parent[\"Rate\"];", PluginService.GetScript(code, 7).Trim());
            // References are collected as field paths: e["Qty"] gives Qty, and e.Parent["Rate"]
            // gives Parent.Rate.
            Assert.Equal(new[] { "Qty", "Parent.Rate" }, refs);
            // The code holds marks only for parameter 7, so asking for 8 gives null.
            Assert.Null(PluginService.GetScript(code, 8));
        }

        [Theory]
        [InlineData("<#Count> + 1", "return e.Count + 1;")]
        [InlineData("<#Qty> * 2", "return e[\"Qty\"] * 2;")]
        public void TagsBecomeContextMembersOrItems(string text, string expected)
        {
            List<string> refs;
            Assert.Equal(expected, PluginService.GetScript(Translate(TCodeType.Expression, text, out refs), 7).Trim());
        }

        [Fact]
        public void TemplateWritesTextAndValuesToResponse()
        {
            List<string> refs;
            // Text goes out through Response.Write as verbatim strings, and text ending at a line
            // break goes out through WriteLine. <%= %> writes its value, and the code inside <% %>
            // is copied as it stands.
            string body = PluginService.GetScript(Translate(TCodeType.Template, "Hello <%= e[\"Name\"] %>!\r\nBye <%if (e.Count > 0) {%>more<%}%>", out refs), 7);
            string[] statements = body.Split(new[] { '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "Response.Write(@\"Hello \");", "Response.Write(e[\"Name\"]);", "Response.WriteLine(@\"!\");",
                "Response.Write(@\"Bye \");", "if (e.Count > 0) {", "Response.Write(@\"more\");", "}" }, statements);
            Assert.Equal(new[] { "Name" }, refs);
        }

        /// <summary>The plugin code editor cuts a parameter out of the generated code and turns it back into its template.</summary>
        [Fact]
        public void GeneratedTemplateCodeTurnsBackIntoTheTemplate()
        {
            const string template = "Hello <%= e[\"Name\"] %>!\r\nBye ";
            List<string> refs;
            string body = PluginService.GetScript(Translate(TCodeType.Template, template, out refs), 7);
            // Translating and then untranslating gives back the exact template, line break
            // included.
            Assert.Equal(template, new MDUnTranslator(body).UnTranslatorStr);
        }

        /// <summary>Quotes of the template's text, as in markup attributes, are doubled in the verbatim strings of the code and
        /// come back single in the template.</summary>
        [Fact]
        public void QuotesOfTheTemplatesTextAreDoubledInTheCodeAndComeBackSingle()
        {
            const string template = "<a href=\"x\">\r\n</a> <%= e[\"Name\"] %>\"";
            List<string> refs;
            string body = PluginService.GetScript(Translate(TCodeType.Template, template, out refs), 7);
            string[] statements = body.Split(new[] { '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // The template's quotes are doubled inside the verbatim strings: a lone quote after
            // the value becomes four.
            Assert.Equal(new[] { "Response.WriteLine(@\"<a href=\"\"x\"\">\");", "Response.Write(@\"</a> \");", "Response.Write(e[\"Name\"]);",
                "Response.Write(@\"\"\"\");" }, statements);
            Assert.Equal(template, new MDUnTranslator(body).UnTranslatorStr);
        }

        /// <summary>A loop over a table whose field the template showed before takes each of its rows in turn.</summary>
        [Fact]
        public void ALoopTakesEachRowEvenAfterItsTableWasShown()
        {
            List<string> refs;
            string body = PluginService.GetScript(Translate(TCodeType.Template, "<@Lines.Name><@loop.Lines><@Lines.Name><@/loop>", out refs), 7);
            string[] statements = body.Split(new[] { '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // The first <@Lines.Name> assigns Lines from GetRec. Inside the loop, each child row
            // is assigned to Lines, so the same tag reads the current row. SkipWhile drops the
            // code ahead of the first assignment.
            Assert.Equal(new[] { "Lines = e.GetRec(\"Lines\");", "Response.Write(Lines[\"Name\"].AsText);", "foreach(IRecContext __Item in e.Children(\"Lines\"))",
                "{", "Lines = __Item;", "Response.Write(Lines[\"Name\"].AsText);", "}" }, statements.Select(t => t.Trim()).SkipWhile(t => !t.StartsWith("Lines =")));
        }

        /// <summary>
        /// Removes the shared indent and the blank edges, and joins lines with CRLF, as "a\nb"
        /// becoming "a\r\nb" shows.
        /// </summary>
        [Theory]
        [InlineData("\r\n\t\t\tint a = 1;\r\n\t\t\treturn a;\r\n\t\t", "int a = 1;\r\nreturn a;")]
        [InlineData("\n            x();\n        ", "x();")]
        [InlineData("a\nb", "a\r\nb")]
        public void PadScriptDropsTheGeneratedIndent(string code, string expected)
        {
            Assert.Equal(expected, MDTranslator.PadScript(code));
        }

        [Fact]
        public void ReferenceConditionTakesValuesFromTheRow()
        {
            MDField f = InMemoryModel.WithDefine(new MDField("Item_ID", typeof(int)), InMemoryModel.Field("Item_ID", "RefWhere", "Kind_ID = <%@Kind%> and IsActive = 1"));
            DataTable t = new DataTable();
            t.Columns.Add("Kind", typeof(int));
            DataRow row = t.Rows.Add(3);
            // The row's Kind, 3, replaces <%@Kind%>, and the condition is wrapped in parentheses.
            Assert.Equal("(Kind_ID = 3 and IsActive = 1)", f.GetRefCondition(row, true).GetWhere(new DBDependRecordSource(DatabaseType.SqlServer)));
            // The GettingRefCondition handler adds Owner_ID = 5 with and. With a null row, the
            // placeholder stays as written.
            f.GettingRefCondition += (s, e) => e.Condition = TWhereInfo.Merge(e.Condition, new TWhereInfo("Owner_ID", TWhereOperator.Equal, 5));
            Assert.Equal("(Kind_ID = <%@Kind%> and IsActive = 1) and Owner_ID = 5",
                f.GetRefCondition(null, true).GetWhere(new DBDependRecordSource(DatabaseType.SqlServer)));
        }
    }
}
