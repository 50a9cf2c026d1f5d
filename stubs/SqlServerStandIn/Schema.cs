// Stand-in for SQL Server, for running the project's *_Dal classes and tests without a real server: it speaks TDS and hands the SQL to SQLite. Not the project's code; see README.
// Schema.cs: SQL Server types, and the tables of the schema file (T-SQL CREATE TABLE) with their SQLite DDL.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

enum TK { Unknown, TinyInt, SmallInt, Int, BigInt, Bit, Decimal, Float, Real, DateTime, Date, DateTime2, String, Binary }

sealed class SqlType
{
    public TK K;
    public int P, S;      // decimal precision and scale
    public bool Max;      // nvarchar(max) / varbinary(max)
    public int Len;       // declared length of a string, 0 if none
    public bool Fixed;    // char / nchar: padded with spaces to Len

    public SqlType(TK k, int p = 0, int s = 0) { K = k; P = p; S = s; }

    public static readonly SqlType Unknown = new(TK.Unknown), Int = new(TK.Int), BigInt = new(TK.BigInt),
        Bit = new(TK.Bit), Float = new(TK.Float), DateTime = new(TK.DateTime), Date = new(TK.Date),
        String = new(TK.String), Binary = new(TK.Binary);

    public bool IsString => K == TK.String;
    public bool IsNumeric => K >= TK.TinyInt && K <= TK.Real;
    public bool IsDate => K >= TK.DateTime && K <= TK.DateTime2;
    public bool Known => K != TK.Unknown;

    public static SqlType Parse(string decl)
    {
        var m = Regex.Match(decl ?? "", @"^\s*(\w+)(?:\s+\w+)?\s*(?:\(\s*(max|\d+)\s*(?:,\s*(\d+))?\s*\))?", RegexOptions.IgnoreCase);
        if (!m.Success) return Unknown;
        string name = m.Groups[1].Value.ToLowerInvariant();
        bool max = m.Groups[2].Value.Equals("max", StringComparison.OrdinalIgnoreCase);
        int a = m.Groups[2].Success && !max ? int.Parse(m.Groups[2].Value) : -1;
        int b = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : -1;
        switch (name)
        {
            case "int": case "integer": return Int;
            case "bigint": return BigInt;
            case "smallint": return new SqlType(TK.SmallInt);
            case "tinyint": return new SqlType(TK.TinyInt);
            case "bit": case "boolean": return Bit;
            case "decimal": case "numeric": case "dec":
                return new SqlType(TK.Decimal, a > 0 ? a : 18, b >= 0 ? b : 0);
            case "money": return new SqlType(TK.Decimal, 19, 4);
            case "smallmoney": return new SqlType(TK.Decimal, 10, 4);
            case "float": case "double": return a > 0 && a <= 24 ? new SqlType(TK.Real) : Float;
            case "real": return new SqlType(TK.Real);
            case "datetime": case "smalldatetime": return DateTime;
            case "date": return Date;
            case "datetime2": case "datetimeoffset": return new SqlType(TK.DateTime2);
            case "char": case "varchar": case "nchar": case "nvarchar": case "text": case "ntext": case "xml":
            case "uniqueidentifier": case "sysname": case "time": case "character":
                // A char, varchar, nchar or nvarchar with no length gets Len 30 here, where a SQL
                // Server column definition gives it 1. Ddl checks only lengths written in the
                // declaration, so no limit is enforced for such a column.
                return new SqlType(TK.String) { Max = max || name == "text" || name == "ntext" || name == "xml", Len = a > 0 ? a : (name.EndsWith("char") ? 30 : 0), Fixed = a > 0 && name is "char" or "nchar" or "character" };
            case "binary": case "varbinary": case "image": case "timestamp": case "rowversion":
                return new SqlType(TK.Binary) { Max = true };
        }
        return Unknown;
    }

    public override string ToString() => K == TK.Decimal ? $"decimal({P},{S})" : K == TK.String ? "nvarchar" : K.ToString().ToLowerInvariant();
}

