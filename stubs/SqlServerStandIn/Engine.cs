// Stand-in for SQL Server, for running the project's *_Dal classes and tests without a real server: it speaks TDS and hands the SQL to SQLite. Not the project's code; see README.
// Engine.cs: the databases (one SQLite in-memory database for each name), and the running of a batch's statements.
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

sealed class Server
{
    public string SchemaPath;
    readonly Dictionary<string, Database> dbs = new(StringComparer.OrdinalIgnoreCase);

    public Database Get(string name)
    {
        lock (dbs)
        {
            if (!dbs.TryGetValue(name, out var d)) dbs[name] = d = new Database(SchemaPath, name);
            return d;
        }
    }
}

sealed class Database
{
    public readonly SqliteConnection Conn;
    public readonly Schema Schema;
    public readonly SemaphoreSlim Gate = new(1, 1);
    public readonly string Name;
    readonly HashSet<string> attached = new(StringComparer.OrdinalIgnoreCase);

    // A shared in-memory database, so that another database's connection can ATTACH it (Db.dbo.Table).
    static string Uri(string name) => $"file:standin-{Environment.ProcessId}-{System.Net.WebUtility.UrlEncode(name)}?mode=memory&cache=shared";

    public Database(string schemaPath, string name)
    {
        Name = name;
        Conn = new SqliteConnection($"Data Source={Uri(name)}");
        Conn.Open();
        Functions.Register(Conn);
        Schema = Schema.Load(schemaPath);
        foreach (var t in Schema.Tables.Values)
            foreach (var ddl in Schema.Ddl(t, Schema)) Exec(ddl);
        Catalog.Add(this);
    }

    // The database of that name, attached to this one's connection under its name (three-part names).
    public void Attach(Database other)
    {
        lock (attached)
            if (attached.Add(other.Name)) Exec($"ATTACH DATABASE '{Uri(other.Name).Replace("'", "''")}' AS \"{other.Name.Replace("\"", "\"\"")}\"");
    }

    public void Exec(string sql)
    {
        using var cmd = Conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.ExecuteNonQuery();
    }
}

sealed class Param
{
    public string Name;      // lower case, without @
    public object Value;     // CLR value, null for NULL
    public SqlType Type;
}

sealed class ResultSet
{
    public List<(string Name, SqlType Type)> Cols = new();
    public List<object[]> Rows = new();
}

sealed class Outcome
{
    public ResultSet Set;
    public long Count = -1;     // -1: no row count
    public ushort CurCmd;
    public SqlError Error;      // an error that ended this statement only
}

sealed class ReturnSignal : Exception { }

sealed class Session
{
    public Server Server;
    public Database Db;
    public string NewDatabase;  // set by USE, for the ENVCHANGE of the answer
    int tryDepth;
    public int TranCount;
    public bool NoCount, FmtOnly, OwnsGate;
    public string IdentityInsert;   // the table of SET IDENTITY_INSERT t ON
    Dictionary<string, Param> vars;
    object scopeIdentity, identity;   // SCOPE_IDENTITY() of the running batch, @@IDENTITY of the session
    Dictionary<string, Param> pars;
    List<Outcome> outs;

    public void Acquire()
    {
        if (OwnsGate) return;
        // Each database here has one gate, held by a single session for a whole batch or
        // transaction, and waiting for it fails after 30 seconds with error 1222. SQL Server
        // instead locks rows, pages or tables and by default waits with no time limit.
        if (!Db.Gate.Wait(TimeSpan.FromSeconds(30))) throw new SqlError(1222, "Lock request time out period exceeded.");
        OwnsGate = true;
    }

    public void ReleaseIfIdle()
    {
        if (OwnsGate && TranCount == 0) { OwnsGate = false; Db.Gate.Release(); }
    }

    public void Close()
    {
        try { if (TranCount > 0) Rollback(); } catch { }
        ReleaseIfIdle();
    }

    public void Begin()
    {
        Acquire();
        if (TranCount == 0) Db.Exec("BEGIN");
        TranCount++;
    }

