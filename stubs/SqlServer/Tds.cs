/*
 * Part of the SQL Server stand-in (stubs/SqlServer): the pieces of MS-TDS 7.4 that the program's
 * SqlClient uses. Packets in and out, the tokens the server sends, and reading the typed
 * parameter values of RPC requests.
 */
using System.Net.Sockets;
using System.Text;

namespace SqlServerStub;

/// <summary>A result column: its TDS type is chosen from the values it holds.</summary>
public enum ColumnKind { NVarChar, NVarCharMax, BigInt, Decimal, DateTime }

public sealed class Column
{
    public string Name = "";
    public ColumnKind Kind;
    public byte Scale;
}

/// <summary>Reads whole TDS messages (one or more packets) and writes token streams as packets.</summary>
public sealed class TdsStream(NetworkStream stream)
{
    public int PacketSize = 4096;
    private byte _packetId;

    /// <summary>Reads one message; Status is its first packet's status (0x08: reset the connection first).</summary>
    public (byte Type, byte Status, byte[] Data)? ReadMessage()
    {
        var data = new MemoryStream();
        var header = new byte[8];
        int status = -1;
        while (true)
        {
            if (!ReadExact(header)) return null;
            int length = (header[2] << 8) | header[3];
            var payload = new byte[length - 8];
            if (!ReadExact(payload)) return null;
            data.Write(payload);
            if (status < 0) status = header[1];
            if ((header[1] & 0x01) != 0) return (header[0], (byte)status, data.ToArray());
        }
    }

    private bool ReadExact(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    public void WriteMessage(byte type, byte[] data)
    {
        int max = PacketSize - 8, offset = 0;
        do
        {
            int count = Math.Min(max, data.Length - offset);
            bool last = offset + count >= data.Length;
            var packet = new byte[count + 8];
            packet[0] = type;
            packet[1] = (byte)(last ? 1 : 0);
            packet[2] = (byte)((count + 8) >> 8);
            packet[3] = (byte)(count + 8);
            packet[5] = 0x33;
            packet[6] = ++_packetId;
            Array.Copy(data, offset, packet, 8, count);
            stream.Write(packet);
            offset += count;
        } while (offset < data.Length);
        stream.Flush();
    }
}

/// <summary>Writes the server's tokens.</summary>
public sealed class TokenWriter
{
    public const ushort DoneMore = 0x1, DoneError = 0x2, DoneCount = 0x10, DoneAttn = 0x20;
    // Chinese_PRC_CI_AS: LCID 0x0804, code page 936.
    public static readonly byte[] Collation = [0x04, 0x08, 0xD0, 0x00, 0x00];
    private readonly MemoryStream _ms = new();
    private readonly BinaryWriter _w;

    public TokenWriter() { _w = new BinaryWriter(_ms, Encoding.Unicode); }

    public byte[] ToArray() => _ms.ToArray();

    private void BVarChar(string s) { _w.Write((byte)s.Length); _w.Write(Encoding.Unicode.GetBytes(s)); }

    private void UsVarChar(string s) { _w.Write((ushort)s.Length); _w.Write(Encoding.Unicode.GetBytes(s)); }

    private void WithLength(byte token, Action body)
    {
        _w.Write(token);
        long at = _ms.Position;
        _w.Write((ushort)0);
        body();
        long end = _ms.Position;
        _ms.Position = at;
        _w.Write((ushort)(end - at - 2));
        _ms.Position = end;
    }

    public void EnvChange(byte type, string newValue, string oldValue) =>
        WithLength(0xE3, () => { _w.Write(type); BVarChar(newValue); BVarChar(oldValue); });

    public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue) =>
        WithLength(0xE3, () => { _w.Write(type); _w.Write((byte)newValue.Length); _w.Write(newValue); _w.Write((byte)oldValue.Length); _w.Write(oldValue); });

    public void LoginAck() => WithLength(0xAD, () =>
    {
        _w.Write((byte)1);
        _w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        BVarChar("SqlServerStub");
        _w.Write(new byte[] { 11, 0, 0, 0 });
    });

    public void Message(bool error, int number, byte severity, string text, string proc = "") =>
        WithLength(error ? (byte)0xAA : (byte)0xAB, () =>
        {
            _w.Write(number);
            _w.Write((byte)1);
            _w.Write(severity);
            UsVarChar(text);
            BVarChar("SqlServerStub");
            BVarChar(proc);
            _w.Write(1);
        });

