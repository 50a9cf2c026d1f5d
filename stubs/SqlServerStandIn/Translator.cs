// Stand-in for SQL Server, for running the project's *_Dal classes and tests without a real server: it speaks TDS and hands the SQL to SQLite. Not the project's code; see README.
// Translator.cs: T-SQL tokens, statements of a batch, and the rules that turn T-SQL into SQLite's SQL.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

enum K { Word, Quoted, Str, Num, Param, Op, Comma, Semi, Dot, Group, Raw }

sealed class Node
{
    public K K;
    public string Text;
    public List<Node> Kids;   // the contents of a ( ... ) group

    public Node(K k, string text, List<Node> kids = null) { K = k; Text = text; Kids = kids; }
    public bool Is(string w) => K == K.Word && Text.Equals(w, StringComparison.OrdinalIgnoreCase);
    public bool IsAny(params string[] ws) => K == K.Word && ws.Any(w => Text.Equals(w, StringComparison.OrdinalIgnoreCase));
    public bool IsOp(string o) => K == K.Op && Text == o;
    public bool IsName => K == K.Word || K == K.Quoted;
    public string Up => Text.ToUpperInvariant();
    public Node Clone() => new(K, Text, Kids?.Select(n => n.Clone()).ToList());
    public static Node Word(string w) => new(K.Word, w);
    public static Node Str(string s) => new(K.Str, s);
    public static Node Grp(List<Node> kids) => new(K.Group, "(", kids);
    public static Node Args(params List<Node>[] args)
    {
        var kids = new List<Node>();
        for (int i = 0; i < args.Length; i++) { if (i > 0) kids.Add(new Node(K.Comma, ",")); kids.AddRange(args[i]); }
        return Grp(kids);
    }
}

abstract class Stmt { }
sealed class SimpleStmt : Stmt { public List<Node> Toks; }
sealed class IfStmt : Stmt { public List<Node> Cond; public Stmt Then, Else; }
sealed class BlockStmt : Stmt { public List<Stmt> Body = new(); }
sealed class TryStmt : Stmt { public BlockStmt Try, Catch; }

sealed class Hint { public SqlType Type; public string Name; }

sealed class Translation
{
    public string Sql;
    public List<Hint> Hints;          // one for each item of the select list, when it has no *
    public List<string> Tables = new();
}

sealed class Ctx
{
    public Schema Schema;
    public Func<string, SqlType> ParamType = _ => SqlType.String;
    public int TranCount;
    public Dictionary<string, string> Aliases = new(StringComparer.OrdinalIgnoreCase);
    public Dictionary<string, List<Node>> Derived = new(StringComparer.OrdinalIgnoreCase);   // alias -> its ( SELECT ... )
    public HashSet<string> Typing = new(StringComparer.OrdinalIgnoreCase);                   // derived tables being typed
    public string IdentityInsert;                  // the table of SET IDENTITY_INSERT t ON
    public Func<string, string> OtherDatabase;     // a database's name -> its attached name, null for the current one
}

static class Translator
{
    // ---------- tokens ----------

    static bool WordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

