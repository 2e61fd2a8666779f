// Stand-in for SQL Server (see Program.cs): the TDS tokens of a reply.
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServer;

/// <summary>
/// Builds one reply in a memory buffer. Done, Error, CollationChange and LoginAck append a token
/// and return this for chaining, and ResultSet appends a whole result set. EndBatch clears the
/// "more" bit of the last DONE, whose position _lastDone remembers, and ToArray hands the bytes to
/// TdsSession.Send.
/// </summary>
sealed class Tokens
{
    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];

    enum Kind { Bit, TinyInt, SmallInt, Int, BigInt, Float, DateTime, Binary, Text }

    readonly MemoryStream _buffer = new();
    readonly BinaryWriter _out;
    long _lastDone = -1;

    public Tokens() => _out = new BinaryWriter(_buffer, Encoding.Unicode);

    public byte[] ToArray() => _buffer.ToArray();

    public Tokens Done(ushort status, long rowCount)
    {
        _out.Write((byte)0xFD);
        _lastDone = _buffer.Position;
        _out.Write(status);
        _out.Write((ushort)0);
        _out.Write(rowCount);
        return this;
    }

    /// <summary>
    /// The last statement's DONE closes the reply: it loses its "more" bit.
    /// </summary>
    public void EndBatch()
    {
        if (_lastDone < 0) Done(0, 0);
        else _buffer.GetBuffer()[_lastDone] &= unchecked((byte)~DoneMore);
    }

    public Tokens Error(string message)
    {
        byte[] server = Encoding.Unicode.GetBytes("SqlServer");
        _out.Write((byte)0xAA);
        _out.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length + 1 + 4));
        // Every error gets number 50000, state 1, severity 16 and server name "SqlServer",
        // whatever SQLite reported. SQL Server gives each error its own number and severity.
        _out.Write(50000);
        _out.Write((byte)1);
        _out.Write((byte)16);
        _out.Write((ushort)message.Length);
        _out.Write(Encoding.Unicode.GetBytes(message));
        _out.Write((byte)(server.Length / 2));
        _out.Write(server);
        _out.Write((byte)0);
        _out.Write(1);
        return this;
    }

    public Tokens CollationChange()
    {
        _out.Write((byte)0xE3);
        _out.Write((ushort)(1 + 1 + Collation.Length + 1));
        _out.Write((byte)7);
        _out.Write((byte)Collation.Length);
        _out.Write(Collation);
        _out.Write((byte)0);
        return this;
    }

    public Tokens LoginAck()
    {
        byte[] name = Encoding.Unicode.GetBytes("SqlServer stand-in");
        _out.Write((byte)0xAD);
        _out.Write((ushort)(1 + 4 + 1 + name.Length + 4));
        _out.Write((byte)1);
        _out.Write([0x74, 0x00, 0x00, 0x04]);
        _out.Write((byte)(name.Length / 2));
        _out.Write(name);
        _out.Write([16, 0, 0, 0]);
        return this;
    }

    /// <summary>
    /// COLMETADATA, the rows, then DONE with the row count. A column's type comes from its declared
    /// type, else from its first value that is not null.
    /// </summary>
    public void ResultSet(SqliteDataReader reader)
    {
        int count = reader.FieldCount;
        var kinds = new Kind?[count];
        var rows = new List<object?[]>();
        while (reader.Read())
        {
            var row = new object?[count];
            for (int i = 0; i < count; i++)
            {
                row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                if (row[i] != null) kinds[i] ??= FromDeclared(reader.GetDataTypeName(i)) ?? FromValue(row[i]!);
            }
            rows.Add(row);
        }
        var columns = new (Kind Kind, bool Long)[count];
        for (int i = 0; i < count; i++)
        {
            // SQLite names an expression's type after its value, and a null one "BLOB".
            string? name = kinds[i] == null ? TypeName(reader, i) : null;
            Kind kind = kinds[i] ?? (name == "BLOB" ? null : FromDeclared(name)) ?? Kind.Text;
            columns[i] = (kind, rows.Any(r => r[i] != null && Bytes(kind, r[i]!).Length > 8000));
        }

        _out.Write((byte)0x81);
        _out.Write((ushort)count);
        for (int i = 0; i < count; i++)
        {
            _out.Write(0);
            _out.Write((ushort)0x0001);
            WriteTypeInfo(columns[i].Kind, columns[i].Long);
            _out.Write((byte)reader.GetName(i).Length);
            _out.Write(Encoding.Unicode.GetBytes(reader.GetName(i)));
        }
        foreach (object?[] row in rows)
        {
            _out.Write((byte)0xD1);
            for (int i = 0; i < count; i++) WriteValue(columns[i].Kind, columns[i].Long, row[i]);
        }
        Done(DoneMore | DoneCount, rows.Count);
    }

    static string? TypeName(SqliteDataReader reader, int i)
    {
        try
        {
            return reader.GetDataTypeName(i);
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }

    static Kind? FromDeclared(string? declared)
    {
        string type = (declared ?? string.Empty).ToUpperInvariant();
        if (type == "BIT") return Kind.Bit;
        if (type.Contains("TINYINT")) return Kind.TinyInt;
        if (type.Contains("SMALLINT")) return Kind.SmallInt;
        if (type.Contains("BIGINT") || type == "INTEGER") return Kind.BigInt;
        if (type.Contains("INT")) return Kind.Int;
        if (new[] { "FLOAT", "REAL", "DOUBLE", "DECIMAL", "NUMERIC", "MONEY" }.Any(type.Contains)) return Kind.Float;
        if (type.Contains("DATE")) return Kind.DateTime;
        if (new[] { "BINARY", "IMAGE", "BLOB" }.Any(type.Contains)) return Kind.Binary;
        if (new[] { "CHAR", "TEXT", "CLOB" }.Any(type.Contains)) return Kind.Text;
        return null;
    }

    static Kind FromValue(object value) => value switch
    {
        long => Kind.BigInt,
        double => Kind.Float,
        byte[] => Kind.Binary,
        _ => Kind.Text,
    };

    void WriteTypeInfo(Kind kind, bool isLong)
    {
        switch (kind)
        {
            case Kind.Bit: _out.Write([0x68, 1]); break;
            case Kind.TinyInt: _out.Write([0x26, 1]); break;
            case Kind.SmallInt: _out.Write([0x26, 2]); break;
            case Kind.Int: _out.Write([0x26, 4]); break;
            case Kind.BigInt: _out.Write([0x26, 8]); break;
            case Kind.Float: _out.Write([0x6D, 8]); break;
            case Kind.DateTime: _out.Write([0x6F, 8]); break;
            default:
                _out.Write(kind == Kind.Text ? (byte)0xE7 : (byte)0xA5);
                _out.Write(isLong ? (ushort)0xFFFF : (ushort)8000);
                if (kind == Kind.Text) _out.Write(Collation);
                break;
        }
    }

    void WriteValue(Kind kind, bool isLong, object? value)
    {
        if (kind is Kind.Text or Kind.Binary)
        {
            byte[]? bytes = value == null ? null : Bytes(kind, value);
            if (!isLong)
            {
                _out.Write(bytes == null ? (ushort)0xFFFF : (ushort)bytes.Length);
                if (bytes != null) _out.Write(bytes);
            }
            else if (bytes == null) _out.Write(ulong.MaxValue);
            else
            {
                // PLP: the total length, one chunk, then the zero-length terminator.
                _out.Write((ulong)bytes.Length);
                if (bytes.Length > 0)
                {
                    _out.Write(bytes.Length);
                    _out.Write(bytes);
                }
                _out.Write(0);
            }
            return;
        }
        if (value == null)
        {
            _out.Write((byte)0);
            return;
        }
        var culture = CultureInfo.InvariantCulture;
        switch (kind)
        {
            case Kind.Bit: _out.Write((byte)1); _out.Write(Convert.ToBoolean(value, culture)); break;
            case Kind.TinyInt: _out.Write((byte)1); _out.Write(Convert.ToByte(value, culture)); break;
            case Kind.SmallInt: _out.Write((byte)2); _out.Write(Convert.ToInt16(value, culture)); break;
            case Kind.Int: _out.Write((byte)4); _out.Write(Convert.ToInt32(value, culture)); break;
            case Kind.BigInt: _out.Write((byte)8); _out.Write(Convert.ToInt64(value, culture)); break;
            case Kind.Float: _out.Write((byte)8); _out.Write(Convert.ToDouble(value, culture)); break;
            case Kind.DateTime:
                DateTime date = DateTime.Parse(Convert.ToString(value, culture)!, culture);
                _out.Write((byte)8);
                _out.Write((int)(date.Date - new DateTime(1900, 1, 1)).TotalDays);
                _out.Write((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 3 / 10));
                break;
        }
    }

    static byte[] Bytes(Kind kind, object value) => kind == Kind.Binary && value is byte[] bytes
        ? bytes
        : Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)!);
}