    /// <summary>DONE, DONEPROC or DONEINPROC; SqlClient counts rows only where curCmd is not SELECT (0xC1).</summary>
    public void Done(byte token, ushort status, long rows, ushort curCmd = 0xC3)
    {
        _w.Write(token);
        _w.Write(status);
        _w.Write(curCmd);
        _w.Write(rows);
    }

    public void ReturnStatus(int value) { _w.Write((byte)0x79); _w.Write(value); }

    public void ReturnValue(ushort ordinal, string name, object? value)
    {
        var column = new Column { Name = name, Kind = ColumnKind.NVarChar };
        _w.Write((byte)0xAC);
        _w.Write(ordinal);
        BVarChar(name);
        _w.Write((byte)1);
        _w.Write(0);
        _w.Write((ushort)1);
        TypeInfo(column);
        // Output parameters are always sent back as nvarchar text in the invariant culture,
        // whatever type the client declared, unlike SQL Server, which returns the declared type.
        Value(column, value == null || value is DBNull ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
    }

    public void ColMetadata(IList<Column> columns)
    {
        _w.Write((byte)0x81);
        _w.Write((ushort)columns.Count);
        foreach (var c in columns)
        {
            _w.Write(0);
            _w.Write((ushort)1);
            TypeInfo(c);
            BVarChar(c.Name);
        }
    }

    private void TypeInfo(Column c)
    {
        switch (c.Kind)
        {
            case ColumnKind.BigInt: _w.Write((byte)0x26); _w.Write((byte)8); break;
            case ColumnKind.Decimal: _w.Write((byte)0x6A); _w.Write((byte)17); _w.Write((byte)38); _w.Write(c.Scale); break;
            case ColumnKind.DateTime: _w.Write((byte)0x6F); _w.Write((byte)8); break;
            default:
                _w.Write((byte)0xE7);
                _w.Write(c.Kind == ColumnKind.NVarCharMax ? (ushort)0xFFFF : (ushort)8000);
                _w.Write(Collation);
                break;
        }
    }

    public void Row(IList<Column> columns, object?[] values)
    {
        _w.Write((byte)0xD1);
        for (int i = 0; i < columns.Count; i++) Value(columns[i], values[i]);
    }

    private void Value(Column c, object? v)
    {
        switch (c.Kind)
        {
            case ColumnKind.BigInt:
                if (v == null) _w.Write((byte)0); else { _w.Write((byte)8); _w.Write(Convert.ToInt64(v)); }
                break;
            case ColumnKind.Decimal:
                if (v == null) { _w.Write((byte)0); break; }
                decimal d = Math.Round(Convert.ToDecimal(v), c.Scale, MidpointRounding.AwayFromZero);
                decimal scaled = decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, c.Scale));
                int[] bits = decimal.GetBits(scaled);
                _w.Write((byte)17);
                _w.Write((byte)(d < 0 ? 0 : 1));
                _w.Write(bits[0]); _w.Write(bits[1]); _w.Write(bits[2]); _w.Write(0);
                break;
            case ColumnKind.DateTime:
                if (v == null) { _w.Write((byte)0); break; }
                var t = (DateTime)v;
                _w.Write((byte)8);
                _w.Write((int)(t.Date - new DateTime(1900, 1, 1)).TotalDays);
                _w.Write((uint)Math.Min(25919999, Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3)));
                break;
            case ColumnKind.NVarCharMax:
                if (v == null) { _w.Write(ulong.MaxValue); break; }
                var big = Encoding.Unicode.GetBytes((string)v);
                _w.Write((ulong)big.Length);
                if (big.Length > 0) { _w.Write(big.Length); _w.Write(big); }
                _w.Write(0);
                break;
            default:
                if (v == null) { _w.Write((ushort)0xFFFF); break; }
                var bytes = Encoding.Unicode.GetBytes((string)v);
                _w.Write((ushort)bytes.Length);
                _w.Write(bytes);
                break;
        }
    }
}