sealed class Column
{
    public string Name, Decl;
    public SqlType Type;
    public bool Identity, NotNull, Pk, DefaultPerRow;   // DefaultPerRow: a DEFAULT that reads a table, given by each INSERT
    public List<Node> Default, Computed;
}

sealed class Table
{
    public string Name;
    public List<Column> Columns = new();
    public List<string> PkCols = new();
    public Column Find(string name) => Columns.Find(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
}

sealed class Schema
{
    public readonly Dictionary<string, Table> Tables = new(StringComparer.OrdinalIgnoreCase);

    // Scalar functions of the form CREATE FUNCTION f (@p type, ...) RETURNS type AS BEGIN RETURN expression END (then ; or a GO line);
    // a call is replaced by the expression, each parameter by CAST((argument) AS its type) (see Translator.Cleanup).
    public readonly Dictionary<string, (List<(string Name, string Type)> Params, List<Node> Body)> Functions = new(StringComparer.OrdinalIgnoreCase);

    static readonly Regex ScalarFunction = new(
        @"CREATE\s+FUNCTION\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?\s*\(([^)]*(?:\([^)]*\)[^)]*)*)\)\s*RETURNS\s+\w+(?:\s*\([^)]*\))?\s+AS\s+BEGIN\s+RETURN\b([^;]*)\bEND\s*(?:;|\r?\n\s*GO\b)",
        RegexOptions.IgnoreCase);

    string TakeFunctions(string script) => ScalarFunction.Replace(script, m =>
    {
        var ps = Regex.Matches(m.Groups[2].Value, @"@(\w+)\s+(\w+(?:\s*\(\s*\d+\s*(?:,\s*\d+\s*)?\))?)")
            .Select(p => (p.Groups[1].Value.ToLowerInvariant(), p.Groups[2].Value)).ToList();
        Functions[m.Groups[1].Value] = (ps, Translator.Tokenize(m.Groups[3].Value));
        return ";";
    });

    public static Schema Load(string path)
    {
        var s = new Schema();
        foreach (var st in Translator.SplitScript(s.TakeFunctions(File.ReadAllText(path))))
        {
            var t = ParseCreate(st);
            // A second CREATE TABLE with the same name replaces the first, where SQL Server
            // refuses the statement.
            if (t != null) s.Tables[t.Name] = t;
            else s.ParseAlter(st);
        }
        foreach (var t in s.Tables.Values)
            foreach (var c in t.Columns.Where(c => c.Computed != null))
                c.Type = Translator.InferType(c.Computed.Count == 1 && c.Computed[0].K == K.Group ? c.Computed[0].Kids : c.Computed, s, t.Name);
        return s;
    }

    public Table Find(string name) => name != null && Tables.TryGetValue(name, out var t) ? t : null;

    // Type of a column by name: first in the preferred tables, then in any table.
    public SqlType ByName(string col, IEnumerable<string> prefer)
    {
        if (string.IsNullOrEmpty(col)) return SqlType.Unknown;
        if (prefer != null)
            foreach (var tn in prefer)
            {
                var c = Find(tn)?.Find(col);
                if (c != null) return c.Type;
            }
        foreach (var t in Tables.Values)
        {
            var c = t.Find(col);
            if (c != null) return c.Type;
        }
        return SqlType.Unknown;
    }

    /// <summary>
    /// Only the last part of a dotted name is kept, so dbo.T and another schema's T are the same
    /// table here, unlike SQL Server.
    /// </summary>
    static int Name(List<Node> st, int i, out string name)
    {
        name = st[i].Text;
        while (i + 2 < st.Count && st[i + 1].K == K.Dot) { i += 2; name = st[i].Text; }
        return i + 1;
    }

    // CREATE TABLE [schema.]name ( column definitions and table constraints )
    public static Table ParseCreate(List<Node> st)
    {
        if (st.Count < 4 || !st[0].Is("CREATE") || !st[1].Is("TABLE")) return null;
        int i = Name(st, 2, out var name);
        if (i >= st.Count || st[i].K != K.Group) return null;
        var t = new Table { Name = name };
        foreach (var item in Translator.SplitCommas(st[i].Kids)) AddItem(t, item);
        foreach (var pk in t.PkCols) { var c = t.Find(pk); if (c != null) c.Pk = true; }
        if (t.PkCols.Count == 0) t.PkCols.AddRange(t.Columns.Where(c => c.Pk).Select(c => c.Name));
        return t;
    }

