// Creates the databases of the install from db/ when they are missing: each catalog <Name>.sql (with Procedures.sql)
// through the SQL Server stand-in into Data/<Name>.db3, and the cache template Templates/Cache.db3 from Cache.sql.
// Delete the files to have the next build create them again.
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SqlServerStandIn;

static class DbSetup
{
    /// <summary>
    /// Splits a script at lines that hold only GO, in any letter case, and drops blank pieces, so
    /// two statements separated by a GO line become two batches.
    /// </summary>
    static string[] Batches(string file)
    {
        return Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(b => b.Trim().Length > 0).ToArray();
    }

    static int Main(string[] args)
    {
        // args[0] is the folder holding the scripts; args[1] is the install folder.
        string src = args[0], install = args[1];
        Directory.CreateDirectory(SqlServerConnection.DataFolder);
        foreach (string script in Directory.GetFiles(src, "MDA_*.sql").OrderBy(f => f))
        {
            string catalog = Path.GetFileNameWithoutExtension(script), file = SqlServerConnection.CatalogFile(catalog);
            // An existing catalog is kept as it is, so edits to its script take effect only after
            // its file is deleted.
            if (File.Exists(file)) continue;
            SQLiteConnection.CreateFile(file);
            // If any batch fails, the half-built file is deleted and the exception rethrown, so
            // the next run builds that catalog again.
            try
            {
                using (var conn = new SqlServerConnection("Data Source=localhost;Initial Catalog=" + catalog + ";Integrated Security=True"))
                {
                    conn.Open();
                    // Procedures.sql runs in every catalog, after that catalog's own script.
                    foreach (string batch in Batches(script).Concat(Batches(Path.Combine(src, "Procedures.sql"))))
                        using (var cmd = conn.CreateCommand()) { cmd.CommandText = batch; cmd.ExecuteNonQuery(); }
                }
            }
            catch { File.Delete(file); throw; }
            Console.WriteLine("created " + file);
        }
        string templates = Path.Combine(install, "Templates"), cache = Path.Combine(templates, "Cache.db3");
        if (!File.Exists(cache))
        {
            Directory.CreateDirectory(templates);
            SQLiteConnection.CreateFile(cache);
            try
            {
                using (var conn = new SQLiteConnection("Data Source=" + cache))
                using (var cmd = conn.CreateCommand())
                {
                    conn.Open();
                    cmd.CommandText = File.ReadAllText(Path.Combine(src, "Cache.sql"));
                    cmd.ExecuteNonQuery();
                    // Attaches the MDA_Model catalog, which the loop above creates when it is
                    // missing, to copy the definitions of the tables listed in its mdTableCore.
                    cmd.CommandText = string.Format("attach database '{0}' as model", SqlServerConnection.CatalogFile("MDA_Model"));
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "select m.sql from model.mdTableCore c join model.sqlite_master m on m.name = c.Table_Name and m.type = 'table'";
                    var ddl = new System.Collections.Generic.List<string>();
                    // The statements are collected first and run only after the reader is closed,
                    // because the same command object then executes them.
                    using (var r = cmd.ExecuteReader()) while (r.Read()) ddl.Add(r.GetString(0));
                    // A column declared as rowversion becomes bigint; for example, "Ver rowversion
                    // not null" turns into "Ver bigint not null".
                    foreach (string sql in ddl) { cmd.CommandText = Regex.Replace(sql, @"\browversion\b", "bigint"); cmd.ExecuteNonQuery(); }
                }
            }
            catch { File.Delete(cache); throw; }
            Console.WriteLine("created " + cache);
        }
        return 0;
    }
}