/// <summary>Reads the request side: strings, the ALL_HEADERS block and typed values.</summary>
public sealed class TdsReader(byte[] data)
{
    public int Pos;
    static TdsReader() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }

    public bool End => Pos >= data.Length;
    public byte Data(int at) => data[at];
    public byte Byte() => data[Pos++];
    public ushort UShort() { var v = BitConverter.ToUInt16(data, Pos); Pos += 2; return v; }
    public int Int() { var v = BitConverter.ToInt32(data, Pos); Pos += 4; return v; }
    public long Long() { var v = BitConverter.ToInt64(data, Pos); Pos += 8; return v; }
    public byte[] Bytes(int n) { var v = data.AsSpan(Pos, n).ToArray(); Pos += n; return v; }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string BVarChar() => Unicode(Byte());
    public void SkipAllHeaders() { if (data.Length >= 4) Pos += BitConverter.ToInt32(data, 0); }
    public string RestAsUnicode() => Encoding.Unicode.GetString(data, Pos, data.Length - Pos);

    /// <summary>Reads one TYPE_INFO and the value that follows it, as a value SQLite takes.</summary>
    public object? TypedValue()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x30: return (long)Byte();
            case 0x32: return (long)Byte();
            case 0x34: return (long)(short)UShort();
            case 0x38: return (long)Int();
            case 0x7F: return Long();
            case 0x3E: return BitConverter.Int64BitsToDouble(Long());
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                {
                    Byte();
                    int len = Byte();
                    if (len == 0) return null;
                    var b = Bytes(len);
                    return type switch
                    {
                        0x26 or 0x68 => len switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) },
                        0x6D => len == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b),
                        0x6E => (double)(len == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b) << 32) | BitConverter.ToUInt32(b, 4)) / 10000,
                        0x6F => Text(len == 4
                            ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
                            : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(BitConverter.ToUInt32(b, 4) / 0.3)),
                        _ => new Guid(b).ToString(),
                    };
                }
            case 0x6A: case 0x6C:
                {
                    Byte(); Byte();
                    byte scale = Byte();
                    int len = Byte();
                    if (len == 0) return null;
                    byte sign = Byte();
                    var m = new byte[16];
                    Array.Copy(Bytes(len - 1), m, len - 1);
                    var d = new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), sign == 0, scale);
                    return (double)d;
                }
            case 0x28: { int len = Byte(); return len == 0 ? null : Text(Date(Bytes(3))); }
            case 0x29: case 0x2A: case 0x2B:
                {
                    byte scale = Byte();
                    int len = Byte();
                    if (len == 0) return null;
                    var b = Bytes(len);
                    int timeLen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    var tb = new byte[8];
                    Array.Copy(b, tb, timeLen);
                    var time = TimeSpan.FromTicks(BitConverter.ToInt64(tb) * (long)Math.Pow(10, 7 - scale));
                    if (type == 0x29) return time.ToString();
                    return Text(Date(b.AsSpan(timeLen, 3).ToArray()).Add(time));
                }
            case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    ushort max = UShort();
                    Encoding enc = Encoding.Unicode;
                    if (type is 0xA7 or 0xAF)
                    {
                        var coll = Bytes(5);
                        int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
                        // Only LCID 0x0804 maps to code page 936; any other collation is read as
                        // code page 1252, where SQL Server would use that collation's own code
                        // page.
                        enc = Encoding.GetEncoding(lcid == 0x0804 ? 936 : 1252);
                    }
                    else if (type is 0xE7 or 0xEF) Bytes(5);
                    byte[]? raw;
                    if (max == 0xFFFF) raw = Plp();
                    else { ushort len = UShort(); raw = len == 0xFFFF ? null : Bytes(len); }
                    if (raw == null) return null;
                    return type is 0xA5 or 0xAD ? raw : enc.GetString(raw);
                }
            default:
                // Types not listed here, such as xml, sql_variant or table-valued parameters, are
                // refused with an error.
                throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }
    }

    private byte[]? Plp()
    {
        ulong total = (ulong)Long();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        for (int len = Int(); len != 0; len = Int()) ms.Write(Bytes(len));
        return ms.ToArray();
    }

    private static DateTime Date(byte[] b) => new DateTime(1, 1, 1).AddDays(b[0] | (b[1] << 8) | (b[2] << 16));

    public static string Text(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss.fff");
}