    // ALTER TABLE name ADD column definitions | ADD [CONSTRAINT n] DEFAULT (expr) FOR column
    void ParseAlter(List<Node> st)
    {
        if (st.Count < 5 || !st[0].Is("ALTER") || !st[1].Is("TABLE")) return;
        int i = Name(st, 2, out var name);
        var t = Find(name);
        // Only ADD is handled. Other ALTER TABLE forms, such as ALTER COLUMN or DROP, are passed
        // over without error, while SQL Server applies them.
        if (t == null || i >= st.Count || !st[i].Is("ADD")) return;
        var rest = st.Skip(i + 1).ToList();
        int d = rest.FindIndex(n => n.Is("DEFAULT")), f = rest.FindIndex(n => n.Is("FOR"));
        if (d >= 0 && f > d && f + 1 < rest.Count)
        {
            var c = t.Find(rest[f + 1].Text);
            if (c != null) c.Default = rest.GetRange(d + 1, f - d - 1);
            return;
        }
        foreach (var item in Translator.SplitCommas(rest)) AddItem(t, item);
    }

    static void AddItem(Table t, List<Node> item)
    {
        if (item.Count == 0) return;
        int j = 0;
        if (item[0].Is("CONSTRAINT")) j = 2;
        if (j < item.Count && item[j].Is("PRIMARY"))
        {
            var g = item.Find(n => n.K == K.Group);
            if (g != null)
                foreach (var part in Translator.SplitCommas(g.Kids))
                    if (part.Count > 0) t.PkCols.Add(part[0].Text);
            return;
        }
        // UNIQUE, FOREIGN KEY and CHECK table constraints, and any named constraint other than a
        // primary key, are dropped here, so unlike SQL Server they are never enforced. The loop
        // below likewise passes over inline REFERENCES, CHECK and UNIQUE on a column.
        if (j > 0 || item[0].IsAny("UNIQUE", "FOREIGN", "CHECK", "INDEX", "KEY", "PERIOD")) return;
        var c = new Column { Name = item[0].Text };
        int k = 1;
        if (k < item.Count && item[k].Is("AS"))   // computed column
        {
            c.Computed = item.Skip(2).TakeWhile(n => !n.IsAny("PERSISTED", "NOT", "NULL", "CONSTRAINT", "PRIMARY", "UNIQUE")).ToList();
            c.Type = SqlType.Unknown;
            c.Decl = "";
            t.Columns.Add(c);
            return;
        }
        var decl = new StringBuilder();
        if (k < item.Count && (item[k].K == K.Word || item[k].K == K.Quoted))
        {
            decl.Append(item[k].Text); k++;
            if (k < item.Count && item[k].Is("VARYING")) { decl.Append(" varying"); k++; }
            if (k < item.Count && item[k].K == K.Group) { decl.Append(Translator.Emit(new List<Node> { item[k] }).Replace(" ", "")); k++; }
        }
        c.Decl = decl.ToString();
        c.Type = SqlType.Parse(c.Decl);
        bool autoValue = Regex.IsMatch(c.Decl, "^(timestamp|rowversion)$", RegexOptions.IgnoreCase);
        for (; k < item.Count; k++)
        {
            var n = item[k];
            if (n.Is("IDENTITY")) c.Identity = true;
            else if (n.Is("NOT") && k + 1 < item.Count && item[k + 1].Is("NULL")) { c.NotNull = !autoValue; k++; }
            else if (n.Is("PRIMARY")) c.Pk = true;
            else if (n.Is("DEFAULT") && k + 1 < item.Count)
            {
                var d = new List<Node>();
                k++;
                if (item[k].K == K.Op && item[k].Text == "-" && k + 1 < item.Count) d.Add(item[k++]);
                d.Add(item[k]);
                if (item[k].K == K.Word && k + 1 < item.Count && item[k + 1].K == K.Group) d.Add(item[++k]);
                c.Default = d;
            }
        }
        // A repeated column name is ignored and the first definition is kept, where SQL Server
        // fails the statement.
        if (t.Find(c.Name) == null) t.Columns.Add(c);
    }

