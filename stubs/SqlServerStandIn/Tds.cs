// Stand-in for SQL Server, for running the project's *_Dal classes and tests without a real server: it speaks TDS and hands the SQL to SQLite. Not the project's code; see README.
// Tds.cs: the TDS 7.4 protocol as SqlClient uses it (PRELOGIN without TLS, LOGIN7, SQL batches, RPC sp_executesql,
// transaction-manager requests, ATTENTION), and the tokens of the answers.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>
/// Serves the server side of TDS over one stream: ReadMessage joins packets into a message, Run
/// hands each message to the prelogin, login, batch, RPC or transaction-manager handler, and those
/// run SQL through the Session made at login. Results are written as TDS tokens into a TokenWriter
/// buffer, and Send splits the buffer into packets of the packet size agreed at login.
/// </summary>
sealed class TokenWriter
{
    readonly MemoryStream ms = new();
    public byte[] ToArray() => ms.ToArray();
    public long Length => ms.Length;
    public void U8(int v) => ms.WriteByte((byte)v);
    public void U16(int v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)v); ms.Write(b); }
    public void I32(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); ms.Write(b); }
    public void U32(uint v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(b, v); ms.Write(b); }
    public void I64(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); ms.Write(b); }
    public void U64(ulong v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(b, v); ms.Write(b); }
    public void F64(double v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteDoubleLittleEndian(b, v); ms.Write(b); }
    public void F32(float v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteSingleLittleEndian(b, v); ms.Write(b); }
    public void Bytes(byte[] b) => ms.Write(b);
    public void BVarchar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarchar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    // A token whose body starts with its own USHORT length.
    public void Sized(byte token, Action<TokenWriter> body)
    {
        var inner = new TokenWriter();
        body(inner);
        U8(token);
        U16((int)inner.Length);
        Bytes(inner.ToArray());
    }
}

sealed class TdsConnection
{
    // Latin1_General_CI_AS: LCID 0x0409, case-insensitive, sort id 0x34
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    const ushort MORE = 0x1, ERROR = 0x2, COUNT = 0x10, ATTN = 0x20;

    readonly Stream s;
    readonly Server server;
    Session session;
    int packetSize = 4096;
    readonly byte[] hdr = new byte[8];

