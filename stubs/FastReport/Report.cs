// Stand-in for the FastReport report engine (not served): the report that MDA.Report's MReport derives from.
// A report holds registered data sources and a format. The format is text, one item a line:
//   Title: <text>                                  the heading of every page (else the report's file name)
//   Band: <data source>[: <field>, <field>, ...]   a band that lists the rows of an enabled data source, in the
//                                                  named fields (all fields when none are named)
// Blank lines and lines that start with '#' are skipped. Show renders the registered rows into pages in a preview
// window; Print hands the same pages to System.Drawing.Printing (the system's default printer).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using FastReport.Data;
using FastReport.Design;
using FastReport.Preview;

namespace FastReport
{
    public class Report : Component
    {
        /// <summary>Body lines on a page, between the heading and the page number.</summary>
        internal const int LinesPerPage = 60;
        private const int MaxColumnWidth = 40;
        private readonly List<DataSourceBase> dataSources = new List<DataSourceBase>();

        public string FileName { get; set; } = string.Empty;

        /// <summary>With a double pass the page numbers also give the number of pages.</summary>
        public bool DoublePass { get; set; }

        /// <summary>The designer that edits this report, when one is open.</summary>
        public Designer Designer { get; internal set; }

        internal string Format { get; set; } = string.Empty;

        internal IEnumerable<DataSourceBase> DataSources
        {
            get { return dataSources; }
        }

        public void RegisterData(DataTable data, string name)
        {
            DataSourceBase source = GetDataSource(name);
            if (source == null)
                dataSources.Add(new DataSourceBase(name, data));
            else
                source.Table = data;
        }

        public void RegisterData(DataSet data)
        {
            foreach (DataTable table in data.Tables)
                RegisterData(table, table.TableName);
        }

        public DataSourceBase GetDataSource(string name)
        {
            return dataSources.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Starts a new, empty format; the registered data stays.</summary>
        public void Clear()
        {
            Format = string.Empty;
            FileName = string.Empty;
        }

        public void Load(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                Format = reader.ReadToEnd();
        }

        public void Load(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
                Load(stream);
            FileName = fileName;
        }

        public void Save(Stream stream)
        {
            using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
                writer.Write(Format);
        }

        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
                Save(stream);
        }

        /// <summary>Renders the registered rows and shows the pages in a preview window until it is closed.</summary>
        public void Show()
        {
            using (PreviewForm preview = new PreviewForm(this, Prepare()))
                preview.ShowDialog();
        }

        /// <summary>Renders the registered rows and prints the pages on the default printer.</summary>
        public void Print()
        {
            PrintPages(Prepare());
        }

        internal void PrintPages(IList<string[]> pages)
        {
            using (PrintDocument document = new PrintDocument())
            {
                document.DocumentName = FileName.Length == 0 ? "Report" : FileName;
                int next = 0;
                document.PrintPage += (s, e) =>
                {
                    DrawPage(e.Graphics, e.MarginBounds, pages[next++]);
                    e.HasMorePages = next < pages.Count;
                };
                document.Print();
            }
        }

        /// <summary>Draws a page: its heading in bold, then the lines below each other.</summary>
        internal static void DrawPage(Graphics graphics, Rectangle bounds, string[] lines)
        {
            using (Font font = new Font(FontFamily.GenericMonospace, 9f))
            using (Font heading = new Font(font, FontStyle.Bold))
            {
                float y = bounds.Top;
                for (int i = 0; i < lines.Length; i++)
                {
                    graphics.DrawString(lines[i], i == 0 ? heading : font, Brushes.Black, bounds.Left, y);
                    y += font.GetHeight(graphics);
                }
            }
        }

        /// <summary>The pages of the format over the registered data: heading, body lines, page number.</summary>
        internal List<string[]> Prepare()
        {
            string title = FileName;
            List<string> body = new List<string>();
            foreach (string text in Format.Split('\n'))
            {
                string line = text.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                int colon = line.IndexOf(':');
                string key = colon < 0 ? line : line.Substring(0, colon).Trim();
                string value = colon < 0 ? string.Empty : line.Substring(colon + 1).Trim();
                if (key.Equals("Title", StringComparison.OrdinalIgnoreCase))
                    title = value.Length > 0 ? value : title;
                else if (key.Equals("Band", StringComparison.OrdinalIgnoreCase))
                    body.AddRange(RenderBand(value));
                else
                    throw new FormatException(string.Format("'{0}': a line of the format is 'Title: text' or 'Band: data source: field, field'", line));
            }
            int count = Math.Max(1, (body.Count + LinesPerPage - 1) / LinesPerPage);
            List<string[]> pages = new List<string[]>();
            for (int n = 0; n < count; n++)
            {
                List<string> page = new List<string> { title, string.Empty };
                page.AddRange(body.Skip(n * LinesPerPage).Take(LinesPerPage));
                page.Add(string.Empty);
                page.Add(DoublePass ? string.Format("Page {0} of {1}", n + 1, count) : string.Format("Page {0}", n + 1));
                pages.Add(page.ToArray());
            }
            return pages;
        }

        /// <summary>A band: the field names, a rule, then a line a row with the values in columns.</summary>
        private IEnumerable<string> RenderBand(string band)
        {
            int colon = band.IndexOf(':');
            string name = (colon < 0 ? band : band.Substring(0, colon)).Trim();
            DataSourceBase source = GetDataSource(name);
            if (source == null || !source.Enabled)
                throw new FormatException(string.Format("The band's data source '{0}' is not registered", name));
            DataTable table = source.Table;
            string[] fields = colon < 0 ? new string[0]
                : band.Substring(colon + 1).Split(',').Select(f => f.Trim()).Where(f => f.Length > 0).ToArray();
            DataColumn[] columns = fields.Length == 0 ? table.Columns.Cast<DataColumn>().ToArray()
                : fields.Select(f => table.Columns[f] ?? throw new FormatException(
                    string.Format("The data source '{0}' has no field '{1}'", name, f))).ToArray();
            List<string[]> cells = new List<string[]> { columns.Select(c => c.ColumnName).ToArray() };
            foreach (DataRow row in table.Rows)
                if (row.RowState != DataRowState.Deleted)
                    cells.Add(columns.Select(c => Convert.ToString(row[c]).Replace('\n', ' ').Replace("\r", "")).ToArray());
            int[] widths = columns.Select((c, i) => Math.Min(MaxColumnWidth, cells.Max(r => r[i].Length))).ToArray();
            Func<string[], string> format = r => string.Join("  ",
                r.Select((v, i) => (v.Length > widths[i] ? v.Substring(0, widths[i]) : v).PadRight(widths[i]))).TrimEnd();
            yield return format(cells[0]);
            yield return new string('-', widths.Sum() + 2 * Math.Max(0, widths.Length - 1));
            foreach (string[] row in cells.Skip(1))
                yield return format(row);
            yield return string.Empty;
        }
    }
}

namespace FastReport.Data
{
    /// <summary>A registered table; a band can list it once it is enabled.</summary>
    public class DataSourceBase
    {
        internal DataSourceBase(string name, DataTable table)
        {
            Name = name;
            Table = table;
        }

        public string Name { get; private set; }

        public bool Enabled { get; set; }

        internal DataTable Table { get; set; }
    }
}
