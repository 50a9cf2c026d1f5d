// Stand-in for SQL Server, for running the project's *_Dal classes and tests without a real server: it speaks TDS and hands the SQL to SQLite. Not the project's code; see README.
// Catalog.cs: the catalog views that a client reads to learn a table's keys (INFORMATION_SCHEMA.TABLE_CONSTRAINTS,
// INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE, sys.columns) and OBJECT_ID('table'), filled from the schema file.
// The translator writes INFORMATION_SCHEMA.X as INFORMATION_SCHEMA_X and sys.X as sys_X.
namespace SqlServerStandIn;

static class Catalog
{
    const string Ddl = @"
CREATE TABLE INFORMATION_SCHEMA_TABLE_CONSTRAINTS (CONSTRAINT_CATALOG nvarchar(128) NULL, CONSTRAINT_SCHEMA nvarchar(128) NULL,
    CONSTRAINT_NAME nvarchar(128) NULL, TABLE_CATALOG nvarchar(128) NULL, TABLE_SCHEMA nvarchar(128) NULL, TABLE_NAME nvarchar(128) NULL,
    CONSTRAINT_TYPE nvarchar(11) NULL);
CREATE TABLE INFORMATION_SCHEMA_CONSTRAINT_COLUMN_USAGE (TABLE_CATALOG nvarchar(128) NULL, TABLE_SCHEMA nvarchar(128) NULL,
    TABLE_NAME nvarchar(128) NULL, COLUMN_NAME nvarchar(128) NULL, CONSTRAINT_CATALOG nvarchar(128) NULL, CONSTRAINT_SCHEMA nvarchar(128) NULL,
    CONSTRAINT_NAME nvarchar(128) NULL);
CREATE TABLE sys_columns (object_id int NULL, name nvarchar(128) NULL, column_id int NULL, is_nullable bit NULL, is_identity bit NULL,
    is_computed bit NULL);";

    static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Database, Dictionary<string, long>> objectIds = new();
    static readonly string[] Views = { "INFORMATION_SCHEMA_TABLE_CONSTRAINTS", "INFORMATION_SCHEMA_CONSTRAINT_COLUMN_USAGE", "sys_columns" };

    public static void Add(Database db)
    {
        var ids = objectIds.GetValue(db, _ => new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase));
        db.Conn.CreateFunction("object_id", (string name) =>
        {
            if (name == null) return (long?)null;
            string t = name.Split('.').Last().Trim('[', ']', '"', ' ');
            return ids.TryGetValue(t, out var id) ? id : null;
        });
        foreach (var st in Translator.SplitScript(Ddl))
        {
            var t = Schema.ParseCreate(st);
            db.Schema.Tables[t.Name] = t;
            foreach (var ddl in Schema.Ddl(t, db.Schema)) db.Exec(ddl);
        }
        Fill(db);
    }

    // The rows of the views, from the tables of the schema as they are now (also after a CREATE TABLE or DROP TABLE).
    public static void Fill(Database db)
    {
        if (!objectIds.TryGetValue(db, out var ids)) return;
        var tables = db.Schema.Tables.Values.Where(t => !t.Name.StartsWith('#') && !Views.Contains(t.Name, StringComparer.OrdinalIgnoreCase)).ToList();
        foreach (var v in Views) db.Exec("DELETE FROM " + v);
        foreach (var t in tables)
        {
            if (!ids.ContainsKey(t.Name)) ids[t.Name] = ids.Count == 0 ? 1000 : ids.Values.Max() + 1;
            string pk = "PK_" + t.Name;
            if (t.PkCols.Count > 0)
                Insert(db, "INFORMATION_SCHEMA_TABLE_CONSTRAINTS (CONSTRAINT_SCHEMA, CONSTRAINT_NAME, TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_TYPE)", "dbo", pk, "dbo", t.Name, "PRIMARY KEY");
            foreach (var c in t.PkCols)
                Insert(db, "INFORMATION_SCHEMA_CONSTRAINT_COLUMN_USAGE (TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, CONSTRAINT_SCHEMA, CONSTRAINT_NAME)", "dbo", t.Name, t.Find(c)?.Name ?? c, "dbo", pk);
            for (int k = 0; k < t.Columns.Count; k++)
            {
                var c = t.Columns[k];
                Insert(db, "sys_columns (object_id, name, column_id, is_nullable, is_identity, is_computed)", ids[t.Name], c.Name, k + 1, c.NotNull ? 0 : 1, c.Identity ? 1 : 0, c.Computed != null ? 1 : 0);
            }
        }
        foreach (var gone in ids.Keys.Where(n => !tables.Any(t => t.Name.Equals(n, StringComparison.OrdinalIgnoreCase))).ToList()) ids.Remove(gone);
    }

    static void Insert(Database db, string into, params object[] values)
    {
        using var cmd = db.Conn.CreateCommand();
        cmd.CommandText = "INSERT INTO " + into + " VALUES (" + string.Join(", ", values.Select((_, i) => "$p" + i)) + ")";
        for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("$p" + i, values[i]);
        cmd.ExecuteNonQuery();
    }
}