    public TdsConnection(Stream stream, Server srv) { s = stream; server = srv; }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = ReadMessage();
                if (data == null) return;
                // When a message carries the reset-connection flag, this stub only rolls back an
                // open transaction and does nothing when none is open, while SQL Server also
                // resets the rest of the session state.
                if ((status & 0x08) != 0 && session != null && session.TranCount > 0)   // sp_reset_connection
                {
                    try { session.Rollback(); } catch { }
                    session.ReleaseIfIdle();
                }
                switch (type)
                {
                    case 0x12: Prelogin(); break;
                    case 0x10: Login(data); break;
                    case 0x01: Batch(data); break;
                    case 0x03: Rpc(data); break;
                    case 0x0E: TransactionManager(data); break;
                    case 0x06: { var w = new TokenWriter(); Done(w, DONE, ATTN, 0, 0); Send(w); break; }
                    default:
                        { var w = new TokenWriter(); Error(w, new SqlError(4002, $"The incoming tabular data stream (TDS) protocol stream is incorrect (packet type {type}).")); Done(w, DONE, ERROR, 0, 0); Send(w); break; }
                }
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("connection error: " + e); }
        finally { session?.Close(); s.Dispose(); }
    }

    bool ReadExact(byte[] buf, int len)
    {
        int got = 0;
        while (got < len)
        {
            int n = s.Read(buf, got, len - got);
            if (n <= 0) return false;
            got += n;
        }
        return true;
    }

    (byte, byte, byte[]) ReadMessage()
    {
        var ms = new MemoryStream();
        byte type = 0, status = 0;
        bool first = true;
        while (true)
        {
            if (!ReadExact(hdr, 8)) return (0, 0, null);
            int len = (hdr[2] << 8) | hdr[3];
            var body = new byte[Math.Max(0, len - 8)];
            if (!ReadExact(body, body.Length)) return (0, 0, null);
            if (first) { type = hdr[0]; status = hdr[1]; first = false; }
            ms.Write(body);
            if ((hdr[1] & 0x01) != 0) break;
        }
        return (type, status, ms.ToArray());
    }

    void Send(TokenWriter w, byte type = 0x04)
    {
        var data = w.ToArray();
        int max = packetSize - 8, off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off);
            var pkt = new byte[n + 8];
            pkt[0] = type;
            pkt[1] = (byte)(off + n >= data.Length ? 0x01 : 0x00);
            pkt[2] = (byte)((n + 8) >> 8);
            pkt[3] = (byte)(n + 8);
            pkt[6] = id++;
            Array.Copy(data, off, pkt, 8, n);
            s.Write(pkt, 0, pkt.Length);
            off += n;
        } while (off < data.Length);
        s.Flush();
    }

    /// <summary>
    /// The ENCRYPTION option is always answered with "not supported", so the connection never
    /// switches to TLS. SQL Server can offer encryption here.
    /// </summary>
    void Prelogin()
    {
        // options: VERSION, ENCRYPTION (NOT_SUP), INSTOPT, THREADID, MARS, terminator
        var opts = new (byte Token, byte[] Data)[]
        {
            (0x00, new byte[] { 13, 0, 0x10, 0x00, 0, 0 }), (0x01, new byte[] { 0x02 }), (0x02, new byte[] { 0 }),
            (0x03, new byte[0]), (0x04, new byte[] { 0 })
        };
        var w = new TokenWriter();
        int off = opts.Length * 5 + 1;
        foreach (var (tok, d) in opts)
        {
            w.U8(tok); w.U8(off >> 8); w.U8(off); w.U8(d.Length >> 8); w.U8(d.Length);
            off += d.Length;
        }
        w.U8(0xFF);
        foreach (var (_, d) in opts) w.Bytes(d);
        Send(w);
    }

    static string Ucs2(byte[] d, int offPos)
    {
        int off = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(offPos));
        int len = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(offPos + 2));
        return off + len * 2 <= d.Length ? Encoding.Unicode.GetString(d, off, len * 2) : "";
    }

    /// <summary>
    /// The user name and password in the login record are never read, so any credentials are
    /// accepted, unlike SQL Server, which authenticates them. The only check is whether the Server
    /// can provide the requested database.
    /// </summary>
    void Login(byte[] d)
    {
        int requested = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(8));
        string db = Ucs2(d, 68);
        if (string.IsNullOrEmpty(db)) db = "master";
        var w = new TokenWriter();
        try { session = new Session { Db = server.Get(db), Server = server }; }
        catch (Exception e)
        {
            Error(w, new SqlError(4060, $"Cannot open database \"{db}\" requested by the login. {e.Message}"));
            Done(w, DONE, ERROR, 0, 0);
            Send(w);
            return;
        }
        EnvChange(w, 1, db, "master");
        database = db;
        w.Sized(0xE3, x => { x.U8(7); x.U8(Collation.Length); x.Bytes(Collation); x.U8(0); });
        w.Sized(0xAD, x =>
        {
            x.U8(1);
            x.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            x.BVarchar("Microsoft SQL Server");
            x.Bytes(new byte[] { 13, 0, 0x10, 0x00 });
        });
        int size = requested >= 512 && requested <= 32767 ? requested : 4096;
        EnvChange(w, 4, size.ToString(), packetSize.ToString());
        Done(w, DONE, 0, 0, 0);
        Send(w);
        packetSize = size;
    }

    string database = "master";

    void DatabaseChange(TokenWriter w)
    {
        if (session.NewDatabase == null) return;
        EnvChange(w, 1, session.NewDatabase, database);
        database = session.NewDatabase;
        session.NewDatabase = null;
    }

    static void EnvChange(TokenWriter w, byte type, string nv, string ov) => w.Sized(0xE3, x => { x.U8(type); x.BVarchar(nv); x.BVarchar(ov); });

    static int SkipAllHeaders(byte[] d)
    {
        if (d.Length < 4) return 0;
        int total = BinaryPrimitives.ReadInt32LittleEndian(d);
        return total >= 4 && total <= d.Length ? total : 0;
    }

    void Batch(byte[] d)
    {
        int off = SkipAllHeaders(d);
        string sql = Encoding.Unicode.GetString(d, off, d.Length - off);
        if (session == null) throw new IOException("batch before login");
        var (outs, err) = session.Run(sql, new List<Param>());
        var w = new TokenWriter();
        DatabaseChange(w);
        WriteOutcomes(w, outs, DONE, err == null);
        if (err != null) { Error(w, err); Done(w, DONE, ERROR, 0, 0); }
        Send(w);
    }

    void TransactionManager(byte[] d)
    {
        int off = SkipAllHeaders(d);
        int req = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(off));
        var w = new TokenWriter();
        byte[] desc = new byte[8];
        BinaryPrimitives.WriteInt64LittleEndian(desc, 1);
        try
        {
            switch (req)
            {
                case 5: // TM_BEGIN_XACT
                    session.Begin();
                    w.Sized(0xE3, x => { x.U8(8); x.U8(8); x.Bytes(desc); x.U8(0); });
                    break;
                case 7: // TM_COMMIT_XACT
                    while (session.TranCount > 0) session.Commit();
                    session.ReleaseIfIdle();
                    w.Sized(0xE3, x => { x.U8(9); x.U8(0); x.U8(8); x.Bytes(desc); });
                    break;
                case 8: // TM_ROLLBACK_XACT
                    if (session.TranCount > 0) session.Rollback();
                    session.ReleaseIfIdle();
                    w.Sized(0xE3, x => { x.U8(10); x.U8(0); x.U8(8); x.Bytes(desc); });
                    break;
                // A savepoint request only gets a plain DONE here and no savepoint is created,
                // whereas SQL Server records a savepoint that a later rollback can return to.
                case 9: break; // TM_SAVE_XACT
                // Any transaction-manager request other than begin, commit, rollback or save gets
                // error 50000 here, including requests that SQL Server supports.
                default: throw new SqlError(50000, $"Transaction manager request {req} is not supported by the stand-in.");
            }
            Done(w, DONE, 0, 0, 0);
        }
        catch (SqlError e) { Error(w, e); Done(w, DONE, ERROR, 0, 0); }
        Send(w);
    }

    // ---------- RPC ----------

    sealed class Reader
    {
        public byte[] D; public int P;
        public byte U8() => D[P++];
        public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(D.AsSpan(P)); P += 2; return v; }
        public int I32() { var v = BinaryPrimitives.ReadInt32LittleEndian(D.AsSpan(P)); P += 4; return v; }
        public uint U32() { var v = BinaryPrimitives.ReadUInt32LittleEndian(D.AsSpan(P)); P += 4; return v; }
        public ulong U64() { var v = BinaryPrimitives.ReadUInt64LittleEndian(D.AsSpan(P)); P += 8; return v; }
        public byte[] Take(int n) { var b = D.AsSpan(P, n).ToArray(); P += n; return b; }
        public string BVarchar() { int n = U8(); return Encoding.Unicode.GetString(Take(n * 2)); }
    }

    void Rpc(byte[] d)
    {
        var r = new Reader { D = d, P = SkipAllHeaders(d) };
        var w = new TokenWriter();
        while (r.P < d.Length)
        {
            int nameLen = r.U16();
            string name = nameLen == 0xFFFF ? (r.U16() switch { 10 => "sp_executesql", 13 => "sp_prepexec", 15 => "sp_unprepare", var id => "sp_proc" + id }) : Encoding.Unicode.GetString(r.Take(nameLen * 2));
            r.U16(); // option flags
            var ps = new List<(string Name, object Value, SqlType Type)>();
            while (r.P < d.Length && d[r.P] != 0x80 && d[r.P] != 0xFF)
            {
                string pn = r.BVarchar();
                r.U8(); // status flags
                var (val, type) = ReadValue(r);
                ps.Add((pn.TrimStart('@').ToLowerInvariant(), val, type));
            }
            bool last = r.P >= d.Length;
            if (!last) r.P++;
            SqlError err;
            List<Outcome> outs;
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && ps.Count > 0)
            {
                string sql = Values.ToText(ps[0].Value) ?? "";
                var pars = ps.Skip(2).Select(p => new Param { Name = p.Name, Value = p.Value, Type = p.Type }).ToList();
                (outs, err) = session.Run(sql, pars);
            }
            else
            {
                var pars = ps.Select(p => new Param { Name = p.Name, Value = p.Value, Type = p.Type }).ToList();
                string call = "EXEC [" + name.Replace("]", "]]") + "] " + string.Join(", ", pars.Select(p => "@" + p.Name + " = @" + p.Name));
                (outs, err) = session.Run(call, pars);
            }
            DatabaseChange(w);
            WriteOutcomes(w, outs, DONEINPROC, false);
            if (err != null) Error(w, err);
            // The RETURNSTATUS token is fixed at 0 on success and -6 on error, instead of the
            // value the procedure itself returns as in SQL Server.
            w.U8(0x79); w.I32(err == null ? 0 : -6);
            Done(w, DONEPROC, (ushort)((err != null ? ERROR : 0) | (last ? 0 : MORE)), 0, 0);
        }
        Send(w);
    }

    static readonly DateTime Day0 = new(1, 1, 1);

    static (object, SqlType) ReadValue(Reader r)
    {
        byte t = r.U8();
        switch (t)
        {
            case 0x30: return (r.U8(), new SqlType(TK.TinyInt));
            case 0x32: return (r.U8() != 0, SqlType.Bit);
            case 0x34: return ((short)r.U16(), new SqlType(TK.SmallInt));
            case 0x38: return (r.I32(), SqlType.Int);
            case 0x7F: return ((long)r.U64(), SqlType.BigInt);
            case 0x3E: return (BitConverter.Int64BitsToDouble((long)r.U64()), SqlType.Float);
            case 0x3B: return ((double)BitConverter.Int32BitsToSingle(r.I32()), SqlType.Float);
            case 0x3D: return (DateTimeValue(r, 8), SqlType.DateTime);
            case 0x3A: return (DateTimeValue(r, 4), SqlType.DateTime);
            case 0x3C: return (Money(r, 8), new SqlType(TK.Decimal, 19, 4));
            case 0x7A: return (Money(r, 4), new SqlType(TK.Decimal, 10, 4));
            case 0x1F: return (null, SqlType.Unknown);
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:
                {
                    r.U8(); // max length
                    int len = r.U8();
                    if (len == 0) return (null, t switch { 0x26 => SqlType.Int, 0x68 => SqlType.Bit, 0x6D => SqlType.Float, 0x6F => SqlType.DateTime, 0x6E => new SqlType(TK.Decimal, 19, 4), _ => SqlType.String });
                    switch (t)
                    {
                        case 0x26:
                            return len switch
                            {
                                1 => ((object)r.U8(), new SqlType(TK.TinyInt)),
                                2 => ((short)r.U16(), new SqlType(TK.SmallInt)),
                                4 => (r.I32(), SqlType.Int),
                                _ => ((long)r.U64(), SqlType.BigInt)
                            };
                        case 0x68: return (r.U8() != 0, SqlType.Bit);
                        case 0x6D: return (len == 4 ? BitConverter.Int32BitsToSingle(r.I32()) : BitConverter.Int64BitsToDouble((long)r.U64()), SqlType.Float);
                        case 0x6F: return (DateTimeValue(r, len), SqlType.DateTime);
                        case 0x6E: return (Money(r, len), new SqlType(TK.Decimal, 19, 4));
                        default: return (new Guid(r.Take(16)).ToString().ToUpperInvariant(), SqlType.String);
                    }
                }
            case 0x6A: case 0x6C:
                {
                    r.U8(); int p = r.U8(), sc = r.U8();
                    int len = r.U8();
                    var type = new SqlType(TK.Decimal, p, sc);
                    if (len == 0) return (null, type);
                    bool pos = r.U8() == 1;
                    var mag = new BigInteger(r.Take(len - 1), isUnsigned: true, isBigEndian: false);
                    decimal v = (decimal)mag / (decimal)BigInteger.Pow(10, sc);
                    return (pos ? v : -v, type);
                }
            case 0x28:
                {
                    int len = r.U8();
                    if (len == 0) return (null, SqlType.Date);
                    var b = r.Take(3);
                    return (Day0.AddDays(b[0] | b[1] << 8 | b[2] << 16), SqlType.Date);
                }
            case 0x29: case 0x2A: case 0x2B:
                {
                    int scale = r.U8();
                    int len = r.U8();
                    if (len == 0) return (null, t == 0x29 ? SqlType.String : SqlType.DateTime);
                    int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    var tb = r.Take(tl);
                    long ticks = 0;
                    for (int i = tl - 1; i >= 0; i--) ticks = ticks << 8 | tb[i];
                    for (int i = scale; i < 7; i++) ticks *= 10;
                    if (t == 0x29) return (new TimeSpan(ticks).ToString(@"hh\:mm\:ss"), SqlType.String);
                    var db = r.Take(3);
                    var dt = Day0.AddDays(db[0] | db[1] << 8 | db[2] << 16).AddTicks(ticks);
                    if (t == 0x2B) { short offMin = (short)r.U16(); dt = dt.AddMinutes(offMin); }
                    return (dt, new SqlType(TK.DateTime2));
                }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    int max = r.U16();
                    bool text = t != 0xA5 && t != 0xAD;
                    if (text) r.Take(5);
                    byte[] bytes = max == 0xFFFF ? Plp(r) : ReadUsLen(r);
                    var type = text ? SqlType.String : SqlType.Binary;
                    if (bytes == null) return (null, type);
                    if (!text) return (bytes, type);
                    return (t is 0xE7 or 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes), type);
                }
            case 0x63: case 0x23: case 0x22:
                {
                    r.I32();
                    if (t != 0x22) r.Take(5);
                    int len = r.I32();
                    if (len == -1) return (null, t == 0x22 ? SqlType.Binary : SqlType.String);
                    var bytes = r.Take(len);
                    return t switch { 0x63 => (Encoding.Unicode.GetString(bytes), SqlType.String), 0x23 => (Encoding.Latin1.GetString(bytes), SqlType.String), _ => (bytes, SqlType.Binary) };
                }
            case 0xF1:
                {
                    if (r.U8() != 0) { r.BVarchar(); r.BVarchar(); r.Take(r.U16() * 2); }
                    var bytes = Plp(r);
                    return (bytes == null ? null : Encoding.Unicode.GetString(bytes), SqlType.String);
                }
        }
        // An unknown parameter type raises IOException, which Run catches silently, so the
        // connection closes without sending an error.
        throw new IOException($"parameter type 0x{t:X2} is not supported by the stand-in");
    }

    static byte[] ReadUsLen(Reader r)
    {
        int len = r.U16();
        return len == 0xFFFF ? null : r.Take(len);
    }

    static byte[] Plp(Reader r)
    {
        ulong total = r.U64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int n = (int)r.U32();
            if (n == 0) break;
            ms.Write(r.Take(n));
        }
        return ms.ToArray();
    }

    static DateTime DateTimeValue(Reader r, int len)
    {
        if (len == 4) { int days = r.U16(); int mins = r.U16(); return Values.Base.AddDays(days).AddMinutes(mins); }
        int d = r.I32();
        uint ticks = r.U32();
        return Values.Base.AddDays(d).AddMilliseconds(Math.Round(ticks * 10 / 3.0));
    }

    static decimal Money(Reader r, int len)
    {
        long v = len == 4 ? r.I32() : ((long)r.I32() << 32) | r.U32();
        return v / 10000m;
    }

    // ---------- answers ----------

    static void Done(TokenWriter w, byte token, ushort status, ushort cmd, long count)
    {
        w.U8(token); w.U16(status); w.U16(cmd); w.U64((ulong)Math.Max(0, count));
    }

    static void Error(TokenWriter w, SqlError e)
    {
        w.Sized(0xAA, x =>
        {
            x.I32(e.Number); x.U8(1); x.U8(16);
            x.UsVarchar(e.Message);
            x.BVarchar("STANDIN"); x.BVarchar(""); x.I32(1);
        });
    }

    void WriteOutcomes(TokenWriter w, List<Outcome> outs, byte doneToken, bool lastIsFinal)
    {
        for (int i = 0; i < outs.Count; i++)
        {
            var o = outs[i];
            if (o.Set != null) WriteSet(w, o.Set);
            if (o.Error != null) Error(w, o.Error);
            ushort st = (ushort)(o.Count >= 0 ? COUNT : 0);
            if (o.Error != null) st |= ERROR;
            if (!(lastIsFinal && i == outs.Count - 1)) st |= MORE;
            Done(w, doneToken, st, o.CurCmd, o.Count);
        }
        if (lastIsFinal && outs.Count == 0) Done(w, doneToken, 0, 0, 0);
    }

    static bool Plp(ResultSet set, int i, SqlType t) =>
        t.K == TK.Binary || (t.IsString && (t.Max || set.Rows.Any(r => r[i] is string s && s.Length > 4000)));

    static void WriteSet(TokenWriter w, ResultSet set)
    {
        var plp = new bool[set.Cols.Count];
        w.U8(0x81);
        w.U16(set.Cols.Count);
        for (int i = 0; i < set.Cols.Count; i++)
        {
            var (name, t) = set.Cols[i];
            plp[i] = Plp(set, i, t);
            w.U32(0);
            // The metadata marks every column as nullable and sends user type 0, whatever the
            // column's definition. SQL Server reports each column's actual nullability.
            w.U16(0x0001);  // nullable
            switch (t.K)
            {
                case TK.TinyInt: w.U8(0x26); w.U8(1); break;
                case TK.SmallInt: w.U8(0x26); w.U8(2); break;
                case TK.Int: w.U8(0x26); w.U8(4); break;
                case TK.BigInt: w.U8(0x26); w.U8(8); break;
                case TK.Bit: w.U8(0x68); w.U8(1); break;
                case TK.Decimal: w.U8(0x6A); w.U8(17); w.U8(Math.Clamp(t.P, 1, 38)); w.U8(Math.Clamp(t.S, 0, 38)); break;
                case TK.Float: w.U8(0x6D); w.U8(8); break;
                case TK.Real: w.U8(0x6D); w.U8(4); break;
                case TK.DateTime: w.U8(0x6F); w.U8(8); break;
                case TK.Date: w.U8(0x28); break;
                case TK.DateTime2: w.U8(0x2A); w.U8(7); break;
                case TK.Binary: w.U8(0xA5); w.U16(0xFFFF); break;
                default: w.U8(0xE7); w.U16(plp[i] ? 0xFFFF : 8000); w.Bytes(Collation); break;
            }
            w.BVarchar(name ?? "");
        }
        foreach (var row in set.Rows)
        {
            w.U8(0xD1);
            for (int i = 0; i < row.Length; i++) WriteValue(w, set.Cols[i].Type, row[i], plp[i]);
        }
    }

    static void WriteValue(TokenWriter w, SqlType t, object v, bool plp)
    {
        bool nul = v == null;
        switch (t.K)
        {
            case TK.TinyInt: if (nul) w.U8(0); else { w.U8(1); w.U8((byte)v); } return;
            case TK.SmallInt: if (nul) w.U8(0); else { w.U8(2); w.U16((ushort)(short)v); } return;
            case TK.Int: if (nul) w.U8(0); else { w.U8(4); w.I32((int)v); } return;
            case TK.BigInt: if (nul) w.U8(0); else { w.U8(8); w.I64((long)v); } return;
            case TK.Bit: if (nul) w.U8(0); else { w.U8(1); w.U8((bool)v ? 1 : 0); } return;
            case TK.Float: if (nul) w.U8(0); else { w.U8(8); w.F64((double)v); } return;
            case TK.Real: if (nul) w.U8(0); else { w.U8(4); w.F32((float)v); } return;
            case TK.Decimal:
                {
                    if (nul) { w.U8(0); return; }
                    var m = (decimal)v;
                    var scaled = decimal.Truncate(Math.Abs(m) * Pow10(t.S));
                    var mag = new BigInteger(scaled).ToByteArray(isUnsigned: true);
                    w.U8(17); w.U8(m < 0 ? 0 : 1);
                    var b = new byte[16];
                    Array.Copy(mag, b, Math.Min(16, mag.Length));
                    w.Bytes(b);
                    return;
                }
            case TK.DateTime:
                {
                    if (nul) { w.U8(0); return; }
                    var d = (DateTime)v;
                    // This stub raises any earlier value to the lower limit of the datetime type
                    // before encoding it. SQL Server cannot store such a value in datetime at all.
                    if (d < new DateTime(1753, 1, 1)) d = new DateTime(1753, 1, 1);
                    w.U8(8);
                    w.I32((int)(d.Date - Values.Base).TotalDays);
                    w.U32((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
                    return;
                }
            case TK.Date:
                {
                    if (nul) { w.U8(0); return; }
                    int days = (int)(((DateTime)v).Date - Day0).TotalDays;
                    w.U8(3); w.U8(days); w.U8(days >> 8); w.U8(days >> 16);
                    return;
                }
            case TK.DateTime2:
                {
                    if (nul) { w.U8(0); return; }
                    var d = (DateTime)v;
                    long ticks = d.TimeOfDay.Ticks;
                    int days = (int)(d.Date - Day0).TotalDays;
                    w.U8(8);
                    for (int i = 0; i < 5; i++) w.U8((int)(ticks >> (8 * i)));
                    w.U8(days); w.U8(days >> 8); w.U8(days >> 16);
                    return;
                }
            case TK.Binary: WritePlp(w, (byte[])v); return;
            default:
                {
                    var bytes = nul ? null : Encoding.Unicode.GetBytes((string)v);
                    if (plp) WritePlp(w, bytes);
                    else if (nul) w.U16(0xFFFF);
                    else { w.U16(bytes.Length); w.Bytes(bytes); }
                    return;
                }
        }
    }

    static void WritePlp(TokenWriter w, byte[] b)
    {
        if (b == null) { w.U64(ulong.MaxValue); return; }
        w.U64((ulong)b.Length);
        if (b.Length > 0) { w.U32((uint)b.Length); w.Bytes(b); }
        w.U32(0);
    }

    static decimal Pow10(int n) { decimal p = 1; for (int i = 0; i < n; i++) p *= 10; return p; }
}