    public void Commit()
    {
        if (TranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (--TranCount == 0) Db.Exec("COMMIT");
    }

    public void Rollback()
    {
        if (TranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        TranCount = 0;
        Db.Exec("ROLLBACK");
    }

    // Runs a batch; the outcomes so far, and the error that stopped it if any.
    public (List<Outcome>, SqlError) Run(string sql, List<Param> ps)
    {
        outs = new List<Outcome>();
        vars = new Dictionary<string, Param>();
        scopeIdentity = null;
        pars = ps.GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First());
        try
        {
            Acquire();
            try
            {
                foreach (var s in Translator.ParseBatch(sql)) RunStmt(s);
            }
            catch (ReturnSignal) { }
            return (outs, null);
        }
        catch (SqlError e) { return (outs, e); }
        catch (SqliteException e) { return (outs, MapError(e.Message)); }
        catch (InvalidOperationException e) { return (outs, MapError(e.Message)); }
        catch (Exception e)
        {
            Console.Error.WriteLine("stand-in error: " + e);
            return (outs, new SqlError(50000, "The SQL Server stand-in could not run this batch: " + e.Message));
        }
        finally { ReleaseIfIdle(); }
    }

    public static SqlError MapError(string msg)
    {
        Match m;
        msg = Regex.Replace(msg, @"^SQLite Error \d+: '(.*)'\.?$", "$1", RegexOptions.Singleline);
        foreach (var (start, num) in new[] { ("Conversion failed when converting date", 241), ("Conversion failed", 245), ("The conversion of", 242),
                                              ("Arithmetic overflow", 8115), ("Error converting data type", 8114), ("'", 155) })
            if (msg.StartsWith(start, StringComparison.Ordinal) && (num != 155 || msg.Contains("is not a recognized"))) return new SqlError(num, msg);
        if ((m = Regex.Match(msg, @"CHECK constraint failed: len:(\w+)\.(\w+)")).Success)
            return new SqlError(2628, $"String or binary data would be truncated in table 'dbo.{m.Groups[1].Value}', column '{m.Groups[2].Value}'.");
        if ((m = Regex.Match(msg, @"no such table: (?:\w+\.)?(.+)")).Success) return new SqlError(208, $"Invalid object name '{m.Groups[1].Value}'.");
        if ((m = Regex.Match(msg, @"no such column: (?:.*\.)?(.+)")).Success) return new SqlError(207, $"Invalid column name '{m.Groups[1].Value}'.");
        if ((m = Regex.Match(msg, @"no such function: (.+)")).Success) return new SqlError(195, $"'{m.Groups[1].Value}' is not a recognized built-in function name.");
        if ((m = Regex.Match(msg, @"UNIQUE constraint failed: (\w+)\.")).Success)
            return new SqlError(2627, $"Violation of PRIMARY KEY constraint 'PK_{m.Groups[1].Value}'. Cannot insert duplicate key in object 'dbo.{m.Groups[1].Value}'.");
        if ((m = Regex.Match(msg, @"NOT NULL constraint failed: (\w+)\.(\w+)")).Success)
            return new SqlError(515, $"Cannot insert the value NULL into column '{m.Groups[2].Value}', table 'dbo.{m.Groups[1].Value}'; column does not allow nulls. INSERT fails.");
        if ((m = Regex.Match(msg, "near \"(.+?)\": syntax error")).Success) return new SqlError(102, $"Incorrect syntax near '{m.Groups[1].Value}'.");
        if (msg.StartsWith("incomplete input")) return new SqlError(102, "Incorrect syntax near the end of the batch.");
        if ((m = Regex.Match(msg, @"Must add values for the following parameters: @(\w+)")).Success) return new SqlError(137, $"Must declare the scalar variable \"@{m.Groups[1].Value}\".");
        return new SqlError(50000, msg);
    }

    void RunStmt(Stmt s)
    {
        switch (s)
        {
            case SimpleStmt ss:
                try { RunSimple(ss.Toks); }
                catch (Exception e) when (tryDepth == 0 && e is SqlError or SqliteException && StatementLevel(e) is SqlError err)
                {
                    outs.Add(new Outcome { Error = err });   // SQL Server ends the statement and goes on with the batch
                }
                break;
            case BlockStmt b: foreach (var x in b.Body) RunStmt(x); break;
            case IfStmt f:
                {
                    var cond = new List<Node> { Node.Word("SELECT"), Node.Word("CASE"), Node.Word("WHEN") };
                    cond.AddRange(f.Cond);
                    cond.AddRange(new[] { Node.Word("THEN"), new Node(K.Num, "1"), Node.Word("ELSE"), new Node(K.Num, "0"), Node.Word("END") });
                    var r = Query(cond, false);
                    bool yes = r.Rows.Count > 0 && Values.ToLong(r.Rows[0][0]) == 1;
                    if (yes) RunStmt(f.Then);
                    else if (f.Else != null) RunStmt(f.Else);
                    break;
                }
            case TryStmt t:
                {
                    bool failed = false;
                    tryDepth++;
                    try { RunStmt(t.Try); }
                    catch (Exception e) when (e is SqlError or SqliteException) { failed = true; }
                    finally { tryDepth--; }
                    if (failed) RunStmt(t.Catch);
                    break;
                }
        }
    }

    // Errors that end only their statement in SQL Server: duplicate key, NULL into NOT NULL, foreign key, truncation.
    static SqlError StatementLevel(Exception e)
    {
        var err = e as SqlError ?? MapError(e.Message);
        return err.Number is 2627 or 2601 or 515 or 547 or 2628 or 8152 ? err : null;
    }

    void Use(string name)
    {
        if (TranCount > 0) throw new SqlError(226, "USE statement not allowed within multi-statement transaction.");
        var db = Server?.Get(name) ?? Db;
        if (db == Db) return;
        ReleaseIfIdle();
        Db = db;
        Acquire();
        NewDatabase = name;
    }

    void RunSimple(List<Node> t)
    {
        var w = t[0];
        string u = w.K == K.Word ? w.Up : "";
        bool next(string x) => t.Count > 1 && t[1].Is(x);
        switch (u)
        {
            case "SET": Set(t); return;
            case "DECLARE": Declare(t); return;
            case "BEGIN": if (next("TRAN") || next("TRANSACTION")) Begin(); return;
            case "COMMIT": Commit(); return;
            case "ROLLBACK": Rollback(); return;
            case "USE": if (t.Count > 1) Use(t[1].Text); return;
            // Here SAVE TRANSACTION sets no savepoint and PRINT sends no message, unlike in SQL
            // Server. A later ROLLBACK TRAN with a savepoint name therefore goes to Rollback and
            // undoes the whole transaction.
            case "SAVE": case "PRINT": case "GO": return;
            case "RETURN": throw new ReturnSignal();
            case "RAISERROR": case "THROW":
                {
                    // Both statements raise error 50000 with the first string literal found, or
                    // with 'Error.' if there is none. SQL Server gives THROW its own error number,
                    // rethrows the caught error for a bare THROW, puts RAISERROR's arguments into
                    // the message, and treats RAISERROR of severity 10 or less as a message rather
                    // than an error.
                    var msg = t.Skip(1).SelectMany(n => n.K == K.Group ? n.Kids : new List<Node> { n }).FirstOrDefault(n => n.K == K.Str);
                    throw new SqlError(50000, msg?.Text ?? "Error.");
                }
            case "EXEC": case "EXECUTE": Proc(t.Skip(1).ToList()); return;
            case "TRUNCATE":
                {
                    var rest = t.Skip(2).ToList();
                    rest.InsertRange(0, new[] { Node.Word("DELETE"), Node.Word("FROM") });
                    Query(rest, false);
                    var table = rest.Last(n => n.IsName).Text.Replace("'", "''");
                    if (Db.Schema.Find(table)?.Columns.Any(c => c.Identity) == true)
                        Db.Exec($"DELETE FROM sqlite_sequence WHERE name = '{table}' COLLATE NOCASE");   // the IDENTITY starts again
                    return;
                }
            case "CREATE":
                if (next("TABLE")) { CreateTable(t); return; }
                break;
            case "DROP":
                if (next("TABLE"))
                {
                    var name = t.Last(n => n.IsName);
                    Db.Schema.Tables.Remove(name.Text);
                    if (!name.Text.StartsWith('#')) Catalog.Fill(Db);
                }
                break;
            case "SELECT":
                {
                    int i = 1;
                    if (i < t.Count && t[i].IsAny("ALL", "DISTINCT")) i++;
                    if (i + 1 < t.Count && t[i].K == K.Param && t[i + 1].IsOp("=")) { AssignSelect(t); return; }
                    if (ForXml(t)) return;
                    break;
                }
            case "INSERT": case "UPDATE": case "DELETE": case "WITH": case "MERGE": case "ALTER": case "":
                break;
            default:
                if (w.K == K.Word && !t.Any(n => n.IsAny("FROM", "SELECT"))) { Proc(t); return; }
                break;
        }
        Query(t, true);
    }

    // SELECT ... FOR XML RAW[('name')] | AUTO: the rows as one nvarchar(max) value, an element for each row (RAW: row or the
    // name given; AUTO: the first table's alias or name) with its columns that are not NULL as attributes.
    bool ForXml(List<Node> t)
    {
        int f = t.FindIndex(n => n.Is("FOR"));
        if (f < 0 || f + 2 >= t.Count || !t[f + 1].Is("XML")) return false;
        bool named = f + 3 < t.Count && t[f + 3].K == K.Group && t[f + 3].Kids.Count == 1 && t[f + 3].Kids[0].K == K.Str;
        // Only RAW, RAW('name') and AUTO with nothing after them are accepted. FOR XML PATH,
        // EXPLICIT and options such as ELEMENTS, ROOT or TYPE give an error here, though SQL
        // Server accepts them. AUTO also stays one flat element per row, where SQL Server nests
        // the rows of joined tables.
        if (!t[f + 2].IsAny("RAW", "AUTO") || t.Count > f + (named ? 4 : 3))
            throw new SqlError(50000, "The SQL Server stand-in knows only FOR XML RAW[('name')] and FOR XML AUTO.");
        string element = t[f + 2].Is("RAW") ? (named ? t[f + 3].Kids[0].Text : "row") : AutoElement(t);
        var set = Query(t.GetRange(0, f), false);
        static string Esc(string v) => v.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        var xml = new System.Text.StringBuilder();
        foreach (var row in set.Rows)
        {
            xml.Append('<').Append(System.Xml.XmlConvert.EncodeName(element));
            for (int i = 0; i < row.Length; i++)
                if (row[i] != null && set.Cols[i].Name.Length > 0)
                    xml.Append(' ').Append(System.Xml.XmlConvert.EncodeName(set.Cols[i].Name)).Append("=\"")
                       .Append(Esc(row[i] is DateTime d ? Values.FormatDate(d, 126) : Values.ToText(row[i]))).Append('"');
            xml.Append("/>");
        }
        var x = new ResultSet();
        x.Cols.Add(("XML_F52E2B61-18A1-11d1-B105-00805F49916B", new SqlType(TK.String) { Max = true }));
        x.Rows.Add(new object[] { xml.ToString() });
        outs.Add(new Outcome { Set = x, Count = NoCount ? -1 : 1, CurCmd = 0xC1 });
        return true;
    }

    static string AutoElement(List<Node> t)
    {
        int j = t.FindIndex(n => n.Is("FROM")) + 1;
        if (j <= 0 || j >= t.Count) return "row";
        string name = t[j].Text;
        while (j + 2 < t.Count && t[j + 1].K == K.Dot) { j += 2; name = t[j].Text; }
        if (++j < t.Count && t[j].Is("AS")) j++;
        return j < t.Count && t[j].IsName && !Translator.Keywords.Contains(t[j].Text) ? t[j].Text : name;
    }

    static ushort CmdOf(string u) => u switch { "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, "SELECT" or "WITH" => 0xC1, _ => 0 };

    SqlType TypeOf(string name) =>
        name is Translator.ScopeIdentityParam or Translator.IdentityParam ? new SqlType(TK.Decimal, 38, 0) :
        vars.TryGetValue(name, out var v) ? v.Type : pars.TryGetValue(name, out var p) ? p.Type : SqlType.String;

    // Runs one statement through SQLite; a result set is reported when 'report' is set.
    ResultSet Query(List<Node> t, bool report)
    {
        var held = new List<Database>();
        var ctx = new Ctx { Schema = Db.Schema, ParamType = TypeOf, TranCount = TranCount, IdentityInsert = IdentityInsert, OtherDatabase = name => Other(name, held) };
        try { return Query(t, report, Translator.Translate(t, ctx)); }
        finally { held.ForEach(d => d.Gate.Release()); }
    }

    // Db.dbo.Table of another database: that database (made from the schema if new), attached and held for the statement.
    string Other(string name, List<Database> held)
    {
        if (Server == null || name.Equals(Db.Name, StringComparison.OrdinalIgnoreCase)) return null;
        var other = Server.Get(name);
        if (!held.Contains(other))
        {
            if (!other.Gate.Wait(TimeSpan.FromSeconds(30))) throw new SqlError(1222, "Lock request time out period exceeded.");
            held.Add(other);
        }
        Db.Attach(other);
        return other.Name;
    }

    ResultSet Query(List<Node> t, bool report, Translation tr)
    {
        string u = t[0].K == K.Word ? t[0].Up : "";
        if (FmtOnly && u is "INSERT" or "UPDATE" or "DELETE") return null;
        using var cmd = Db.Conn.CreateCommand();
        cmd.CommandText = tr.Sql;
        foreach (var p in pars.Values.Concat(vars.Values))
        {
            string pn = "@" + p.Name;
            if (!Regex.IsMatch(tr.Sql, "@" + Regex.Escape(p.Name) + @"(?![\w#$])")) continue;
            if (cmd.Parameters.Contains(pn)) cmd.Parameters[pn].Value = Values.ToStore(p.Value);
            else cmd.Parameters.AddWithValue(pn, Values.ToStore(p.Value));
        }
        cmd.Parameters.AddWithValue("@" + Translator.ScopeIdentityParam, scopeIdentity ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@" + Translator.IdentityParam, identity ?? DBNull.Value);
        if (Environment.GetEnvironmentVariable("STANDIN_TRACE") == "1") Console.Error.WriteLine("SQL> " + tr.Sql);
        using var rd = cmd.ExecuteReader();
        if (rd.FieldCount == 0)
        {
            if (u == "INSERT") NoteIdentity(t);
            if (report && !NoCount) outs.Add(new Outcome { Count = rd.RecordsAffected, CurCmd = CmdOf(u) });
            return null;
        }
        var raw = new List<object[]>();
        while (rd.Read())
        {
            var row = new object[rd.FieldCount];
            rd.GetValues(row);
            raw.Add(row);
            if (FmtOnly) { raw.Clear(); break; }
        }
        if (u == "INSERT") NoteIdentity(t);
        var set = new ResultSet();
        DataTable st = null;
        try { st = rd.GetSchemaTable(); } catch { }
        var hints = tr.Hints != null && tr.Hints.Count == rd.FieldCount ? tr.Hints : null;
        for (int i = 0; i < rd.FieldCount; i++)
        {
            string name = hints != null ? hints[i].Name : rd.GetName(i);
            SqlType type = null;
            if (st != null && st.Rows.Count > i && st.Columns.Contains("BaseTableName") && st.Rows[i]["BaseTableName"] is string bt && st.Rows[i]["BaseColumnName"] is string bc)
            {
                var col = Db.Schema.Find(bt)?.Find(bc);
                if (col != null && col.Type.Known) { type = col.Type; if (hints == null && name.Length == 0) name = col.Name; }
            }
            if (type == null && hints != null && hints[i].Type.Known) type = hints[i].Type;
            if (type == null) { var bn = Db.Schema.ByName(rd.GetName(i), tr.Tables); if (bn.Known) type = bn; }
            if (type == null) type = ValueType(raw, i);
            set.Cols.Add((name, type));
        }
        foreach (var row in raw)
        {
            var conv = new object[row.Length];
            for (int i = 0; i < row.Length; i++) conv[i] = Values.ToClr(row[i], set.Cols[i].Type);
            set.Rows.Add(conv);
        }
        if (report)
        {
            outs.Add(new Outcome { Set = set, Count = NoCount ? -1 : set.Rows.Count, CurCmd = 0xC1 });
            if (u is "INSERT" or "UPDATE" or "DELETE" && !NoCount) outs.Add(new Outcome { Count = set.Rows.Count, CurCmd = CmdOf(u) });
        }
        return set;
    }

    // After an INSERT into a table with an IDENTITY column: the new value for SCOPE_IDENTITY() and @@IDENTITY.
    void NoteIdentity(List<Node> t)
    {
        int i = t.Count > 1 && t[1].Is("INTO") ? 2 : 1;
        if (i >= t.Count) return;
        string name = t[i].Text;
        while (i + 2 < t.Count && t[i + 1].K == K.Dot) { i += 2; name = t[i].Text; }
        if (Db.Schema.Find(name)?.Columns.Any(c => c.Identity) != true) return;
        using var q = Db.Conn.CreateCommand();
        q.CommandText = "SELECT changes(), last_insert_rowid()";
        using var r = q.ExecuteReader();
        if (r.Read() && r.GetInt64(0) > 0) scopeIdentity = identity = r.GetInt64(1);
    }

    static SqlType ValueType(List<object[]> rows, int i)
    {
        SqlType t = null;
        foreach (var r in rows)
        {
            var v = r[i];
            if (Values.IsNull(v)) continue;
            if (v is long l) { if (t == null || t.K == TK.Int) t = l >= int.MinValue && l <= int.MaxValue ? SqlType.Int : SqlType.BigInt; }
            else if (v is double) t = SqlType.Float;
            else if (v is byte[]) return SqlType.Binary;
            else return SqlType.String;
        }
        return t ?? SqlType.Int;
    }

    // SET NOCOUNT/FMTONLY, SET @v = expr; other SET options are accepted as they are.
    void Set(List<Node> t)
    {
        if (t.Count >= 3 && t[1].K == K.Param)
        {
            var v = Variable(t[1].Text);
            var expr = t.Skip(3).ToList();
            if (t[2].K == K.Op && t[2].Text.Length == 2 && t[2].Text[1] == '=')
                expr = new List<Node> { t[1], new Node(K.Op, t[2].Text.Substring(0, 1)), Node.Grp(expr) };
            Assign(v, Eval(expr));
            return;
        }
        if (t.Count >= 3 && t[1].Is("NOCOUNT")) NoCount = t[2].Is("ON");
        if (t.Count >= 3 && t[1].Is("IDENTITY_INSERT")) IdentityInsert = t[^1].Is("ON") ? t[^2].Text : null;
        if (t.Count >= 3 && t[1].Is("FMTONLY")) FmtOnly = t[2].Is("ON");
    }

    object Eval(List<Node> expr)
    {
        var q = new List<Node> { Node.Word("SELECT") };
        q.AddRange(expr);
        var r = Query(q, false);
        return r != null && r.Rows.Count > 0 ? r.Rows[0][0] : null;
    }

    // A variable of the batch, or a parameter of it (sp_executesql's parameters take values as its variables do).
    Param Variable(string name) =>
        vars.TryGetValue(name, out var v) ? v : pars.TryGetValue(name, out var p) ? p : throw new SqlError(137, $"Must declare the scalar variable \"@{name}\".");

    void Assign(Param v, object value) => v.Value = Values.IsNull(value) ? null : Values.ToClr(Values.ToStore(value), v.Type);

    void Declare(List<Node> t)
    {
        foreach (var item in Translator.SplitCommas(t.Skip(1).ToList()))
        {
            if (item.Count < 2 || item[0].K != K.Param) continue;
            int k = 1;
            if (item[k].Is("AS")) k++;
            // Table variables raise an error here, while SQL Server supports DECLARE @t TABLE.
            if (item[k].Is("TABLE")) throw new SqlError(50000, "Table variables are not supported by the stand-in.");
            var decl = item[k].Text + (k + 1 < item.Count && item[k + 1].K == K.Group ? Translator.Emit(new List<Node> { item[k + 1] }) : "");
            var v = new Param { Name = item[0].Text, Type = SqlType.Parse(decl) };
            // A type name not known here becomes a string, whereas SQL Server rejects an unknown
            // data type.
            if (!v.Type.Known) v.Type = SqlType.String;
            vars[v.Name] = v;
            int eq = item.FindIndex(n => n.IsOp("="));
            if (eq > 0) Assign(v, Eval(item.Skip(eq + 1).ToList()));
        }
    }

    // SELECT @a = expr, @b = expr FROM ...: the variables take the values of the last row.
    void AssignSelect(List<Node> t)
    {
        int i = 1;
        while (i < t.Count && !t[i].IsAny("FROM", "WHERE", "GROUP", "HAVING", "ORDER", "UNION")) i++;
        var items = Translator.SplitCommas(t.GetRange(1, i - 1));
        var q = new List<Node> { Node.Word("SELECT") };
        var targets = new List<Param>();
        foreach (var item in items)
        {
            if (item.Count < 3 || item[0].K != K.Param || !item[1].IsOp("=")) throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
            targets.Add(Variable(item[0].Text));
            if (q.Count > 1) q.Add(new Node(K.Comma, ","));
            q.AddRange(item.Skip(2));
        }
        q.AddRange(t.Skip(i));
        var r = Query(q, false);
        if (r == null || r.Rows.Count == 0) return;
        var last = r.Rows[^1];
        for (int k = 0; k < targets.Count; k++) Assign(targets[k], last[k]);
    }

    void CreateTable(List<Node> t)
    {
        var table = Schema.ParseCreate(t) ?? throw new SqlError(102, "Incorrect syntax near 'TABLE'.");
        bool temp = table.Name.StartsWith('#');
        foreach (var ddl in Schema.Ddl(table, Db.Schema, temp)) Db.Exec(ddl);
        Db.Schema.Tables[table.Name] = table;
        if (!temp) Catalog.Fill(Db);
    }

    object ArgValue(List<Node> a)
    {
        if (a.Count == 0) return null;
        var n = a[0];
        switch (n.K)
        {
            case K.Str: return n.Text;
            case K.Num: return a.Count == 1 ? (object)n.Text : null;
            case K.Param:
                if (vars.TryGetValue(n.Text, out var v)) return v.Value;
                if (pars.TryGetValue(n.Text, out var p)) return p.Value;
                throw new SqlError(137, $"Must declare the scalar variable \"@{n.Text}\".");
            case K.Op when n.Text == "-" && a.Count == 2: return "-" + a[1].Text;
        }
        return n.Is("NULL") ? null : n.Text;
    }

    // Procedures that belong to the server, carried out here.
    void Proc(List<Node> t)
    {
        int i = 0;
        if (t.Count > 1 && t[0].K == K.Param && t[1].IsOp("=")) i = 2;   // EXEC @rc = proc
        while (i + 1 < t.Count && t[i + 1].K == K.Dot) i += 2;
        if (i >= t.Count) throw new SqlError(102, "Incorrect syntax near 'EXEC'.");
        string name = t[i].Text;
        var args = new List<(string Name, object Value)>();
        foreach (var a in Translator.SplitCommas(t.Skip(i + 1).ToList()))
        {
            if (a.Count == 0) continue;
            var items = a.Where(n => !n.IsAny("OUTPUT", "OUT")).ToList();
            if (items.Count >= 3 && items[0].K == K.Param && items[1].IsOp("=")) args.Add((items[0].Text, ArgValue(items.Skip(2).ToList())));
            else args.Add((null, ArgValue(items)));
        }
        CallProc(name, args);
    }

    public void CallProc(string name, List<(string Name, object Value)> args)
    {
        switch (name.ToLowerInvariant())
        {
            case "webtratacamposnulls":
                {
                    string tn = Values.ToText(args.FirstOrDefault().Value) ?? "";
                    var table = Db.Schema.Find(tn.Trim('[', ']').Replace("dbo.", "")) ?? throw new SqlError(208, $"Invalid object name '{tn}'.");
                    foreach (var c in table.Columns.Where(c => !c.Identity))
                    {
                        string empty = c.Type.IsString ? "''" : c.Type.IsDate ? (c.Type.K == TK.Date ? "'1900-01-01'" : "'1900-01-01 00:00:00'") : c.Type.K == TK.Binary ? "X''" : "0";
                        Db.Exec($"UPDATE \"{table.Name}\" SET \"{c.Name}\" = {empty} WHERE \"{c.Name}\" IS NULL");
                    }
                    return;
                }
            case "sptbccclidocumentoslock": case "sptbccclidocumentosunlock":
                return;
            case "sp_executesql":
                {
                    string sql = Values.ToText(args.FirstOrDefault().Value) ?? "";
                    var inner = new Session { Server = Server, Db = Db, TranCount = TranCount, NoCount = NoCount, FmtOnly = FmtOnly, OwnsGate = true, IdentityInsert = IdentityInsert };
                    // The second argument, the parameter definition list, is skipped, so every
                    // parameter is typed as a string and unnamed values after it are dropped. SQL
                    // Server types each parameter from that list and binds unnamed values in
                    // order.
                    var ps = args.Skip(2).Where(a => a.Name != null).Select(a => new Param { Name = a.Name, Value = a.Value, Type = SqlType.String }).ToList();
                    var (o, err) = inner.RunInner(sql, ps);
                    outs.AddRange(o);
                    TranCount = inner.TranCount;
                    if (err != null) throw err;
                    return;
                }
        }
        throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
    }

    (List<Outcome>, SqlError) RunInner(string sql, List<Param> ps)
    {
        outs = new List<Outcome>();
        vars = new Dictionary<string, Param>();
        scopeIdentity = null;
        pars = ps.GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First());
        try { foreach (var s in Translator.ParseBatch(sql)) RunStmt(s); return (outs, null); }
        catch (ReturnSignal) { return (outs, null); }
        catch (SqlError e) { return (outs, e); }
        catch (SqliteException e) { return (outs, MapError(e.Message)); }
    }
}