    static string Q(string id) => "\"" + id.Replace("\"", "\"\"") + "\"";

    // SQLite DDL: the table with the declared types kept (they give the column affinity), an IDENTITY as
    // the rowid alias, text compared as SQL Server's default collation does, and triggers that store
    // dates as 'yyyy-MM-dd HH:mm:ss[.fff]' and bits as 0/1 whatever text they were given as.
    public static List<string> Ddl(Table t, Schema schema, bool temp = false)
    {
        var cols = new List<string>();
        var ident = t.Columns.Find(c => c.Identity);
        foreach (var c in t.Columns)
        {
            var sb = new StringBuilder(Q(c.Name)).Append(' ');
            // IDENTITY's seed and increment are never read, so generated values follow SQLite's
            // AUTOINCREMENT rowid whatever was declared.
            if (c == ident) sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT");
            else if (c.Computed != null) sb.Append("AS (").Append(Translator.TranslateExpression(c.Computed, schema)).Append(')');
            else
            {
                sb.Append(Regex.Replace(c.Decl ?? "", @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase));
                if (c.NotNull) sb.Append(" NOT NULL");
                var def = c.Default == null ? null : Translator.TranslateExpression(c.Default, schema);
                c.DefaultPerRow = def != null && Regex.IsMatch(def, @"\bSELECT\b", RegexOptions.IgnoreCase);
                if (def != null && !c.DefaultPerRow) sb.Append(" DEFAULT (").Append(def).Append(')');
                if (c.Type.IsString) sb.Append(" COLLATE TSQL");
                var len = Regex.Match(c.Decl ?? "", @"char\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);
                if (len.Success)
                    sb.Append($" CONSTRAINT {Q("len:" + t.Name + "." + c.Name)} CHECK (length({Q(c.Name)}) <= {len.Groups[1].Value})");
                if (c.Type.IsNumeric && c.Type.K != TK.Bit)   // a text that is not a number of the column's type is refused as it is written
                    sb.Append($" CHECK (tsql_isnum({Q(c.Name)}, '{c.Type}'))");
            }
            cols.Add(sb.ToString());
        }
        var pk = t.PkCols.Where(p => ident == null || !p.Equals(ident.Name, StringComparison.OrdinalIgnoreCase)).ToList();
        if (pk.Count > 0)
            cols.Add((ident == null ? "PRIMARY KEY (" : "UNIQUE (") + string.Join(", ", pk.Select(Q)) + ")");
        var list = new List<string> { $"CREATE {(temp ? "TEMP " : "")}TABLE {Q(t.Name)} ({string.Join(", ", cols)})" };
        var norm = t.Columns.Where(c => c.Type.IsDate || c.Type.K == TK.Bit).ToList();
        if (norm.Count > 0)
        {
            string set = string.Join(", ", norm.Select(c => $"{Q(c.Name)} = tsql_store('{c.Type.K}', {Q(c.Name)})"));
            string tn = t.Name.Replace("\"", "");
            list.Add($"CREATE {(temp ? "TEMP " : "")}TRIGGER {Q("norm_ins_" + tn)} AFTER INSERT ON {Q(t.Name)} BEGIN UPDATE {Q(t.Name)} SET {set} WHERE rowid = NEW.rowid; END");
            list.Add($"CREATE {(temp ? "TEMP " : "")}TRIGGER {Q("norm_upd_" + tn)} AFTER UPDATE OF {string.Join(", ", norm.Select(c => Q(c.Name)))} ON {Q(t.Name)} BEGIN UPDATE {Q(t.Name)} SET {set} WHERE rowid = NEW.rowid; END");
        }
        return list;
    }
}