    public static List<Node> Tokenize(string s)
    {
        var r = new List<Node>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
            // The N prefix is dropped, so N'abc' and 'abc' become the same Str token; SQL Server
            // types N'abc' as nvarchar and 'abc' as varchar.
            if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
            if (c == '\'' || c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : c;
                var sb = new StringBuilder();
                i++;
                while (i < n)
                {
                    if (s[i] == close)
                    {
                        if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; }
                        i++; break;
                    }
                    sb.Append(s[i++]);
                }
                r.Add(new Node(c == '\'' ? K.Str : K.Quoted, sb.ToString()));
                continue;
            }
            if (c == '@')
            {
                int j = i + 1;
                if (j < n && s[j] == '@') j++;
                while (j < n && WordChar(s[j])) j++;
                string t = s.Substring(i, j - i);
                r.Add(t.StartsWith("@@") ? new Node(K.Word, t.ToUpperInvariant()) : new Node(K.Param, t.Substring(1).ToLowerInvariant()));
                i = j; continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                int j = i;
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    j += 2; while (j < n && Uri.IsHexDigit(s[j])) j++;
                    // An odd count of hex digits gets a 0 appended after them, so 0xABC becomes
                    // X'ABC0'; SQL Server reads an odd-length binary constant as if a 0 led it,
                    // giving 0x0ABC.
                    r.Add(new Node(K.Raw, "X'" + s.Substring(i + 2, j - i - 2) + (((j - i) % 2 == 1) ? "0" : "") + "'"));
                    i = j; continue;
                }
                while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++;
                if (j < n && (s[j] == 'e' || s[j] == 'E') && j + 1 < n && (char.IsDigit(s[j + 1]) || ((s[j + 1] == '-' || s[j + 1] == '+') && j + 2 < n && char.IsDigit(s[j + 2]))))
                { j += 2; while (j < n && char.IsDigit(s[j])) j++; }
                r.Add(new Node(K.Num, s.Substring(i, j - i)));
                i = j; continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '#')
            {
                int j = i;
                while (j < n && WordChar(s[j])) j++;
                string w = s.Substring(i, j - i);
                // GO alone on its line ends a statement here, and any count after it is skipped;
                // SQL Server itself does not know GO, since client tools such as sqlcmd split
                // batches on it and run the batch that many times when a count follows.
                if (w.Equals("GO", StringComparison.OrdinalIgnoreCase) && AloneOnLine(s, i, j)) { r.Add(new Node(K.Semi, ";")); while (j < n && s[j] != '\n') j++; }
                else r.Add(new Node(K.Word, w));
                i = j; continue;
            }
            if (c == ',') { r.Add(new Node(K.Comma, ",")); i++; continue; }
            if (c == ';') { r.Add(new Node(K.Semi, ";")); i++; continue; }
            if (c == '.') { r.Add(new Node(K.Dot, ".")); i++; continue; }
            string two = i + 1 < n ? s.Substring(i, 2) : "";
            if (two is "<>" or "!=" or ">=" or "<=" or "!<" or "!>" or "+=" or "-=" or "*=" or "/=" or "||")
            { r.Add(new Node(K.Op, two)); i += 2; continue; }
            r.Add(new Node(K.Op, c.ToString()));
            i++;
        }
        return Group(r);
    }

    static bool AloneOnLine(string s, int i, int j)
    {
        for (int k = i - 1; k >= 0 && s[k] != '\n'; k--) if (!char.IsWhiteSpace(s[k])) return false;
        for (int k = j; k < s.Length && s[k] != '\n'; k++) if (!char.IsWhiteSpace(s[k]) && !char.IsDigit(s[k])) return false;
        return true;
    }

    static List<Node> Group(List<Node> flat)
    {
        var stack = new Stack<List<Node>>();
        var cur = new List<Node>();
        foreach (var t in flat)
        {
            if (t.IsOp("(")) { stack.Push(cur); cur = new List<Node>(); }
            else if (t.IsOp(")")) { if (stack.Count > 0) { var g = Node.Grp(cur); cur = stack.Pop(); cur.Add(g); } }
            else cur.Add(t);
        }
        while (stack.Count > 0) { var g = Node.Grp(cur); cur = stack.Pop(); cur.Add(g); }
        return cur;
    }

    public static string Emit(List<Node> list)
    {
        var sb = new StringBuilder();
        Emit(list, sb);
        return sb.ToString();
    }

    static void Emit(List<Node> list, StringBuilder sb)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var n = list[i];
            if (i > 0 && n.K != K.Dot && n.K != K.Comma && list[i - 1].K != K.Dot && !(n.K == K.Group && list[i - 1].K == K.Word)) sb.Append(' ');
            switch (n.K)
            {
                case K.Str: sb.Append('\'').Append(n.Text.Replace("'", "''")).Append('\''); break;
                case K.Quoted: sb.Append('"').Append(n.Text.Replace("\"", "\"\"")).Append('"'); break;
                case K.Param: sb.Append('@').Append(n.Text); break;
                case K.Group: sb.Append('('); Emit(n.Kids, sb); sb.Append(')'); break;
                case K.Word when n.Text.StartsWith('#'): sb.Append('"').Append(n.Text).Append('"'); break;
                default: sb.Append(n.Text); break;
            }
        }
    }

    public static List<List<Node>> SplitCommas(List<Node> list)
    {
        var r = new List<List<Node>> { new() };
        foreach (var n in list) { if (n.K == K.Comma) r.Add(new List<Node>()); else r[^1].Add(n); }
        return r;
    }

    // ---------- statements of a batch ----------

    static readonly HashSet<string> StatementWords = new(StringComparer.OrdinalIgnoreCase)
    { "INSERT", "DELETE", "EXEC", "EXECUTE", "DECLARE", "IF", "RETURN", "PRINT", "WHILE", "TRUNCATE", "CREATE", "DROP",
      "ALTER", "COMMIT", "ROLLBACK", "RAISERROR", "THROW", "MERGE", "BEGIN", "UPDATE", "SET", "SELECT", "WITH", "USE" };

    public static List<Stmt> ParseBatch(string sql)
    {
        var toks = Tokenize(sql);
        int i = 0;
        var list = new List<Stmt>();
        while (i < toks.Count)
        {
            var s = ParseStmt(toks, ref i);
            if (s != null) list.Add(s);
            else if (i < toks.Count) i++;   // a stray END or ELSE
        }
        return list;
    }

    public static List<List<Node>> SplitScript(string sql)
    {
        var r = new List<List<Node>>();
        void Walk(Stmt s)
        {
            switch (s)
            {
                case SimpleStmt ss: r.Add(ss.Toks); break;
                case BlockStmt b: b.Body.ForEach(Walk); break;
                case IfStmt f: Walk(f.Then); if (f.Else != null) Walk(f.Else); break;
            }
        }
        ParseBatch(sql).ForEach(Walk);
        return r;
    }

    static Stmt ParseStmt(List<Node> t, ref int i)
    {
        while (i < t.Count && t[i].K == K.Semi) i++;
        if (i >= t.Count) return null;
        var w = t[i];
        int at = i;
        bool next(string x) => at + 1 < t.Count && t[at + 1].Is(x);
        if (w.Is("BEGIN") && next("TRY"))
        {
            i += 2;
            var tr = new TryStmt { Try = ParseUntilEnd(t, ref i, "TRY"), Catch = new BlockStmt() };
            while (i < t.Count && t[i].K == K.Semi) i++;
            if (i + 1 < t.Count && t[i].Is("BEGIN") && t[i + 1].Is("CATCH")) { i += 2; tr.Catch = ParseUntilEnd(t, ref i, "CATCH"); }
            return tr;
        }
        if (w.Is("BEGIN") && !next("TRAN") && !next("TRANSACTION") && !next("DISTRIBUTED"))
        {
            i++;
            return ParseUntilEnd(t, ref i, null);
        }
        if (w.Is("IF"))
        {
            i++;
            var f = new IfStmt { Cond = new List<Node>() };
            while (i < t.Count && !(t[i].K == K.Word && StatementWords.Contains(t[i].Text)) && t[i].K != K.Semi) f.Cond.Add(t[i++]);
            f.Then = ParseStmt(t, ref i) ?? new BlockStmt();
            int save = i;
            while (i < t.Count && t[i].K == K.Semi) i++;
            if (i < t.Count && t[i].Is("ELSE")) { i++; f.Else = ParseStmt(t, ref i); }
            else i = save;
            return f;
        }
        if (w.Is("END") || w.Is("ELSE")) return null;
        var toks = new List<Node> { w };
        string s0 = w.K == K.Word ? w.Up : "";
        bool seenSet = false, seenValues = false, seenSelect = s0 == "SELECT", seenMain = false;
        int caseDepth = 0;
        i++;
        while (i < t.Count)
        {
            var x = t[i];
            if (x.K == K.Semi) { i++; break; }
            if (x.K == K.Word)
            {
                string u = x.Up;
                var prev = toks[^1];
                if (u == "CASE") caseDepth++;
                else if (u == "END") { if (caseDepth > 0) caseDepth--; else break; }
                else if (u == "ELSE" && caseDepth == 0) break;
                else if (caseDepth == 0 && StatementWords.Contains(u))
                {
                    bool starts = true;
                    if (u == "SET") starts = !(s0 == "UPDATE" && !seenSet) && !prev.Is("UPDATE");
                    else if (u == "SELECT")
                        starts = !(prev.IsAny("UNION", "ALL", "EXCEPT", "INTERSECT") || (s0 == "INSERT" && !seenValues && !seenSelect)
                                   || (s0 == "WITH" && !seenSelect && !seenMain));
                    else if (u is "INSERT" or "UPDATE" or "DELETE" && s0 == "WITH" && !seenMain) starts = false;
                    else if (u == "WITH")
                        starts = i + 2 < t.Count && t[i + 1].IsName && !t[i + 1].Is("TIES") && (t[i + 2].Is("AS") || t[i + 2].K == K.Group);
                    else if (u == "INSERT" && prev.Is("THEN")) starts = false;
                    if (starts) break;
                    if (u == "SET") seenSet = true;
                    if (u == "SELECT") seenSelect = true;
                    if (u is "INSERT" or "UPDATE" or "DELETE") seenMain = true;
                }
                else if (u == "VALUES") seenValues = true;
            }
            toks.Add(x);
            i++;
        }
        return new SimpleStmt { Toks = toks };
    }

    static BlockStmt ParseUntilEnd(List<Node> t, ref int i, string suffix)
    {
        var b = new BlockStmt();
        while (i < t.Count)
        {
            while (i < t.Count && t[i].K == K.Semi) i++;
            if (i >= t.Count) break;
            if (t[i].Is("END"))
            {
                i++;
                if (suffix != null && i < t.Count && t[i].Is(suffix)) i++;
                break;
            }
            var s = ParseStmt(t, ref i);
            if (s != null) b.Body.Add(s);
            else i++;
        }
        return b;
    }

    // ---------- translation of one statement ----------

    public static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase)
    { "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "LIKE", "IN", "IS", "BETWEEN", "THEN", "ELSE", "WHEN", "END", "CASE",
      "AS", "ON", "SET", "VALUES", "ORDER", "GROUP", "BY", "HAVING", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "FULL",
      "CROSS", "APPLY", "UNION", "ALL", "DISTINCT", "TOP", "ASC", "DESC", "INTO", "INSERT", "UPDATE", "DELETE", "EXISTS",
      "WITH", "LIMIT", "OFFSET", "ESCAPE", "PARTITION", "RETURNING", "COLLATE", "DEFAULT", "ROWS", "ROW", "FETCH",
      "NEXT", "ONLY", "PERCENT", "TIES", "OUTPUT", "EXCEPT", "INTERSECT", "USING", "OPTION", "PIVOT", "UNPIVOT", "IF",
      "DECLARE", "EXEC", "EXECUTE", "TABLE", "CREATE", "DROP", "FOR", "BEGIN", "RETURN", "PRINT", "TRUNCATE", "MERGE" };

    static readonly HashSet<string> TableHints = new(StringComparer.OrdinalIgnoreCase)
    { "NOLOCK", "READUNCOMMITTED", "READCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "PAGLOCK", "TABLOCK",
      "TABLOCKX", "XLOCK", "NOWAIT", "SERIALIZABLE", "REPEATABLEREAD", "NOEXPAND", "INDEX", "FORCESEEK", "FORCESCAN", "READCOMMITTEDLOCK" };

    static readonly HashSet<string> CompareOps = new() { "=", "<>", "!=", "<", ">", "<=", ">=", "!<", "!>" };

    static bool IsBoundary(List<Node> l, int i)
    {
        var n = l[i];
        if (n.K == K.Comma || n.K == K.Semi) return true;
        if (n.K == K.Op) return CompareOps.Contains(n.Text);
        if (n.IsName && !(n.K == K.Word && Keywords.Contains(n.Text)) && i > 0 && !(i + 1 < l.Count && (l[i + 1].K == K.Dot || l[i + 1].K == K.Group)))
        {   // an alias without AS right after an operand: "a + b total" ends the expression before "total"
            var p = l[i - 1];
            if (p.K is K.Group or K.Str or K.Num or K.Param || (p.IsName && !(p.K == K.Word && Keywords.Contains(p.Text)))) return true;
        }
        if (n.K == K.Word && Keywords.Contains(n.Text))
            return !(n.IsAny("LEFT", "RIGHT") && i + 1 < l.Count && l[i + 1].K == K.Group);
        return false;
    }

    public static Translation Translate(List<Node> stmt, Ctx ctx)
    {
        var list = stmt.Select(n => n.Clone()).ToList();
        InsertTarget(list, ctx);
        Cleanup(list, ctx);
        UpdateDerived(list);
        ctx.Aliases.Clear();
        ctx.Derived.Clear();
        CollectTables(list, ctx);
        var tr = new Translation { Tables = ctx.Aliases.Values.Distinct(StringComparer.OrdinalIgnoreCase).ToList() };
        tr.Hints = SelectHints(list, ctx);
        SelectInto(list);
        Output(list);
        InsertColumns(list, ctx);
        Rewrite(list, ctx);
        tr.Sql = Emit(list);
        return tr;
    }

    // An expression on its own (a column's DEFAULT, a variable's value).
    public static string TranslateExpression(List<Node> expr, Schema schema)
    {
        var ctx = new Ctx { Schema = schema };
        var list = expr.Select(n => n.Clone()).ToList();
        Cleanup(list, ctx);
        Rewrite(list, ctx);
        return Emit(list);
    }

    // Type of an expression over the columns of one table (a computed column).
    public static SqlType InferType(List<Node> expr, Schema schema, string table)
    {
        var ctx = new Ctx { Schema = schema };
        ctx.Aliases[table] = table;
        return ExprType(expr, ctx);
    }

    // dbo. prefixes, table hints, CURRENT_TIMESTAMP
    static void Cleanup(List<Node> l, Ctx ctx)
    {
        for (int i = 0; i < l.Count; i++)
        {
            var n = l[i];
            if (n.K == K.Group) Cleanup(n.Kids, ctx);
            if (n.K == K.Group && n.Kids.Count > 0 && n.Kids[0].Is("SELECT")
                && ((i > 0 && (l[i - 1].IsAny("UNION", "EXCEPT", "INTERSECT") || (l[i - 1].Is("ALL") && i > 1 && l[i - 2].Is("UNION"))))
                    || (i + 1 < l.Count && l[i + 1].IsAny("UNION", "EXCEPT", "INTERSECT"))))
            { l.RemoveAt(i); l.InsertRange(i, n.Kids); i += n.Kids.Count - 1; continue; }   // UNION (SELECT ...): a compound member
            if (n.IsName && i + 4 < l.Count && l[i + 1].K == K.Dot && l[i + 2].IsName && l[i + 2].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase)
                && l[i + 3].K == K.Dot && l[i + 4].IsName)   // database.dbo.table: the current database, or another one attached
            {
                var other = ctx.OtherDatabase?.Invoke(n.Text);
                if (other == null) { l.RemoveRange(i, 4); i--; }
                else { l[i] = new Node(K.Quoted, other); l.RemoveRange(i + 1, 2); }
                continue;
            }
            if (n.Is("IN") && i + 1 < l.Count && l[i + 1].K == K.Group && l[i + 1].Kids.Count == 0)
                throw new SqlError(102, "Incorrect syntax near ')'.");
            if (n.IsName && n.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < l.Count && l[i + 1].K == K.Dot)
            { l.RemoveRange(i, 2); i--; continue; }
            if (n.IsName && (n.Text.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) || n.Text.Equals("sys", StringComparison.OrdinalIgnoreCase))
                && i + 2 < l.Count && l[i + 1].K == K.Dot && l[i + 2].IsName)   // catalog views (Catalog.cs)
            { l[i] = Node.Word(n.Text + "_" + l[i + 2].Text); l.RemoveRange(i + 1, 2); i--; continue; }
            if (n.K == K.Word && i + 1 < l.Count && l[i + 1].K == K.Group && ctx.Schema != null && ctx.Schema.Functions.TryGetValue(n.Text, out var fn))
            {   // a scalar function of the schema: its expression, with the arguments in place of the parameters
                var args = SplitCommas(l[i + 1].Kids);
                List<Node> Bind(List<Node> body) => body.Select(b =>
                {
                    if (b.K == K.Group) return Node.Grp(Bind(b.Kids));
                    int k = b.K == K.Param ? fn.Params.FindIndex(p => p.Name == b.Text) : -1;
                    if (k < 0 || k >= args.Count) return b.Clone();
                    var cast = new List<Node> { Node.Grp(args[k].Select(x => x.Clone()).ToList()), Node.Word("AS") };
                    cast.AddRange(Tokenize(fn.Params[k].Type));
                    return Node.Grp(new List<Node> { Node.Word("CAST"), Node.Grp(cast) });
                }).ToList();
                l[i] = Node.Grp(Bind(fn.Body));
                l.RemoveAt(i + 1);
                i--; continue;
            }
            if (n.IsName && i + 2 < l.Count && l[i + 1].K == K.Dot && l[i + 2].K == K.Dot)   // db..table
            { l.RemoveRange(i, 3); i--; continue; }
            if (n.K == K.Group && n.Kids.Count > 0 && n.Kids.All(k => k.K == K.Comma || k.K == K.Group || (k.K == K.Word && TableHints.Contains(k.Text)))
                && n.Kids.Any(k => k.K == K.Word))
            {
                bool with = i > 0 && l[i - 1].Is("WITH");
                l.RemoveAt(i);
                if (with) { l.RemoveAt(i - 1); i--; }
                i--; continue;
            }
            if (n.Is("CURRENT_TIMESTAMP")) { l[i] = Node.Word("getdate"); l.Insert(i + 1, Node.Grp(new List<Node>())); }
            // Only a name containing _CS_ or _BIN selects SQLite's BINARY, and every other
            // collation becomes TSQL, so accent, kana and width sensitivity in the name has no
            // effect here, while SQL Server compares by each of them.
            if (n.Is("COLLATE") && i + 1 < l.Count && l[i + 1].IsName)   // any SQL Server collation: compared as the default one
                l[i + 1] = new Node(K.Word, Regex.IsMatch(l[i + 1].Text, "_CS_|_BIN", RegexOptions.IgnoreCase) ? "BINARY" : "TSQL");
        }
    }

    static void CollectTables(List<Node> l, Ctx ctx)
    {
        for (int i = 0; i < l.Count; i++)
        {
            var n = l[i];
            if (n.K == K.Group) { CollectTables(n.Kids, ctx); continue; }
            bool fromList = n.K == K.Comma && FromListComma(l, i);
            if (!(n.IsAny("FROM", "JOIN", "UPDATE", "INTO", "TABLE", "APPLY") || fromList)) continue;
            int j = i + 1;
            if (j + 1 < l.Count && l[j].K == K.Group && l[j].Kids.Count > 0 && l[j].Kids[0].Is("SELECT"))   // ( SELECT ... ) [AS] alias: its columns' types
            {
                int k = j + 1;
                if (l[k].Is("AS") && k + 1 < l.Count) k++;
                if (!l[k].IsName || (l[k].K == K.Word && Keywords.Contains(l[k].Text))) continue;
                ctx.Derived[l[k].Text] = l[j].Kids;
                CollectTables(l[j].Kids, ctx);
                i = j;
                continue;
            }
            if (j >= l.Count || !l[j].IsName || (l[j].K == K.Word && Keywords.Contains(l[j].Text))) continue;
            string table = l[j].Text;
            while (j + 2 < l.Count && l[j + 1].K == K.Dot && l[j + 2].IsName) { j += 2; table = l[j].Text; }
            ctx.Aliases[table] = table;
            j++;
            if (j < l.Count && l[j].Is("AS")) j++;
            if (j < l.Count && l[j].IsName && !(l[j].K == K.Word && Keywords.Contains(l[j].Text))) ctx.Aliases[l[j].Text] = table;
        }
    }

    static bool FromListComma(List<Node> l, int i)
    {
        for (int k = i - 1; k >= 0; k--)
        {
            if (l[k].IsAny("FROM")) return true;
            if (l[k].K == K.Word && Keywords.Contains(l[k].Text) && !l[k].Is("AS")) return false;
        }
        return false;
    }

    // ---------- types of expressions ----------

    static SqlType ColumnType(Ctx ctx, string qualifier, string name)
    {
        if (ctx.Schema == null) return SqlType.Unknown;
        if (qualifier != null)
        {
            var d = ctx.Derived.ContainsKey(qualifier) ? DerivedColumnType(ctx, qualifier, name) : null;
            if (d != null && d.Known) return d;
            string table = ctx.Aliases.TryGetValue(qualifier, out var t) ? t : qualifier;
            var c = ctx.Schema.Find(table)?.Find(name);
            if (c != null) return c.Type;
        }
        foreach (var tn in ctx.Aliases.Values)
        {
            var c = ctx.Schema.Find(tn)?.Find(name);
            if (c != null) return c.Type;
        }
        foreach (var d in ctx.Derived.Keys.ToList())
        {
            var ty = DerivedColumnType(ctx, d, name);
            if (ty != null && ty.Known) return ty;
        }
        return ctx.Schema.ByName(name, ctx.Aliases.Values);
    }

    // A column of a derived table (FROM ( SELECT ... ) alias) has the type of its select item; over a UNION, the
    // type of higher precedence among the branches, as SQL Server gives it. null when the table has no such column.
    static SqlType DerivedColumnType(Ctx ctx, string alias, string name)
    {
        if (!ctx.Typing.Add(alias)) return null;
        try
        {
            SqlType found = null;
            var kids = ctx.Derived[alias];
            int at = -1;   // the column's position, from the first branch
            var branch = new List<Node>();
            for (int i = 0; i <= kids.Count; i++)
            {
                if (i < kids.Count && !kids[i].IsAny("UNION", "EXCEPT", "INTERSECT")) { branch.Add(kids[i]); continue; }
                var hints = SelectHints(branch, ctx, false);
                if (hints != null)
                {
                    if (at < 0) at = hints.FindIndex(h => h.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                    if (at < 0) return null;
                    if (at < hints.Count) found = found == null ? hints[at].Type : Higher(found, hints[at].Type);
                }
                else if (at < 0) return null;
                branch = new List<Node>();
                if (i + 1 < kids.Count && kids[i + 1].Is("ALL")) i++;
            }
            return found;
        }
        finally { ctx.Typing.Remove(alias); }
    }

    static SqlType Higher(SqlType a, SqlType b)
    {
        if (!a.Known) return b.IsString ? SqlType.Unknown : b;
        if (!b.Known) return a.IsString ? SqlType.Unknown : a;
        if (a.IsDate) return a;
        if (b.IsDate) return b;
        if (a.IsString) return b;
        if (b.IsString) return a;
        return a.K >= b.K ? a : b;
    }

    // Result type of arithmetic, with SQL Server's precision and scale for decimals.
    static SqlType Arith(SqlType a, SqlType b, string op)
    {
        if (a.IsString && b.IsString) return SqlType.String;
        if (a.K is TK.Float or TK.Real || b.K is TK.Float or TK.Real) return SqlType.Float;
        SqlType D(SqlType x) => x.K == TK.Decimal ? x : x.K == TK.BigInt ? new SqlType(TK.Decimal, 19, 0) : x.IsNumeric ? new SqlType(TK.Decimal, 10, 0) : null;
        if (a.K == TK.Decimal || b.K == TK.Decimal)
        {
            var x = D(a); var y = D(b);
            if (x == null || y == null) return x ?? y;
            int p, s;
            switch (op)
            {
                case "*": p = x.P + y.P + 1; s = x.S + y.S; break;
                case "/": s = Math.Max(6, x.S + y.P + 1); p = x.P - x.S + y.S + s; break;
                default: s = Math.Max(x.S, y.S); p = Math.Max(x.P - x.S, y.P - y.S) + s + 1; break;
            }
            if (p > 38) { int whole = p - s; s = Math.Max(Math.Min(s, 6), 38 - whole); p = 38; }
            return new SqlType(TK.Decimal, p, Math.Min(s, 38));
        }
        if (op == "%" && a.IsNumeric) return a;
        return Higher(a, b);
    }

    // The additive chain of a run of tokens: its terms, the operators between them, and its type.
    // Kinds of the operators of a chain: 0 arithmetic, 1 string concatenation, 2 days added to a date
    sealed class Chain { public List<List<Node>> Terms = new(); public List<Node> Ops = new(); public List<int> Kinds = new(); public SqlType Type; }

    static Chain MakeChain(List<Node> run, Ctx ctx)
    {
        var ch = new Chain();
        var cur = new List<Node>();
        foreach (var n in run)
        {
            if ((n.IsOp("+") || n.IsOp("-")) && cur.Count > 0 && !(cur[^1].K == K.Op))
            { ch.Terms.Add(cur); ch.Ops.Add(n); cur = new List<Node>(); }
            else cur.Add(n);
        }
        ch.Terms.Add(cur);
        var acc = TermType(ch.Terms[0], ctx);
        for (int k = 0; k < ch.Ops.Count; k++)
        {
            var t = TermType(ch.Terms[k + 1], ctx);
            bool cat = ch.Ops[k].Text == "+" && (acc.IsString || !acc.Known) && (t.IsString || !t.Known) && (acc.IsString || t.IsString);
            bool days = acc.IsDate && t.IsNumeric;
            ch.Kinds.Add(cat ? 1 : days ? 2 : 0);
            acc = cat ? SqlType.String : days ? SqlType.DateTime : Arith(acc, t, ch.Ops[k].Text);
        }
        ch.Type = acc;
        return ch;
    }

    static SqlType TermType(List<Node> t, Ctx ctx)
    {
        if (t.Count == 0) return SqlType.Unknown;
        if (t.Count >= 2 && t[0].K == K.Op && (t[0].Text == "-" || t[0].Text == "+")) return TermType(t.Skip(1).ToList(), ctx);
        if (t.Any(n => n.K == K.Op && (n.Text == "*" || n.Text == "/" || n.Text == "%")))
        {
            var parts = new List<List<Node>> { new() };
            var ops = new List<string>();
            foreach (var n in t) { if (n.K == K.Op && (n.Text == "*" || n.Text == "/" || n.Text == "%")) { parts.Add(new()); ops.Add(n.Text); } else parts[^1].Add(n); }
            var ty = TermType(parts[0], ctx);
            for (int k = 1; k < parts.Count; k++) ty = Arith(ty, TermType(parts[k], ctx), ops[k - 1]);
            return ty.Known ? ty : SqlType.Int;
        }
        if (t[0].Is("CASE")) return CaseType(t, ctx);
        if (t.Count == 1)
        {
            var n = t[0];
            switch (n.K)
            {
                case K.Str: return SqlType.String;
                case K.Num:
                    if (n.Text.Contains('e') || n.Text.Contains('E')) return SqlType.Float;
                    if (n.Text.Contains('.')) { int s = n.Text.Length - n.Text.IndexOf('.') - 1; return new SqlType(TK.Decimal, Math.Max(n.Text.Length - 1, s + 1), s); }
                    return long.TryParse(n.Text, out var v) && (v > int.MaxValue) ? new SqlType(TK.Decimal, n.Text.Length, 0) : SqlType.Int;
                case K.Param: return ctx.ParamType(n.Text);
                case K.Group:
                    if (n.Kids.Count > 0 && n.Kids[0].Is("SELECT"))
                    {
                        var h = SelectHints(n.Kids, ctx, false);
                        return h != null && h.Count > 0 ? h[0].Type : SqlType.Unknown;
                    }
                    return ExprType(n.Kids, ctx);
                case K.Word:
                    if (n.Is("NULL")) return SqlType.Unknown;
                    if (n.Text == "@@IDENTITY") return new SqlType(TK.Decimal, 38, 0);
                    if (n.Text.StartsWith("@@")) return n.Text == "@@VERSION" || n.Text == "@@SERVERNAME" ? SqlType.String : SqlType.Int;
                    return ColumnType(ctx, null, n.Text);
                case K.Quoted: return ColumnType(ctx, null, n.Text);
            }
            return SqlType.Unknown;
        }
        if (t.Count == 2 && t[0].K == K.Word && t[1].K == K.Group) return FunctionType(t[0].Text, t[1].Kids, ctx);
        if (t.Count >= 3 && t[^2].K == K.Dot && t[^1].IsName && t[^3].IsName) return ColumnType(ctx, t[^3].Text, t[^1].Text);
        if (t.Count >= 2 && t[^1].K == K.Group && t[^2].K == K.Word && t.Count >= 3 && t[^3].K == K.Dot) return FunctionType(t[^2].Text, t[^1].Kids, ctx);
        if (t.Count >= 3 && t[0].K == K.Word && t[1].K == K.Group && t[2].Is("OVER")) return FunctionType(t[0].Text, t[1].Kids, ctx);
        return SqlType.Unknown;
    }

    static SqlType CaseType(List<Node> t, Ctx ctx)
    {
        int depth = 0;
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Is("CASE")) depth++;
            if (t[i].Is("END")) depth--;
            if (depth == 1 && (t[i].Is("THEN") || t[i].Is("ELSE")))
            {
                int j = i + 1, d = 0;
                var br = new List<Node>();
                for (; j < t.Count; j++)
                {
                    if (t[j].Is("CASE")) d++;
                    if (d == 0 && t[j].IsAny("WHEN", "ELSE", "END")) break;
                    if (t[j].Is("END")) d--;
                    br.Add(t[j]);
                }
                var ty = ExprType(br, ctx);
                if (ty.Known) return ty;
            }
        }
        return SqlType.Unknown;
    }

    // Type of a whole expression (a select item, the inside of a group).
    static SqlType ExprType(List<Node> e, Ctx ctx)
    {
        if (e.Count == 0) return SqlType.Unknown;
        if (e[0].Is("CASE")) return CaseType(e, ctx);
        for (int i = 0; i < e.Count; i++) if (IsBoundary(e, i)) return SqlType.Unknown;
        return MakeChain(e, ctx).Type;
    }

    static SqlType FunctionType(string f, List<Node> args, Ctx ctx)
    {
        var a = SplitCommas(args);
        SqlType Arg(int k) => k < a.Count ? ExprType(a[k], ctx) : SqlType.Unknown;
        switch (f.ToUpperInvariant())
        {
            case "ISNULL": case "IFNULL": case "COALESCE": case "NULLIF": case "MAX": case "MIN": case "ABS": case "ROUND":
            case "FLOOR": case "CEILING": case "TSQL_ROUND": case "TSQL_FLOOR": case "TSQL_CEILING": case "FIRST_VALUE": case "LAST_VALUE": case "LAG": case "LEAD":
                foreach (var x in a) { var ty = ExprType(x, ctx); if (ty.Known) return ty; }
                return SqlType.Unknown;
            case "SUM":
                { var ty = Arg(0); return ty.K == TK.Decimal ? new SqlType(TK.Decimal, 38, ty.S) : ty.K is TK.TinyInt or TK.SmallInt or TK.Bit ? SqlType.Int : ty; }
            case "AVG":
                { var ty = Arg(0); return ty.K == TK.Decimal ? new SqlType(TK.Decimal, 38, Math.Max(ty.S, 6)) : ty; }
            case "COUNT": case "LEN": case "CHARINDEX": case "DATEDIFF": case "DATEPART": case "YEAR": case "MONTH": case "DAY":
            case "ROW_NUMBER": case "RANK": case "DENSE_RANK": case "NTILE": case "ASCII": case "UNICODE": case "PATINDEX":
            case "ISNUMERIC": case "ISDATE": case "SIGN": case "DATALENGTH": case "TSQL_LEN": case "TSQL_DATALENGTH":
                return f.Equals("ROW_NUMBER", StringComparison.OrdinalIgnoreCase) || f.Equals("RANK", StringComparison.OrdinalIgnoreCase) || f.Equals("DENSE_RANK", StringComparison.OrdinalIgnoreCase) ? SqlType.BigInt : SqlType.Int;
            case "COUNT_BIG": return SqlType.BigInt;
            case "SCOPE_IDENTITY": case "IDENT_CURRENT": case "LAST_INSERT_ROWID": return new SqlType(TK.Decimal, 38, 0);
            case "SUBSTRING": case "SUBSTR": case "TSQL_SUBSTRING": case "LEFT": case "RIGHT": case "LTRIM": case "RTRIM": case "TRIM": case "UPPER": case "LOWER":
            case "REPLACE": case "CONCAT": case "STR": case "FORMAT": case "SPACE": case "REPLICATE": case "DATENAME": case "NEWID":
            case "CHAR": case "NCHAR": case "STUFF": case "REVERSE": case "STRING_AGG": case "QUOTENAME": case "CONCAT_WS": case "TSQL_LEFT": case "TSQL_RIGHT":
            case "TSQL_UPPER": case "TSQL_LOWER": case "TSQL_REPLACE": case "TSQL_CHAR": case "GROUP_CONCAT":
                return SqlType.String;
            case "GETDATE": case "SYSDATETIME": case "GETUTCDATE": case "DATEADD": case "TSQL_ADDDAYS": return SqlType.DateTime;
            case "EOMONTH": case "DATEFROMPARTS": return SqlType.Date;
            case "POWER": case "SQRT": case "EXP": case "LOG": case "LOG10": case "PI": case "RAND": case "SQUARE": return SqlType.Float;
            case "CAST": case "TRY_CAST":
                {
                    int asI = args.FindLastIndex(n => n.Is("AS"));
                    return asI >= 0 ? SqlType.Parse(Emit(args.Skip(asI + 1).ToList())) : SqlType.Unknown;
                }
            case "CONVERT": case "TRY_CONVERT": return a.Count > 0 ? SqlType.Parse(Emit(a[0])) : SqlType.Unknown;
            case "TSQL_STORE": case "TSQL_CONV": case "TSQL_TRYCONV": return a.Count > 0 && a[0].Count == 1 ? SqlType.Parse(a[0][0].Text) : SqlType.Unknown;
            case "IIF": return Arg(1).Known ? Arg(1) : Arg(2);
        }
        return SqlType.Unknown;
    }

    // Hints for the select list of the statement's own SELECT (null when it has a * or is no SELECT).
    static List<Hint> SelectHints(List<Node> l, Ctx ctx, bool top = true)
    {
        int s = -1;
        for (int i = 0; i < l.Count; i++)
        {
            if (l[i].Is("SELECT")) { s = i; break; }
            if (top && l[i].IsAny("INSERT", "UPDATE", "DELETE", "SET", "DECLARE", "EXEC", "EXECUTE")) return null;
        }
        if (s < 0) return null;
        var (from, to) = SelectList(l, s);
        var hints = new List<Hint>();
        foreach (var item in SplitCommas(l.GetRange(from, to - from)))
        {
            if (item.Count == 0) return null;
            if (item[^1].IsOp("*"))
            {   // t.*: the columns of the table or derived table, in order
                var star = StarHints(item, ctx);
                if (star == null) return null;
                hints.AddRange(star);
                continue;
            }
            var h = new Hint { Name = "" };
            List<Node> expr = item;
            if (item.Count >= 3 && (item[0].IsName || item[0].K == K.Str) && item[1].IsOp("=")) { h.Name = item[0].Text; expr = item.Skip(2).ToList(); }
            else if (item.Count >= 3 && item[^2].Is("AS")) { h.Name = item[^1].Text; expr = item.Take(item.Count - 2).ToList(); }
            else if (item.Count >= 2 && (item[^1].IsName || item[^1].K == K.Str) && !(item[^1].K == K.Word && Keywords.Contains(item[^1].Text))
                     && item[^2].K != K.Dot && item[^2].K != K.Op && !item[^2].Is("CASE"))
            { h.Name = item[^1].Text; expr = item.Take(item.Count - 1).ToList(); }
            else if (item[^1].IsName && (item.Count == 1 || item[^2].K == K.Dot)) h.Name = item[^1].Text;
            if (expr.Count >= 1 && expr[0].K == K.Param && item.Count >= 3 && item[1].IsOp("=")) return null; // SELECT @v = ...
            h.Type = ExprType(expr, ctx);
            hints.Add(h);
        }
        return hints;
    }

    static List<Hint> StarHints(List<Node> item, Ctx ctx)
    {
        if (!(item.Count == 3 && item[0].IsName && item[1].K == K.Dot)) return null;
        string q = item[0].Text;
        if (ctx.Derived.TryGetValue(q, out var kids))   // a derived table: the columns of its first branch, typed over all branches
        {
            var hints = SelectHints(kids.TakeWhile(k => !k.IsAny("UNION", "EXCEPT", "INTERSECT")).ToList(), ctx, false);
            hints?.ForEach(h => h.Type = DerivedColumnType(ctx, q, h.Name) ?? h.Type);
            return hints;
        }
        if (!ctx.Aliases.TryGetValue(q, out var name)) return null;
        return ctx.Schema?.Find(name)?.Columns.Select(c => new Hint { Name = c.Name, Type = c.Type ?? SqlType.Unknown }).ToList();
    }

    // The select list of the SELECT at s: from after SELECT [ALL|DISTINCT] [TOP n [PERCENT] [WITH TIES]] to its end.
    static (int, int) SelectList(List<Node> l, int s)
    {
        int j = s + 1;
        if (j < l.Count && l[j].IsAny("ALL", "DISTINCT")) j++;
        if (j < l.Count && l[j].Is("TOP"))
        {
            j += 2;
            if (j < l.Count && l[j].Is("PERCENT")) j++;
            if (j + 1 < l.Count && l[j].Is("WITH") && l[j + 1].Is("TIES")) j += 2;
        }
        int e = j;
        while (e < l.Count && !l[e].IsAny("FROM", "INTO", "WHERE", "GROUP", "HAVING", "ORDER", "UNION", "EXCEPT", "INTERSECT", "OPTION", "FOR") && l[e].K != K.Semi) e++;
        return (j, e);
    }

    // UPDATE x SET x.c = e, ... FROM (SELECT ... FROM t ...) [AS] x [WHERE w]: SQL Server updates the rows of the one
    // table under the derived table -> UPDATE t SET c = e, ... FROM (SELECT t.rowid AS __rowid, ... FROM t ...) AS x
    // WHERE x.__rowid = t.rowid [AND (w)]
    static void UpdateDerived(List<Node> l)
    {
        if (l.Count < 6 || !l[0].Is("UPDATE") || !l[1].IsName || !l[2].Is("SET")) return;
        string x = l[1].Text;
        int f = l.FindIndex(3, n => n.Is("FROM"));
        if (f < 0 || f + 2 >= l.Count || l[f + 1].K != K.Group) return;
        var sub = l[f + 1].Kids;
        int a = l[f + 2].Is("AS") ? f + 3 : f + 2;
        if (sub.Count < 4 || !sub[0].Is("SELECT") || sub[1].IsAny("DISTINCT", "TOP")
            || a >= l.Count || !l[a].IsName || !l[a].Text.Equals(x, StringComparison.OrdinalIgnoreCase)) return;
        int sf = sub.FindIndex(n => n.Is("FROM"));
        if (sf < 0 || sf + 1 >= sub.Count || !sub[sf + 1].IsName || sub.Any(n => n.IsAny("JOIN", "UNION", "APPLY", "GROUP"))) return;
        int e = sf + 2;
        string q = sub[sf + 1].Text;
        if (e < sub.Count && sub[e].Is("AS")) e++;
        if (e < sub.Count && sub[e].IsName && !(sub[e].K == K.Word && Keywords.Contains(sub[e].Text))) q = sub[e++].Text;
        if (e < sub.Count && !sub[e].IsAny("WHERE", "ORDER")) return;   // one table only
        string t = sub[sf + 1].Text;
        l[1] = new Node(K.Quoted, t);
        for (int i = 3; i + 1 < f; i++)   // x.c = ... -> c = ...
            if ((i == 3 || l[i - 1].K == K.Comma) && l[i].IsName && l[i].Text.Equals(x, StringComparison.OrdinalIgnoreCase) && l[i + 1].K == K.Dot) { l.RemoveRange(i, 2); f -= 2; a -= 2; }
        sub.InsertRange(1, new[] { new Node(K.Quoted, q), new Node(K.Dot, "."), Node.Word("rowid"), Node.Word("AS"), Node.Word("__rowid"), new Node(K.Comma, ",") });
        var rest = l.GetRange(a + 1, l.Count - a - 1);
        l.RemoveRange(a + 1, l.Count - a - 1);
        l.AddRange(new[] { Node.Word("WHERE"), new Node(K.Quoted, x), new Node(K.Dot, "."), Node.Word("__rowid"), new Node(K.Op, "="),
            new Node(K.Quoted, t), new Node(K.Dot, "."), Node.Word("rowid") });
        if (rest.Count > 1 && rest[0].Is("WHERE")) { l.Add(Node.Word("AND")); l.Add(Node.Grp(rest.GetRange(1, rest.Count - 1))); }
    }

    // SELECT ... INTO t FROM ... -> CREATE TABLE t AS SELECT ... FROM ...
    static void SelectInto(List<Node> l)
    {
        if (l.Count == 0 || !l[0].Is("SELECT")) return;
        var (_, e) = SelectList(l, 0);
        if (e + 1 < l.Count && l[e].Is("INTO") && l[e + 1].IsName)
        {
            var name = l[e + 1];
            l.RemoveRange(e, 2);
            bool temp = name.Text.StartsWith('#');
            l.InsertRange(0, new[] { Node.Word("CREATE"), Node.Word(temp ? "TEMP TABLE" : "TABLE"), new Node(K.Quoted, name.Text), Node.Word("AS") });
        }
    }

    // INSERT [INTO] [db.dbo.]t ...: the table of the schema, and the position after its name.
    static Table InsertTable(List<Node> l, Ctx ctx, out int next)
    {
        next = -1;
        if (l.Count < 3 || !l[0].Is("INSERT") || ctx.Schema == null) return null;
        int i = l[1].Is("INTO") ? 2 : 1;
        if (i >= l.Count || !l[i].IsName) return null;
        string name = l[i].Text;
        while (i + 2 < l.Count && l[i + 1].K == K.Dot && l[i + 2].IsName) { i += 2; name = l[i].Text; }
        next = i + 1;
        return ctx.Schema.Find(name);
    }

    // INSERT INTO t (columns) ...: an IDENTITY column among them is error 544 unless SET IDENTITY_INSERT t ON; a column left
    // out whose DEFAULT SQLite can't hold (it reads a table, through a function of the schema) gets it in each row.
    static void InsertTarget(List<Node> l, Ctx ctx)
    {
        var t = InsertTable(l, ctx, out int i);
        if (t == null || i >= l.Count || l[i].K != K.Group) return;
        var cols = SplitCommas(l[i].Kids).Where(c => c.Count == 1).Select(c => t.Find(c[0].Text)).ToList();
        var id = cols.Find(c => c != null && c.Identity);
        if (id != null && !t.Name.Equals(ctx.IdentityInsert, StringComparison.OrdinalIgnoreCase))
            throw new SqlError(544, $"Cannot insert explicit value for identity column in table '{t.Name}' when IDENTITY_INSERT is set to OFF.");
        int v = i + 1;
        if (v < l.Count && l[v].Is("OUTPUT"))   // INSERT INTO t (columns) OUTPUT INSERTED.x VALUES/SELECT ...
            while (v < l.Count && !l[v].IsAny("VALUES", "SELECT")) v++;
        foreach (var c in t.Columns.Where(c => c.DefaultPerRow && !cols.Contains(c)))
        {
            if (v < l.Count && l[v].Is("VALUES"))
                for (int k = v + 1; k < l.Count && l[k].K == K.Group; k += 2) l[k].Kids.AddRange(new[] { new Node(K.Comma, ","), Node.Grp(c.Default.Select(n => n.Clone()).ToList()) });
            else if (v < l.Count && l[v].Is("SELECT") && !l.Any(n => n.IsAny("UNION", "EXCEPT", "INTERSECT")))
                l.InsertRange(SelectList(l, v).Item2, new[] { new Node(K.Comma, ","), Node.Grp(c.Default.Select(n => n.Clone()).ToList()) });
            else continue;
            l[i].Kids.AddRange(new[] { new Node(K.Comma, ","), new Node(K.Quoted, c.Name) });
        }
    }

    // INSERT INTO t VALUES (...) without a column list: SQL Server leaves out the IDENTITY, computed and rowversion columns.
    static void InsertColumns(List<Node> l, Ctx ctx)
    {
        var t = InsertTable(l, ctx, out int i);
        if (t == null || i >= l.Count || l[i].K == K.Group || !l[i].IsAny("VALUES", "SELECT")) return;
        var cols = t.Columns.Where(c => !c.Identity && c.Computed == null && !Regex.IsMatch(c.Decl ?? "", "^(timestamp|rowversion)$", RegexOptions.IgnoreCase)).ToList();
        if (cols.Count == t.Columns.Count) return;
        var kids = new List<Node>();
        foreach (var c in cols) { if (kids.Count > 0) kids.Add(new Node(K.Comma, ",")); kids.Add(new Node(K.Quoted, c.Name)); }
        l.Insert(i, Node.Grp(kids));
    }

    // INSERT/UPDATE/DELETE ... OUTPUT INSERTED.x, ... -> ... RETURNING x, ...
    static void Output(List<Node> l)
    {
        if (l.Count == 0 || !l[0].IsAny("INSERT", "UPDATE", "DELETE")) return;
        int o = l.FindIndex(n => n.Is("OUTPUT"));
        if (o < 0) return;
        int e = o + 1;
        while (e < l.Count && !l[e].IsAny("VALUES", "SELECT", "DEFAULT", "WHERE", "FROM", "INTO")) e++;
        var items = l.GetRange(o + 1, e - o - 1);
        l.RemoveRange(o, e - o);
        for (int i = 0; i + 1 < items.Count; i++)
            if (items[i].IsAny("INSERTED", "DELETED") && items[i + 1].K == K.Dot) { items.RemoveRange(i, 2); }
        l.Add(Node.Word("RETURNING"));
        l.AddRange(items);
    }

    // ---------- rewriting ----------

    static void Rewrite(List<Node> l, Ctx ctx)
    {
        foreach (var n in l) if (n.K == K.Group) Rewrite(n.Kids, ctx);
        TopAndOffset(l);
        SelectAliases(l);
        Functions(l, ctx);
        Operators(l, ctx);
    }

    static void TopAndOffset(List<Node> l)
    {
        for (int s = l.Count - 1; s >= 0; s--)
        {
            if (!l[s].Is("SELECT") && !(s == 0 && l[s].IsAny("UPDATE", "DELETE"))) continue;
            int j = s + 1;
            if (j < l.Count && l[j].IsAny("ALL", "DISTINCT")) j++;
            if (!(j + 1 < l.Count && l[j].Is("TOP"))) continue;
            var n = l[j + 1];
            int len = 2;
            if (j + 2 < l.Count && l[j + 2].Is("PERCENT")) len++;
            if (j + len + 1 < l.Count && l[j + len].Is("WITH") && l[j + len + 1].Is("TIES")) len += 2;
            bool percent = len > 2 && l[j + 2].Is("PERCENT");
            // UPDATE TOP, DELETE TOP and TOP n PERCENT lose the clause with nothing in its place,
            // so every qualifying row is touched or returned, where SQL Server stops at n rows or
            // at n percent of them.
            if (!l[s].Is("SELECT") || percent) { l.RemoveRange(j, len); continue; }  // UPDATE/DELETE TOP, TOP n PERCENT: no LIMIT
            l.RemoveRange(j, len);
            int e = j;
            while (e < l.Count && !l[e].IsAny("UNION", "EXCEPT", "INTERSECT", "SELECT") && l[e].K != K.Semi) e++;
            var lim = new List<Node> { Node.Word("LIMIT"), new Node(K.Raw, "CAST"), Node.Grp(new List<Node> { n, Node.Word("AS"), Node.Word("INTEGER") }) };
            // The TOP has already been removed at this point, so a SELECT whose clauses run into
            // UNION returns all its rows, unlike SQL Server, where TOP limits the branch it is
            // written in.
            if (e < l.Count && l[e].Is("UNION")) continue;
            l.InsertRange(e, lim);
        }
        int o = l.FindIndex(x => x.Is("OFFSET"));
        if (o > 0)
        {
            int r = o + 1;
            while (r < l.Count && !l[r].IsAny("ROWS", "ROW")) r++;
            var off = l.GetRange(o + 1, r - o - 1);
            var lim = new List<Node> { new(K.Num, "-1") };
            int end = r + 1;
            if (end + 1 < l.Count && l[end].Is("FETCH"))
            {
                int f = end + 2, q = f;
                while (q < l.Count && !l[q].IsAny("ROWS", "ROW")) q++;
                lim = l.GetRange(f, q - f);
                end = q + 1;
                if (end < l.Count && l[end].Is("ONLY")) end++;
            }
            l.RemoveRange(o, Math.Min(end, l.Count) - o);
            l.InsertRange(o, new[] { Node.Word("LIMIT"), new Node(K.Raw, "CAST"), Node.Grp(lim.Append(Node.Word("AS")).Append(Node.Word("INTEGER")).ToList()),
                                     Node.Word("OFFSET"), new Node(K.Raw, "CAST"), Node.Grp(off.Append(Node.Word("AS")).Append(Node.Word("INTEGER")).ToList()) });
        }
    }

    // alias = expression  ->  expression AS alias
    static void SelectAliases(List<Node> l)
    {
        for (int s = l.Count - 1; s >= 0; s--)
        {
            if (!l[s].Is("SELECT")) continue;
            var (from, to) = SelectList(l, s);
            var items = SplitCommas(l.GetRange(from, to - from));
            bool changed = false;
            foreach (var item in items)
            {
                if (item.Count >= 3 && (item[0].IsName || item[0].K == K.Str) && item[1].IsOp("="))
                {
                    var alias = item[0];
                    item.RemoveRange(0, 2);
                    item.Add(Node.Word("AS"));
                    item.Add(new Node(K.Quoted, alias.Text));
                    changed = true;
                }
            }
            if (!changed) continue;
            var flat = new List<Node>();
            for (int i = 0; i < items.Count; i++) { if (i > 0) flat.Add(new Node(K.Comma, ",")); flat.AddRange(items[i]); }
            l.RemoveRange(from, to - from);
            l.InsertRange(from, flat);
        }
    }

    // Runs of tokens between boundaries: each is an operand of a comparison, or an expression of its own.
    static List<(int, int)> Runs(List<Node> l)
    {
        var runs = new List<(int, int)>();
        int start = -1;
        for (int i = 0; i <= l.Count; i++)
        {
            bool b = i == l.Count || IsBoundary(l, i);
            if (!b && start < 0) start = i;
            if (b && start >= 0) { runs.Add((start, i)); start = -1; }
        }
        return runs;
    }

    static bool LiteralLike(List<Node> run) => run.Count == 1 && (run[0].K == K.Param || run[0].K == K.Str);

    // Comparisons with a date or bit operand convert the other side as SQL Server does; + between strings is ||.
    static void Operators(List<Node> l, Ctx ctx)
    {
        var runs = Runs(l);
        var wrap = new Dictionary<int, string>();  // run index -> tsql_store kind, or "=" and the numeric type for tsql_num
        for (int r = 0; r + 1 < runs.Count; r++)
        {
            int gap = runs[r].Item2;
            if (gap != runs[r + 1].Item1 - 1) continue;
            var op = l[gap];
            bool cmp = op.K == K.Op && CompareOps.Contains(op.Text);
            bool between = op.Is("BETWEEN");
            if (!cmp && !between) continue;
            var left = l.GetRange(runs[r].Item1, runs[r].Item2 - runs[r].Item1);
            var right = l.GetRange(runs[r + 1].Item1, runs[r + 1].Item2 - runs[r + 1].Item1);
            var lt = ExprType(left, ctx);
            var rt = ExprType(right, ctx);
            void Want(int idx, SqlType other, List<Node> run, SqlType own)
            {
                if (other.IsDate || other.K == TK.Bit) { if (LiteralLike(run) || own.IsString) wrap[idx] = other.K.ToString(); }
                else if (other.IsNumeric && LiteralLike(run) && run[0].K == K.Param && own.IsString) wrap[idx] = "=" + other;
            }
            Want(r + 1, lt, right, rt);
            if (cmp) Want(r, rt, left, lt);
            if (between && r + 2 < runs.Count && l[runs[r + 1].Item2].Is("AND"))
            {
                var third = l.GetRange(runs[r + 2].Item1, runs[r + 2].Item2 - runs[r + 2].Item1);
                Want(r + 2, lt, third, ExprType(third, ctx));
            }
        }
        for (int r = runs.Count - 1; r >= 0; r--)
        {
            var (a, b) = runs[r];
            var run = l.GetRange(a, b - a);
            var ch = MakeChain(run, ctx);
            List<Node> outRun = run;
            if (ch.Kinds.Any(c => c != 0))
            {
                var acc = ch.Terms[0];
                for (int k = 0; k < ch.Ops.Count; k++)
                {
                    if (ch.Kinds[k] == 2)
                    {
                        var n = Wrapped(ch.Terms[k + 1]);
                        if (ch.Ops[k].Text == "-") n.Insert(0, new Node(K.Op, "-"));
                        acc = new List<Node> { Node.Word("tsql_adddays"), Node.Args(acc, n) };
                        continue;
                    }
                    var g = new List<Node>();
                    g.AddRange(Wrapped(acc));
                    g.Add(ch.Kinds[k] == 1 ? new Node(K.Op, "||") : ch.Ops[k]);
                    g.AddRange(Wrapped(ch.Terms[k + 1]));
                    acc = new List<Node> { Node.Grp(g) };
                }
                outRun = acc;
            }
            if (wrap.TryGetValue(r, out var kind))
                outRun = kind.StartsWith('=')
                    ? new List<Node> { Node.Word("tsql_num"), Node.Args(outRun, new List<Node> { Node.Str(kind.Substring(1)) }) }
                    : new List<Node> { Node.Word("tsql_store"), Node.Args(new List<Node> { Node.Str(kind) }, outRun) };
            if (outRun != run) { l.RemoveRange(a, b - a); l.InsertRange(a, outRun); }
        }
    }

    static List<Node> Wrapped(List<Node> term) => term.Count == 1 ? term : new List<Node> { Node.Grp(term) };

    static readonly Dictionary<string, string> Renames = new(StringComparer.OrdinalIgnoreCase)
    { ["ISNULL"] = "IFNULL", ["SUBSTRING"] = "tsql_substring", ["LEFT"] = "tsql_left", ["RIGHT"] = "tsql_right", ["LEN"] = "tsql_len",
      ["COUNT_BIG"] = "count", ["STRING_AGG"] = "group_concat", ["CEILING"] = "tsql_ceiling",
      ["FLOOR"] = "tsql_floor", ["DATALENGTH"] = "tsql_datalength", ["UPPER"] = "tsql_upper", ["LOWER"] = "tsql_lower",
      ["ROUND"] = "tsql_round", ["CHAR"] = "tsql_char", ["REPLACE"] = "tsql_replace", ["LIKE"] = "LIKE" };

    // SCOPE_IDENTITY() and @@IDENTITY are the values the session keeps after each INSERT into a table with an IDENTITY.
    public const string ScopeIdentityParam = "__scope_identity", IdentityParam = "__identity";

    static void Functions(List<Node> l, Ctx ctx)
    {
        for (int i = 0; i < l.Count; i++)
        {
            var n = l[i];
            if (n.K == K.Word && n.Text.StartsWith("@@"))
            {
                // @@ERROR is always 0, @@SPID always 51 and @@FETCH_STATUS always -1, where SQL
                // Server gives the last statement's error number, the session's own id and the
                // result of the last cursor FETCH. @@ROWCOUNT maps to SQLite's changes(), which
                // counts only rows changed by INSERT, UPDATE or DELETE, while SQL Server's count
                // also covers rows a SELECT returned. @@VERSION and @@SERVERNAME are fixed texts,
                // and any other @@ name stays as written.
                string v = n.Text switch
                {
                    "@@IDENTITY" => "@" + IdentityParam, "@@ROWCOUNT" => "changes()", "@@ERROR" => "0", "@@SPID" => "51",
                    "@@TRANCOUNT" => ctx.TranCount.ToString(), "@@VERSION" => "'Microsoft SQL Server (stand-in on SQLite)'",
                    "@@SERVERNAME" => "'STANDIN'", "@@FETCH_STATUS" => "-1", _ => null
                };
                if (v != null) l[i] = new Node(K.Raw, v);
                continue;
            }
            if (n.K != K.Word || i + 1 >= l.Count || l[i + 1].K != K.Group || Keywords.Contains(n.Text) && !n.IsAny("LEFT", "RIGHT")) continue;
            if (i > 0 && l[i - 1].K == K.Dot) continue;
            var g = l[i + 1];
            var args = SplitCommas(g.Kids);
            switch (n.Up)
            {
                case "OPENROWSET":   // OPENROWSET(BULK 'file', SINGLE_BLOB) -> a one-row derived table with its BulkColumn
                    if (args.Count == 2 && args[0].Count == 2 && args[0][0].Is("BULK") && args[0][1].K == K.Str && args[1].Count == 1)
                    {
                        l[i] = Node.Grp(new List<Node> { Node.Word("SELECT"), Node.Word("tsql_bulkfile"), Node.Args(new() { args[0][1] }, new() { Node.Str(args[1][0].Text) }),
                                                         Node.Word("AS"), Node.Word("BulkColumn") });
                        l.RemoveAt(i + 1);
                    }
                    break;
                case "CAST": case "TRY_CAST":
                    {
                        int asI = g.Kids.FindLastIndex(x => x.Is("AS"));
                        if (asI < 0) break;
                        var expr = g.Kids.Take(asI).ToList();
                        string type = Emit(g.Kids.Skip(asI + 1).ToList()).Replace(" ", "");
                        l[i] = Node.Word(n.Up == "CAST" ? "tsql_conv" : "tsql_tryconv");
                        l[i + 1] = Node.Args(new() { Node.Str(type) }, expr, new() { Node.Str(ExprTypeAfterRewrite(expr, ctx)) }, new() { Node.Word("NULL") });
                        break;
                    }
                case "CONVERT": case "TRY_CONVERT":
                    if (args.Count < 2) break;
                    l[i] = Node.Word(n.Up == "CONVERT" ? "tsql_conv" : "tsql_tryconv");
                    l[i + 1] = Node.Args(new() { Node.Str(Emit(args[0]).Replace(" ", "")) }, args[1], new() { Node.Str(ExprTypeAfterRewrite(args[1], ctx)) },
                                         args.Count > 2 ? args[2] : new() { Node.Word("NULL") });
                    break;
                case "DATEADD": case "DATEDIFF": case "DATEPART": case "DATENAME": case "DATEDIFF_BIG":
                    if (args.Count > 0 && args[0].Count == 1 && args[0][0].IsName) g.Kids[0] = Node.Str(args[0][0].Text.ToLowerInvariant());
                    if (n.Up == "DATEDIFF_BIG") l[i] = Node.Word("DATEDIFF");
                    break;
                case "SCOPE_IDENTITY":
                    l[i] = new Node(K.Param, ScopeIdentityParam);
                    l.RemoveAt(i + 1);
                    break;
                case "IDENT_CURRENT":
                    l[i] = new Node(K.Raw, "(SELECT seq FROM sqlite_sequence WHERE name = " + Emit(g.Kids) + " COLLATE NOCASE)");
                    l.RemoveAt(i + 1);
                    break;
                default:
                    if (Renames.TryGetValue(n.Text, out var to)) l[i] = Node.Word(to);
                    break;
            }
        }
    }

    // Functions are rewritten after the operators, so the inner groups already carry SQLite names.
    static string ExprTypeAfterRewrite(List<Node> expr, Ctx ctx) => ExprType(expr, ctx).ToString();
}
