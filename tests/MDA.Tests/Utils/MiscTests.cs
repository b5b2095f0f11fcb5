/*
 * These tests exercise small utilities in isolation. They cover command-line splitting, in-memory
 * and file compression with TZip, and how TDataError levels decide fatal counts and whether an
 * operation may pass. They also cover order-by rendering, tokenizing by TSingleParser, a
 * dictionary kept unique by both key and object name, value equality across numeric types, and
 * string merging. The two nested classes are minimal interface implementations so the tests can
 * watch how the utilities call back into them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Welroren.MDA.Core;
using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests.Utils
{
    /// <summary>CommandLineParams, TZip, TDataError, TOrderByInfo, TSingleParser, KeyNameDictionary, TUtility.Equal and TStringHelper.Merge.</summary>
    public class MiscTests
    {
        [Fact]
        public void CommandLineSplitsNamedAndPlainArguments()
        {
            // Both / and - mark a named argument, and both = and : separate the name from its
            // value. Only the first separator splits, so a value containing colons stays whole.
            string[] args = { "/stop=100", "-Port:8080", "-url=http://h:80/a", "file.txt", "-flag", "" };
            CommandLineParams p = new CommandLineParams(args);
            // Name lookup ignores case. A bare flag gets an empty value and an unknown name gives
            // null.
            Assert.Equal("100", p.GetParam("STOP"));
            Assert.Equal("8080", p.GetParam("port"));
            Assert.Equal("http://h:80/a", p.GetParam("url"));
            Assert.Equal("", p.GetParam("flag"));
            Assert.Null(p.GetParam("none"));
            // Only unprefixed arguments land in NoNameParams. The empty string argument is
            // dropped, not kept as an unnamed entry.
            Assert.Equal(new[] { "file.txt" }, p.NoNameParams);
            Assert.Empty(new CommandLineParams(null).NameParams);
        }

        [Fact]
        public void ZipRoundTripsInMemoryAndThroughFiles()
        {
            // The long run of one character should shrink below a tenth of its size. The multibyte
            // characters at the end check that bytes come back exactly.
            byte[] data = Encoding.UTF8.GetBytes(new string('x', 70000) + "模型");
            byte[] packed = TZip.Compress2Bytes(data);
            Assert.True(packed.Length < data.Length / 10);
            Assert.Equal(data, TZip.Decompress2Bytes(packed));
            Assert.Null(TZip.Compress2Bytes(null));
            Assert.Null(TZip.Decompress2Bytes(null));

            // A unique temp folder keeps parallel runs apart, and deleting it recursively removes
            // the nested file.
            string dir = Path.Combine(Path.GetTempPath(), "utest_" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, "sub", "data.bin");
            try
            {
                // Buffer2File creates the missing "sub" folder and returns the number of bytes
                // written after decompressing, which is the original length.
                Assert.Equal(data.Length, TZip.Buffer2File(packed, file, CompressionMode.Decompress));
                Assert.Equal(data, File.ReadAllBytes(file));
                // With Compress mode, File2Buffer returns packed bytes that Decompress2Bytes can
                // restore.
                Assert.Equal(data, TZip.Decompress2Bytes(TZip.File2Buffer(file, CompressionMode.Compress)));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Info and Fit pass. Warning and DataInvalid block without being fatal, while NeedToFix
        /// and Fatal both count as fatal.
        /// </summary>
        [Theory]
        [InlineData(ErrorLevel.Info, 0, true)]
        [InlineData(ErrorLevel.Fit, 0, true)]
        [InlineData(ErrorLevel.Warning, 0, false)]
        [InlineData(ErrorLevel.DataInvalid, 0, false)]
        [InlineData(ErrorLevel.NeedToFix, 1, false)]
        [InlineData(ErrorLevel.Fatal, 1, false)]
        public void DataErrorLevelsDecideFatalAndPass(ErrorLevel level, int fatal, bool passes)
        {
            TDataError errors = new TDataError();
            errors.Add("m", level);
            Assert.Equal(fatal, errors.FatalCount);
            Assert.Equal(passes, errors.CheckIgnore(OperationStep.PreUpdating));
        }

        [Fact]
        public void SetIgnorePassesConfirmationsButNotFatalErrorsUntilClear()
        {
            // An empty error list always passes.
            TDataError errors = new TDataError();
            Assert.True(errors.CheckIgnore(0));
            errors.Add("confirm", ErrorLevel.NeedConfirm);
            // SetIgnore lets pending confirmations pass.
            errors.SetIgnore();
            Assert.True(errors.CheckIgnore(OperationStep.Updated));
            // Add without a level records a fatal error. That blocks passing even after SetIgnore.
            errors.Add("broken");
            Assert.Equal(1, errors.FatalCount);
            Assert.False(errors.CheckIgnore(1));
            // Clear also drops the ignore state, so a new Confirm blocks again.
            errors.Clear();
            errors.Add("confirm again", ErrorLevel.Confirm);
            Assert.False(errors.CheckIgnore(0));
        }

        /// <summary>
        /// Prefixes every field with "t." so the test can see GetOrder route names through the
        /// source.
        /// </summary>
        class PrefixSource : IRecordSource
        {
            public DatabaseType DatabaseType { get { return DatabaseType.SqlServer; } }
            public string GetFieldName(string fieldName) { return "t." + fieldName; }
            public string GetWhere(TBaseWhereItem qryItem) { return null; }
            public bool DoGetWhere(WhereBuildContext_New e) { return false; }
        }

        [Fact]
        public void OrderByRendersFieldsInOrderWithDescending()
        {
            TOrderByInfo order = new TOrderByInfo();
            // Repeated fields keep their place and direction in the rendered list. GetUsedFields
            // reports each name only once.
            order.Add("A", false);
            order.Add("B", true);
            order.Add("A", true);
            Assert.Equal("A,B desc,A desc", order.ToStrs());
            Assert.Equal("t.A,t.B desc,t.A desc", order.GetOrder(new PrefixSource()));
            List<string> fields = new List<string>();
            order.GetUsedFields(fields);
            Assert.Equal(new[] { "A", "B" }, fields);
            // An empty order renders as an empty string rather than null.
            Assert.Equal("", new TOrderByInfo().ToStrs());
        }

        [Fact]
        public void ParserSplitsSumsAndDifferencesButKeepsExponents()
        {
            // + and - between operands become separate tokens, but the minus inside 1e-5 stays
            // part of the number.
            TSingleParser parser = new TSingleParser("2+3 a-1 1e-5");
            List<string> tokens = new List<string>();
            while (parser.NextToken() != TSingleToken.tkEof)
                tokens.Add(parser.TokenStr);
            Assert.Equal(new[] { "2", "+", "3", "a", "-", "1", "1e-5" }, tokens);
        }

        /// <summary>
        /// Carries only a settable name for the dictionary's name index.
        /// </summary>
        class Named : ISupportName { public string ObjectName { get; set; } }

        [Fact]
        public void KeyNameDictionaryKeepsNamesInStepWithKeys()
        {
            KeyNameDictionary<int, Named> dict = new KeyNameDictionary<int, Named>();
            Named a = new Named { ObjectName = "A" }, b = new Named { ObjectName = "B" };
            dict.Add(1, a);
            // Names are unique regardless of case, so "a" clashes with "A". The failed Add leaves
            // key 2 absent.
            Assert.Throws<ArgumentException>(() => dict.Add(2, new Named { ObjectName = "a" }));
            Assert.False(dict.ContainsKey(2));
            // Replacing a value through the indexer re-indexes its name, so the old name "A"
            // disappears.
            dict[1] = b;
            Assert.False(dict.ContainsKey("A"));
            // Removing a pair fails when the value no longer matches the stored one.
            Assert.False(dict.Remove(new KeyValuePair<int, Named>(1, a)));
            Assert.Same(b, dict["B"]);
        }

        [Fact]
        public void EqualComparesValueArraysAndMixedSignIntsAndMergeSkipsEmptyItems()
        {
            // Arrays are compared element by element. Signed and unsigned integers compare by
            // numeric value, so ulong.MaxValue does not wrap to -1.
            Assert.True(TUtility.Equal(new[] { 1, 2 }, new[] { 1, 2 }));
            Assert.True(TUtility.Equal(5L, 5UL));
            Assert.False(TUtility.Equal(ulong.MaxValue, 5));
            // Empty items are skipped, so no doubled separator appears.
            Assert.Equal("a,b", new[] { "a", "", "b" }.Merge(","));
        }
    }
}
