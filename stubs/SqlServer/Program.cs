/*
 * Stand-in for Microsoft SQL Server, which can't be had on these machines. The program reaches it
 * through its own System.Data.SqlClient and connection settings: it speaks the part of TDS 7.4
 * that SqlClient uses (PRELOGIN without encryption, LOGIN7, SQL batches, RPC, transaction
 * requests, attention) and hands the SQL to SQLite, after mapping the little T-SQL the program
 * sends (see Database.cs). The tables are in schema.sql and the stored procedures in
 * procedures.sql, beside this file.
 *
 *   dotnet SqlServerStub.dll [--port 1433] [--data DIR] [--user sa] [--password pos123] [--database talrorex5]
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStub;

/// <summary>
/// Listens on the loopback address only and serves each client on its own background thread against
/// one shared SQLite database. Unlike SQL Server, which accepts any configured login and any
/// existing database, it admits just the one user, password and database name from the settings.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        var settings = new Dictionary<string, string>
        {
            ["port"] = "1433", ["data"] = "data", ["user"] = "sa", ["password"] = "pos123", ["database"] = "talrorex5",
        };
        for (int i = 0; i + 1 < args.Length; i += 2) settings[args[i].TrimStart('-')] = args[i + 1];
        Directory.CreateDirectory(settings["data"]);
        var database = new Database(Path.Combine(settings["data"], settings["database"] + ".db"), AppContext.BaseDirectory);
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(settings["port"]));
        listener.Start();
        Console.WriteLine("SqlServerStub listening on 127.0.0.1:" + settings["port"]);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, settings, database).Run()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>One client connection: login, then requests until the client goes away.</summary>
public sealed class Session(TcpClient client, Dictionary<string, string> settings, Database database)
{
    private static long _nextTransaction;
    private readonly TdsStream _tds = new(client.GetStream());
    private Connection? _db;
    private byte[] _transaction = [];

    public void Run()
    {
        try
        {
            using (client)
            {
                while (_tds.ReadMessage() is { } message)
                {
                    // A pooled connection taken again starts afresh: what it left open is rolled back.
                    if ((message.Status & 0x08) != 0) _db?.Execute("ROLLBACK");
                    byte[] reply;
                    try
                    {
                        reply = Handle(message.Type, message.Data);
                    }
                    catch (Exception ex) when (ex is not IOException)
                    {
                        var w = new TokenWriter();
                        // Every failure goes out as error 50000 with severity 16, where SQL Server
                        // would send the failure's own error number and severity.
                        w.Message(true, 50000, 16, ex.Message);
                        w.Done(0xFD, TokenWriter.DoneError, 0);
                        reply = w.ToArray();
                    }
                    _tds.WriteMessage(0x04, reply);
                }
            }
        }
        catch (Exception ex) when (ex is IOException or SocketException or ObjectDisposedException)
        {
        }
        finally
        {
            _db?.Dispose();
        }
    }

    private byte[] Handle(byte type, byte[] data)
    {
        var w = new TokenWriter();
        switch (type)
        {
            case 0x12: return PreLogin();
            case 0x10: Login(w, new TdsReader(data)); break;
            // Attention is answered at once with a DONE carrying the attention flag, unlike SQL
            // Server. Each request here runs to its end before the next message is read, so
            // nothing running is cancelled.
            case 0x06: w.Done(0xFD, TokenWriter.DoneAttn, 0); break;
            case 0x01:
                {
                    var r = new TdsReader(data);
                    r.SkipAllHeaders();
                    Run(w, 0xFD, () => _db!.Batch(w, r.RestAsUnicode()));
                    break;
                }
            case 0x03: Rpc(w, new TdsReader(data)); break;
            case 0x0E: Transaction(w, new TdsReader(data)); break;
            default: w.Message(true, 40000, 16, "unsupported request type " + type); w.Done(0xFD, TokenWriter.DoneError, 0); break;
        }
        return w.ToArray();
    }

    /// <summary>Runs a request, turning a failure into an ERROR token and closing with a DONE of the given kind.</summary>
    private void Run(TokenWriter w, byte doneToken, Func<long> body)
    {
        try
        {
            long rows = body();
            w.Done(doneToken, rows >= 0 && doneToken == 0xFD ? TokenWriter.DoneCount : (ushort)0, Math.Max(rows, 0));
        }
        catch (Exception ex)
        {
            w.Message(true, 50000, 16, ex.InnerException?.Message ?? ex.Message);
            w.Done(doneToken, TokenWriter.DoneError, 0);
        }
    }

    private static byte[] PreLogin()
    {
        // VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID, MARS, terminator.
        var options = new (byte Token, byte[] Value)[]
        {
            (0, [11, 0, 0, 0, 0, 0]), (1, [2]), (2, [0]), (3, [0, 0, 0, 0]), (4, [0]),
        };
        var ms = new MemoryStream();
        int offset = options.Length * 5 + 1;
        foreach (var (token, value) in options)
        {
            ms.WriteByte(token);
            ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
            ms.WriteByte((byte)(value.Length >> 8)); ms.WriteByte((byte)value.Length);
            offset += value.Length;
        }
        ms.WriteByte(0xFF);
        foreach (var (_, value) in options) ms.Write(value);
        return ms.ToArray();
    }

    private void Login(TokenWriter w, TdsReader r)
    {
        r.Pos = 8;
        int packetSize = r.Int();
        string Field(int at, bool password = false)
        {
            r.Pos = at;
            int offset = r.UShort(), length = r.UShort();
            r.Pos = offset;
            var bytes = r.Bytes(length * 2);
            if (password)
                for (int i = 0; i < bytes.Length; i++)
                {
                    int b = bytes[i] ^ 0xA5;
                    bytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
                }
            return Encoding.Unicode.GetString(bytes);
        }
        string user = Field(40), password = Field(44, true), db = Field(68);
        if (db == "") db = settings["database"];
        if (user != settings["user"] || password != settings["password"])
        {
            w.Message(true, 18456, 14, "Login failed for user '" + user + "'.");
            w.Done(0xFD, TokenWriter.DoneError, 0);
            return;
        }
        if (!db.Equals(settings["database"], StringComparison.OrdinalIgnoreCase))
        {
            w.Message(true, 4060, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed.");
            w.Done(0xFD, TokenWriter.DoneError, 0);
            return;
        }
        _db = database.Open();
        _tds.PacketSize = Math.Clamp(packetSize, 512, 32767);
        w.EnvChange(1, db, "master");
        w.Message(false, 5701, 0, "Changed database context to '" + db + "'.");
        w.EnvChangeBytes(7, TokenWriter.Collation, []);
        w.EnvChange(2, "us_english", "");
        w.LoginAck();
        w.EnvChange(4, _tds.PacketSize.ToString(), "4096");
        w.Done(0xFD, 0, 0);
    }

    private void Rpc(TokenWriter w, TdsReader r)
    {
        r.SkipAllHeaders();
        ushort nameLength = r.UShort();
        // Of the procedure IDs a client may send in place of a name, only 10 (sp_executesql) is
        // known here; any other ID gets the name "?".
        string name = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Unicode(nameLength);
        r.UShort();
        var parameters = new List<Parameter>();
        while (!r.End && r.Data(r.Pos) is not (0xFF or 0x80))
        {
            string pname = r.BVarChar();
            byte status = r.Byte();
            parameters.Add(new Parameter(pname, r.TypedValue(), (status & 1) != 0));
        }
        Run(w, 0xFE, () =>
        {
            long rows;
            if (name.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                string sql = (string)parameters[0].Value!;
                rows = _db!.Batch(w, sql, parameters.Skip(2).ToList(), inProc: true);
            }
            else
            {
                rows = _db!.Call(w, name, parameters, inProc: true);
            }
            w.ReturnStatus(0);
            ushort ordinal = 0;
            foreach (var p in parameters)
            {
                if (p.Output) w.ReturnValue(ordinal, p.Name, p.Value);
                ordinal++;
            }
            return rows;
        });
    }

    private void Transaction(TokenWriter w, TdsReader r)
    {
        r.SkipAllHeaders();
        ushort request = r.UShort();
        Run(w, 0xFD, () =>
        {
            switch (request)
            {
                case 5:
                    _db!.Execute("BEGIN IMMEDIATE");
                    _transaction = BitConverter.GetBytes(Interlocked.Increment(ref _nextTransaction));
                    w.EnvChangeBytes(8, _transaction, []);
                    break;
                case 7:
                    _db!.Execute("COMMIT");
                    w.EnvChangeBytes(9, [], _transaction);
                    break;
                case 8:
                    _db!.Execute("ROLLBACK");
                    w.EnvChangeBytes(10, [], _transaction);
                    break;
                // Transaction requests other than begin (5), commit (7) and rollback (8) give an
                // error here.
                default: throw new NotSupportedException("transaction request " + request);
            }
            return -1;
        });
    }
}

public sealed class Parameter(string name, object? value, bool output)
{
    public string Name = name;
    public object? Value = value;
    public bool Output = output;
}
