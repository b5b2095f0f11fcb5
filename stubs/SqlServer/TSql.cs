// Stand-in for SQL Server: runs a T-SQL batch on the SQLite file of the current catalog. Only the T-SQL that the
// code and db/ send is translated: top, isnull, getdate(), @@dbts (rowversion columns kept by triggers), use,
// sysobjects/sys.tables/sys.columns/object_id, Db..Table names (also in create table), update/delete with from, if/else, begin/end, declare/set,
// select @v =, and exec of the stored procedures that db/ defines (kept in the table __proc of each catalog).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    struct Tok
    {
        public string Text; public char Kind; // w word, v @variable, s string, n number, q [quoted], p punctuation
        public string Low { get { return Text.ToLowerInvariant(); } }
        public override string ToString() { return Text; }
    }

    [SQLiteFunction(Name = "__ts8", Arguments = 1, FuncType = FunctionType.Scalar)]
    class Ts8Func : SQLiteFunction
    {
        public override object Invoke(object[] args) { return args[0] is long ? TSqlBatch.ToBinary((long)args[0]) : args[0]; }
    }

    class TSqlBatch
    {
        static readonly HashSet<string> Starters = new HashSet<string> { "declare", "exec", "execute", "if", "else", "begin", "use", "drop",
            "return", "print", "truncate", "create", "alter", "delete", "insert", "update", "set", "select", "commit", "rollback", "while" };
        static readonly HashSet<string> CondStop = new HashSet<string> { "select", "insert", "update", "delete", "drop", "exec", "execute", "set",
            "begin", "return", "declare", "print", "create", "alter", "truncate", "use", "if", "while" };
        static readonly HashSet<string> NotAlias = new HashSet<string> { "where", "join", "inner", "left", "right", "outer", "cross", "full", "on",
            "order", "group", "having", "union", "as", "with", "limit" };
        static readonly HashSet<string> TextTypes = new HashSet<string> { "nvarchar", "varchar", "nchar", "char", "ntext", "text", "sysname" };

        readonly SqlServerConnection Conn;
        public List<DataTable> Results = new List<DataTable>();
        Dictionary<string, object> Vars;
        List<Tok> T;
        bool Returned;
        int Affected;

        public TSqlBatch(SqlServerConnection conn) { Conn = conn; }

        public int Run(string sql, Dictionary<string, object> vars)
        {
            Vars = vars; T = Lex(sql);
            int i = 0;
            while (i < T.Count) Statement(ref i, true);
            return Affected;
        }

        #region lexer
        static List<Tok> Lex(string s)
        {
            var r = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
                int st = i; char kind;
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { st = ++i; c = '\''; }
                if (c == '\'')
                {
                    i++;
                    while (i < n && !(s[i] == '\'' && (i + 1 >= n || s[i + 1] != '\''))) i += s[i] == '\'' ? 2 : 1;
                    i++; kind = 's';
                }
                else if (c == '[') { i = s.IndexOf(']', i) + 1; kind = 'q'; }
                else if (c == '"') { i = s.IndexOf('"', i + 1) + 1; kind = 'q'; }
                else if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++;
                    r.Add(new Tok { Text = "X'" + s.Substring(st + 2, i - st - 2) + "'", Kind = 's' }); continue;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    kind = 'n';
                }
                else if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
                {
                    i++; while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '@' || s[i] == '$')) i++;
                    kind = c == '@' ? 'v' : 'w';
                }
                else
                {
                    i += i + 1 < n && new[] { ">=", "<=", "<>", "!=", "||", "!<", "!>", "==" }.Contains(s.Substring(i, 2)) ? 2 : 1;
                    kind = 'p';
                }
                r.Add(new Tok { Text = s.Substring(st, i - st), Kind = kind });
            }
            return r;
        }

        static string Join(IEnumerable<string> parts)
        {
            var sb = new StringBuilder();
            string prev = null;
            foreach (string p in parts)
            {
                if (prev != null && prev != "." && p != "." && prev != "(" && p != ")" && p != "," && !(p == "(" && prev.Length > 0 && char.IsLetter(prev[prev.Length - 1]))) sb.Append(' ');
                sb.Append(p); prev = p;
            }
            return sb.ToString();
        }
        #endregion

        #region statements
        string Low(int i) { return i < T.Count ? T[i].Low : ""; }

        void Statement(ref int i, bool run)
        {
            while (Low(i) == ";") i++;
            if (i >= T.Count) return;
            run &= !Returned;
            string k = Low(i);
            if (k == "if" || k == "while")
            {
                int s = ++i;
                for (int d = 0; i < T.Count; i++)
                {
                    if (T[i].Text == "(") d++; else if (T[i].Text == ")") d--;
                    else if (d == 0 && T[i].Kind == 'w' && CondStop.Contains(T[i].Low)) break;
                }
                var cond = T.GetRange(s, i - s);
                Func<bool> test = () => Convert.ToInt64(Eval(cond, "case when ", " then 1 else 0 end")) != 0;
                if (k == "while")
                {
                    for (int b = i; run && !Returned && test(); ) { int w = b; Statement(ref w, true); }
                    Statement(ref i, false);
                    return;
                }
                bool c = run && test();
                Statement(ref i, run && c);
                int j = i; while (Low(j) == ";") j++;
                if (Low(j) == "else") { i = j + 1; Statement(ref i, run && !c); }
                return;
            }
            if (k == "begin" && !new[] { "tran", "transaction", "try", "catch" }.Contains(Low(i + 1)))
            {
                i++;
                for (; i < T.Count; Statement(ref i, run)) { while (Low(i) == ";") i++; if (Low(i) == "end") break; }
                i++; return;
            }
            int start = i++;
            bool proc = k == "create" && (Low(i) == "procedure" || Low(i) == "proc");
            for (int d = 0, cd = 0; i < T.Count && !proc; i++)
            {
                string w = T[i].Kind == 'w' ? T[i].Low : T[i].Text;
                if (w == "(") d++; else if (w == ")") d--;
                if (d != 0) continue;
                if (w == ";") break;
                if (T[i].Kind != 'w' || k == "create") continue;
                if (w == "case") cd++;
                else if (w == "end") { if (cd > 0) cd--; else break; }
                else if (cd == 0 && Starters.Contains(w) && !IsPart(k, w, Low(i - 1))) break;
            }
            if (proc) i = T.Count;
            if (run) Simple(T.GetRange(start, i - start));
        }

        static bool IsPart(string kind, string w, string prev)
        {
            if (w == "set") return kind == "update";
            if (w == "select") return kind == "insert" || prev == "union" || prev == "all" || prev == "except" || prev == "intersect";
            return (w == "delete" || w == "update") && (prev == "on" || prev == "for");
        }

        void Simple(List<Tok> s)
        {
            string k = s[0].Low;
            switch (k)
            {
                case "declare":
                    foreach (var d in Split(s.Skip(1).ToList()))
                    {
                        int eq = d.FindIndex(t => t.Text == "=");
                        Vars[d[0].Text] = eq < 0 ? null : Eval(d.Skip(eq + 1).ToList());
                    }
                    return;
                case "set":
                    if (s.Count > 2 && s[1].Kind == 'v' && s[2].Text == "=") Vars[s[1].Text] = Eval(s.Skip(3).ToList());
                    return;
                case "use": Conn.ChangeDatabase(Name(s[1])); return;
                // A value after return is not kept, so a procedure's return code never reaches the
                // caller, unlike SQL Server, which hands it to exec @r = or the return-value
                // parameter.
                case "return": Returned = true; return;
                // print, begin tran, commit and rollback do nothing here: no message reaches the
                // client and a rollback inside a batch undoes no change, unlike SQL Server.
                case "print": case "begin": case "commit": case "rollback": return;
                case "exec": case "execute": Exec(s.Skip(1).ToList()); return;
                // Truncate becomes a plain delete, which leaves the autoincrement counter of an
                // identity column as it was, where SQL Server's truncate table starts the identity
                // again at its seed.
                case "truncate": Query(new List<Tok> { W("delete"), W("from") }.Concat(s.Skip(2)).ToList()); return;
                case "delete": Delete(s); return;
                case "update": Update(s); return;
                case "create":
                    if (s[1].Low == "procedure" || s[1].Low == "proc") { CreateProc(s); return; }
                    if (s[1].Low == "table") { CreateTable(s); return; }
                    break;
                case "drop":
                    if (s[1].Low == "procedure" || s[1].Low == "proc") { Raw("delete from __proc where name = @n", Name(s.Last())); return; }
                    break;
                case "alter":
                    int nc = s.FindIndex(t => t.Low == "nocheck" || t.Low == "check");
                    if (nc > 0 && Low2(s, nc + 1) == "constraint") { Raw("pragma foreign_keys = " + (s[nc].Low == "check" ? "on" : "off"), null); return; }
                    break;
                case "select":
                    int v = s[1].Low == "top" ? 3 : 1;
                    if (s.Count > v + 1 && s[v].Kind == 'v' && s[v + 1].Text == "=") { SelectAssign(s); return; }
                    break;
            }
            Query(s);
        }

        static string Low2(List<Tok> s, int i) { return i < s.Count ? s[i].Low : ""; }
        static Tok W(string t) { return new Tok { Text = t, Kind = 'w' }; }
        static string Name(Tok t) { return t.Kind == 'q' || t.Kind == 's' ? t.Text.Substring(1, t.Text.Length - 2) : t.Text; }

        // Splits at the commas outside parentheses.
        static List<List<Tok>> Split(List<Tok> s)
        {
            var r = new List<List<Tok>> { new List<Tok>() };
            int d = 0;
            foreach (var t in s)
            {
                if (t.Text == "(") d++; else if (t.Text == ")") d--;
                if (d == 0 && t.Text == ",") r.Add(new List<Tok>()); else r.Last().Add(t);
            }
            return r.Where(x => x.Count > 0).ToList();
        }

        void SelectAssign(List<Tok> s)
        {
            var names = new List<string>();
            var q = new List<Tok>();
            int d = 0;
            for (int i = 0; i < s.Count; i++)
            {
                if (s[i].Text == "(") d++; else if (s[i].Text == ")") d--;
                if (d == 0 && s[i].Kind == 'v' && i + 1 < s.Count && s[i + 1].Text == "=" && (q.Last().Text == "," || q.Last().Low == "select" || q.Last().Kind == 'n'))
                { names.Add(s[i].Text); i++; continue; }
                q.Add(s[i]);
            }
            var t = QueryTable(q);
            if (t != null && t.Rows.Count > 0)
                for (int i = 0; i < names.Count; i++) Vars[names[i]] = t.Rows[t.Rows.Count - 1][i];
        }

        // delete A from <from> where W  ->  delete from <table of A> where rowid in (select A.rowid from <from> where W)
        void Delete(List<Tok> s)
        {
            int f = IndexAt(s, "from", 1);
            if (f == 1) { Query(s); return; }
            if (f < 0) { s.Insert(1, W("from")); Query(s); return; }
            var alias = s[1];
            var rest = s.Skip(f + 1).ToList();
            Query(new List<Tok> { W("delete"), W("from") }.Concat(AliasTable(rest, alias)).Concat(RowidIn(alias, rest)).ToList());
        }

        // update A set S from <from> where W  ->  update T as A set S where rowid in (select A.rowid from <from> where W)
        void Update(List<Tok> s)
        {
            int f = IndexAt(s, "from", 1);
            if (f < 0) { Query(s); return; }
            var alias = s[1];
            var rest = s.Skip(f + 1).ToList();
            var table = AliasTable(rest, alias);
            var q = new List<Tok> { W("update") };
            q.AddRange(table);
            if (!(table.Count == 1 && table[0].Low == alias.Low)) { q.Add(W("as")); q.Add(alias); }
            q.AddRange(s.Skip(2).Take(f - 2));
            Query(q.Concat(RowidIn(alias, rest)).ToList());
        }

        static List<Tok> RowidIn(Tok alias, List<Tok> from)
        {
            var r = new List<Tok> { W("where"), W("rowid"), W("in"), new Tok { Text = "(", Kind = 'p' }, W("select"), alias,
                new Tok { Text = ".", Kind = 'p' }, W("rowid"), W("from") };
            r.AddRange(from);
            r.Add(new Tok { Text = ")", Kind = 'p' });
            return r;
        }

        static int IndexAt(List<Tok> s, string word, int from)
        {
            for (int i = from, d = 0; i < s.Count; i++)
            {
                if (s[i].Text == "(") d++; else if (s[i].Text == ")") d--;
                else if (d == 0 && s[i].Low == word) return i;
            }
            return -1;
        }

        // The table that an alias names in a from clause ("T A", "T as A" or T itself).
        static List<Tok> AliasTable(List<Tok> from, Tok alias)
        {
            for (int i = 0, d = 0; i < from.Count; i++)
            {
                if (from[i].Text == "(") d++; else if (from[i].Text == ")") d--;
                if (d != 0 || from[i].Kind == 'p') continue;
                int j = i; while (j + 2 < from.Count && from[j + 1].Text == ".") j += from[j + 2].Text == "." ? 3 : 2;
                int a = j + 1 < from.Count && from[j + 1].Low == "as" ? j + 2 : j + 1;
                if ((a < from.Count && Name(from[a]).ToLowerInvariant() == Name(alias).ToLowerInvariant())
                    || (j == i && Name(from[i]).ToLowerInvariant() == Name(alias).ToLowerInvariant()))
                    return from.GetRange(i, j - i + 1);
            }
            return new List<Tok> { alias };
        }

        void CreateProc(List<Tok> s)
        {
            int a = IndexAt(s, "as", 3);
            var pars = s.GetRange(3, a - 3);
            if (pars.Count > 1 && pars[0].Text == "(") pars = pars.GetRange(1, pars.Count - 2);
            Raw("insert or replace into __proc(name, params, body) values(@n, @p, @b)", Name(s[2].Low == "dbo" ? s[4] : s[2]),
                Join(pars.Select(t => t.Text)), Join(s.Skip(a + 1).Select(t => t.Text)));
        }

        void CreateTable(List<Tok> s)
        {
            int open = s.FindIndex(t => t.Text == "(");
            string table = Name(s[open - 1]);
            // Db..Table and Db.dbo.Table: the table of another catalog (attached under its name)
            string db = open > 4 && s[3].Text == "." && s[2].Low != "dbo" ? Name(s[2]) : null;
            if (db != null && db.Equals(Conn.Database, StringComparison.OrdinalIgnoreCase)) db = null;
            string sch = db == null ? "" : "[" + db + "].";
            var defs = new List<string>();
            string ts = null;
            foreach (var d in Split(s.GetRange(open + 1, s.Count - open - 2)))
            {
                var m = d.Where(t => t.Low != "clustered" && t.Low != "nonclustered").ToList();
                string type = m.Count > 1 ? m[1].Low : "";
                if (new[] { "constraint", "primary", "unique", "foreign", "check" }.Contains(m[0].Low)) { defs.Add(Translate(m)); continue; }
                if (type == "timestamp" || type == "rowversion") { ts = Name(m[0]); defs.Add(m[0].Text + " rowversion"); continue; }
                int id = m.FindIndex(t => t.Low == "identity");
                if (id > 0)
                {
                    int pk = m.FindIndex(t => t.Low == "primary");
                    // An identity column must also be the primary key here, because SQLite
                    // autoincrement needs integer primary key; SQL Server accepts an identity
                    // column without a key.
                    if (pk < 0) throw new NotSupportedException("identity column without primary key: " + m[0].Text);
                    // The seed and increment of identity(seed, increment) are dropped, so
                    // numbering begins at 1 in a new table and goes up by 1, where SQL Server
                    // starts at the seed and steps by the increment.
                    defs.Add(m[0].Text + " integer primary key autoincrement");
                    continue;
                }
                string def = System.Text.RegularExpressions.Regex.Replace(Translate(m), @"\bdefault (datetime\('now'(,'localtime')?\))", "default ($1)");
                // SQLite's nocase folds only ASCII letters, so text with other letters still
                // compares case-sensitively here, unlike SQL Server's case-insensitive collations.
                if (TextTypes.Contains(type) && !m.Any(t => t.Low == "collate")) def += " collate nocase";
                defs.Add(def);
            }
            Raw(string.Format("create table {2}[{0}] ({1})", table, string.Join(", ", defs), sch), null);
            if (ts != null)
                Raw(string.Format("create trigger {2}[{0}__tsi] after insert on [{0}] begin update __dbts set v = max(v, ifnull(new.[{1}], 0)) + (new.[{1}] is null); "
                    + "update [{0}] set [{1}] = (select v from __dbts) where rowid = new.rowid and new.[{1}] is null; end;"
                    + "create trigger {2}[{0}__tsu] after update on [{0}] when new.[{1}] is old.[{1}] begin update __dbts set v = v + 1; "
                    + "update [{0}] set [{1}] = (select v from __dbts) where rowid = new.rowid; end", table, ts, sch), null);
        }

        void Exec(List<Tok> s)
        {
            if (s[0].Text == "(")
            {
                var sub = new TSqlBatch(Conn) { Results = Results };
                Affected += sub.Run(Convert.ToString(Eval(s)), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
                return;
            }
            int n = 1; while (n + 1 < s.Count && s[n].Text == ".") n += 2;
            string name = Name(s[n - 1]);
            var args = Split(s.Skip(n).ToList());
            if (name.Equals("sp_msforeachtable", StringComparison.OrdinalIgnoreCase))
            {
                string cmd = Convert.ToString(Eval(args[0]));
                // Each table is passed as [Table] alone, where sp_msforeachtable in SQL Server
                // puts [schema].[Table] in place of the question mark; tables whose names begin
                // with __ or sqlite are skipped.
                var tables = Raw("select name from sqlite_master where type = 'table' and name not like '\\_\\_%' escape '\\' and name not like 'sqlite%'", null);
                foreach (DataRow r in tables.Rows)
                {
                    var sub = new TSqlBatch(Conn) { Results = Results };
                    Affected += sub.Run(cmd.Replace("?", "[" + r[0] + "]"), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
                }
                return;
            }
            var proc = Raw("select params, body from __proc where name = @n", name);
            // Errors of the batch are InvalidOperationException with SQL Server's message text,
            // where SQL Server's client raises SqlException with an error number.
            if (proc.Rows.Count == 0) throw new InvalidOperationException(string.Format("Could not find stored procedure '{0}'.", name));
            var pars = Split(Lex(Convert.ToString(proc.Rows[0][0])));
            var pvars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var outs = new Dictionary<string, string>();
            foreach (var p in pars)
            {
                int eq = p.FindIndex(t => t.Text == "=");
                pvars[p[0].Text] = eq < 0 ? null : Eval(p.Skip(eq + 1).Where(t => t.Low != "output" && t.Low != "out").ToList());
            }
            for (int i = 0; i < args.Count; i++)
            {
                var a = args[i];
                string target = i < pars.Count ? pars[i][0].Text : null;
                if (a.Count > 2 && a[0].Kind == 'v' && a[1].Text == "=") { target = a[0].Text; a = a.Skip(2).ToList(); }
                if (target == null) throw new InvalidOperationException("Procedure " + name + " has too many arguments specified.");
                if (a.Last().Low == "output" || a.Last().Low == "out") { a = a.Take(a.Count - 1).ToList(); outs[target] = a[0].Text; }
                pvars[target] = a.Count == 1 && a[0].Kind == 'v' && !a[0].Text.StartsWith("@@") ? Var(a[0].Text) : Eval(a);
            }
            var body = new TSqlBatch(Conn) { Results = Results };
            Affected += body.Run(Convert.ToString(proc.Rows[0][1]), pvars);
            foreach (var o in outs) Vars[o.Value] = pvars[o.Key];
        }

        object Var(string name)
        {
            object v;
            if (!Vars.TryGetValue(name, out v)) throw new InvalidOperationException(string.Format("Must declare the scalar variable \"{0}\".", name));
            return v;
        }
        #endregion

        #region translation and execution
        // Rewrites the T-SQL of one statement into SQLite.
        string Translate(List<Tok> s)
        {
            var o = new List<string>();
            var limits = new Stack<string>(); limits.Push(null);
            for (int i = 0; i < s.Count; i++)
            {
                Tok t = s[i]; string w = t.Kind == 'w' ? t.Low : null;
                Func<int, string> at = j => i + j < s.Count ? s[i + j].Low : "";
                if (t.Text == "(")
                {
                    if (at(1) == "max" && at(2) == ")") { i += 2; continue; }
                    limits.Push(null); o.Add("(");
                    continue;
                }
                if (t.Text == ")") { string l = limits.Count > 1 ? limits.Pop() : null; if (l != null) o.Add("limit " + l); o.Add(")"); continue; }
                if (w == "select" || w == "distinct")
                {
                    o.Add(t.Text);
                    if (at(1) == "distinct") continue;
                    if (at(1) == "top")
                    {
                        if (at(2) == "(") { limits.Pop(); limits.Push(s[i + 3].Text); i += 4; }
                        else { limits.Pop(); limits.Push(s[i + 2].Text); i += 2; }
                        // top n percent is treated as top n rows, where SQL Server returns that
                        // percentage of the rows.
                        if (at(1) == "percent") i++;
                    }
                    continue;
                }
                if (w == "isnull") { o.Add("ifnull"); continue; }
                if ((w == "getdate" || w == "getutcdate") && at(1) == "(") { o.Add(w == "getdate" ? "datetime('now','localtime')" : "datetime('now')"); i += 2; continue; }
                if (w == "scope_identity" && at(1) == "(") { o.Add("last_insert_rowid()"); i += 2; continue; }
                if (t.Kind == 'v' && t.Text.StartsWith("@@"))
                {
                    switch (t.Low)
                    {
                        case "@@dbts": o.Add("__ts8((select v from main.__dbts))"); break;
                        case "@@identity": o.Add("last_insert_rowid()"); break;
                        // SQLite's changes() counts only the rows of the last insert, update or
                        // delete, so @@rowcount after a select does not give the rows it returned,
                        // as SQL Server's does.
                        case "@@rowcount": o.Add("changes()"); break;
                        // Any other @@ global reads as 0 here, whatever SQL Server would give for
                        // it.
                        default: o.Add("0"); break;
                    }
                    continue;
                }
                if (w == "with" && at(1) == "(" && at(2) == "nolock") { i += 3; continue; }
                if (w == "object_id" && at(1) == "(" && i + 2 < s.Count && s[i + 2].Kind == 's')
                {
                    string nm = Name(s[i + 2]);
                    string master = nm.StartsWith("tempdb.", StringComparison.OrdinalIgnoreCase) ? "temp.sqlite_master" : "main.sqlite_master";
                    int dot = nm.IndexOf('.');
                    if (dot > 0 && !nm.StartsWith("tempdb.", StringComparison.OrdinalIgnoreCase) && !nm.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)
                        && !nm.Substring(0, dot).Equals(Conn.Database, StringComparison.OrdinalIgnoreCase))
                        master = "[" + nm.Substring(0, dot) + "].sqlite_master";
                    nm = nm.Substring(nm.LastIndexOf('.') + 1).Trim('[', ']');
                    o.Add(string.Format("(select rowid from {0} where name = '{1}' collate nocase)", master, nm.Replace("'", "''")));
                    i += 3; continue;
                }
                // Plus becomes concatenation only when a neighbouring token is a string literal or
                // a variable holding a string, so two text columns joined by + are added as
                // numbers by SQLite, where SQL Server concatenates them by their types.
                if (t.Text == "+" && (Str(s, i - 1) || Str(s, i + 1))) { o.Add("||"); continue; }
                // Db..Table, Db.dbo.Table, dbo.Table, Db.sys.tables, sysobjects
                if ((t.Kind == 'w' || t.Kind == 'q') && (i == 0 || s[i - 1].Text != "."))
                {
                    string schema = null; int j = i;
                    if (at(1) == "." && (at(2) == "." || at(2) == "dbo") && at(2 + (at(2) == "." ? 0 : 1)) == ".")
                    { schema = Name(t); j = i + (at(2) == "." ? 3 : 4); }
                    else if (w == "dbo" && at(1) == ".") j = i + 2;
                    else if (at(1) == "." && at(2) == "sys" && at(3) == ".") { schema = Name(t); j = i + 2; }
                    if (schema != null && schema.Equals(Conn.Database, StringComparison.OrdinalIgnoreCase)) schema = null;
                    string sch = schema == null ? "main" : "[" + schema + "]";
                    string name = j < s.Count ? s[j].Low : "";
                    string sys = null;
                    if (name == "sysobjects") sys = "sysobjects";
                    else if (name == "sys" && j + 2 < s.Count && s[j + 1].Text == "." && (s[j + 2].Low == "tables" || s[j + 2].Low == "objects" || s[j + 2].Low == "columns")) { sys = s[j + 2].Low; j += 2; }
                    if (sys == "columns")
                    {
                        // the columns of the catalog's tables, by the object_id (rowid in sqlite_master) of their table
                        o.Add(string.Format("(select m.rowid as object_id, p.name collate nocase as name, p.cid + 1 as column_id from {0}.sqlite_master m "
                            + "join pragma_table_info(m.name, '{1}') p where m.type = 'table')", sch, schema ?? "main"));
                        string nx = j + 1 < s.Count ? s[j + 1].Low : "";
                        if (nx == "" || (s[j + 1].Kind != 'w' && s[j + 1].Kind != 'q') || NotAlias.Contains(nx)) o.Add("syscolumns");
                        i = j; continue;
                    }
                    if (sys != null)
                    {
                        o.Add(string.Format("(select rowid as id, rowid as object_id, name collate nocase as name, case type when 'table' then 'U' when 'view' then 'V' "
                            + "when 'trigger' then 'TR' else 'X' end collate nocase as type, case type when 'table' then 'U' else 'X' end collate nocase as xtype "
                            + "from {0}.sqlite_master where name not like 'sqlite%'{1})", sch, sys == "tables" ? " and type = 'table'" : ""));
                        string nx = j + 1 < s.Count ? s[j + 1].Low : "";
                        if (nx == "" || (s[j + 1].Kind != 'w' && s[j + 1].Kind != 'q') || NotAlias.Contains(nx)) o.Add(sys == "sysobjects" ? "sysobjects" : "systables");
                        i = j; continue;
                    }
                    if (j != i) { if (schema != null) { o.Add("[" + schema + "]"); o.Add("."); } i = j - 1; continue; }
                }
                o.Add(t.Text);
            }
            if (limits.Peek() != null) o.Add("limit " + limits.Peek());
            return Join(o);
        }

        bool Str(List<Tok> s, int i)
        {
            object v;
            return i >= 0 && i < s.Count && (s[i].Kind == 's' || (s[i].Kind == 'v' && Vars.TryGetValue(s[i].Text, out v) && v is string));
        }

        object Eval(List<Tok> expr, string before = "", string after = "")
        {
            var t = QueryTable(new List<Tok> { W("select") }.Concat(Lex(before)).Concat(expr).Concat(Lex(after)).ToList());
            return t.Rows.Count == 0 || t.Rows[0][0] == DBNull.Value ? null : t.Rows[0][0];
        }

        void Query(List<Tok> s) { var t = QueryTable(s); if (t != null) Results.Add(t); }

        // Runs one statement; a result set is returned (and only Query hands it out with the batch's results).
        DataTable QueryTable(List<Tok> s)
        {
            using (var cmd = Conn.Inner.CreateCommand())
            {
                cmd.CommandText = Translate(s);
                foreach (var v in s.Where(t => t.Kind == 'v' && !t.Text.StartsWith("@@")).Select(t => t.Text).Distinct(StringComparer.OrdinalIgnoreCase))
                    cmd.Parameters.AddWithValue(v, ToSQLite(Var(v)));
                using (var r = cmd.ExecuteReader())
                {
                    if (r.FieldCount == 0) { Affected += Math.Max(0, r.RecordsAffected); return null; }
                    return Read(r);
                }
            }
        }

        DataTable Raw(string sql, params object[] args)
        {
            using (var cmd = Conn.Inner.CreateCommand())
            {
                cmd.CommandText = sql;
                string[] names = { "@n", "@p", "@b" };
                for (int i = 0; args != null && i < args.Length; i++) cmd.Parameters.AddWithValue(names[i], args[i]);
                using (var r = cmd.ExecuteReader()) return Read(r);
            }
        }

        static object ToSQLite(object v)
        {
            if (v == null) return DBNull.Value;
            var b = v as byte[];
            // Every 8-byte array is sent as a big-endian integer, the form rowversion columns are
            // stored in, so a binary(8) value compares with them; SQL Server sends it as binary.
            if (b != null && b.Length == 8) return b.Aggregate(0L, (a, x) => (a << 8) | x);
            if (v is Guid) return v.ToString();
            if (v is Enum) return Convert.ToInt64(v);
            if (v is ulong || v is uint || v is ushort || v is sbyte) return Convert.ToInt64(v);
            if (v is char) return v.ToString();
            return v;
        }

        public static byte[] ToBinary(long v) { var b = BitConverter.GetBytes(v); Array.Reverse(b); return b; }

        // Reads a result set with the .NET types SQL Server would give: rowversion as binary(8), int for integer
        // columns and for integer expressions that fit.
        static DataTable Read(SQLiteDataReader r)
        {
            int n = r.FieldCount;
            var decl = new string[n];
            var ft = new Type[n];
            for (int i = 0; i < n; i++) { ft[i] = r.GetFieldType(i); string d = r.GetDataTypeName(i).ToLowerInvariant(); int p = d.IndexOf('('); decl[i] = (p < 0 ? d : d.Substring(0, p)).Trim(); }
            var rows = new List<object[]>();
            while (r.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++)
                {
                    if (r.IsDBNull(i)) { row[i] = DBNull.Value; continue; }
                    bool asInt = r.GetFieldAffinity(i) == TypeAffinity.Int64;
                    switch (decl[i])
                    {
                        case "rowversion": case "timestamp": case "binary": case "varbinary": case "image":
                            row[i] = asInt ? ToBinary(r.GetInt64(i)) : r.GetValue(i); break;
                        case "integer": long l = r.GetInt64(i); row[i] = l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l; break;
                        default: row[i] = r.GetValue(i); break;
                    }
                }
                rows.Add(row);
            }
            var t = new DataTable();
            for (int i = 0; i < n; i++)
            {
                var vals = rows.Select(x => x[i]).Where(x => x != DBNull.Value).ToList();
                Type type;
                if (decl[i] == "" || decl[i] == "integer")
                {
                    var types = vals.Select(x => x.GetType()).Distinct().ToList();
                    if (types.Count == 0) type = ft[i] == typeof(long) ? typeof(int) : ft[i];
                    else if (types.All(x => x == typeof(long) || x == typeof(int)))
                        type = vals.All(x => x is int || ((long)x >= int.MinValue && (long)x <= int.MaxValue)) ? typeof(int) : typeof(long);
                    else type = types.Count == 1 ? types[0] : typeof(object);
                    foreach (var row in rows) if (row[i] != DBNull.Value && type != typeof(object)) row[i] = Convert.ChangeType(row[i], type);
                }
                else type = vals.Count > 0 ? vals[0].GetType() : decl[i] == "rowversion" || decl[i].EndsWith("binary") ? typeof(byte[]) : ft[i];
                string name = r.GetName(i);
                if (string.IsNullOrEmpty(name)) name = "Column" + (i + 1);
                for (int k = 1; t.Columns.Contains(name); k++) name = r.GetName(i) + k;
                t.Columns.Add(name, type);
            }
            foreach (var row in rows) t.Rows.Add(row);
            t.AcceptChanges();
            return t;
        }
        #endregion
    }
}
