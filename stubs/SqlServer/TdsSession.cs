// Stand-in for SQL Server (see Program.cs): one client connection, TDS packets in and out.
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServer;

/// <summary>
/// Serves one client connection. Run joins each TDS message and answers pre-login, login, SQL
/// batches and sp_executesql calls with replies built by Tokens and cut into packets by Send. The
/// SQLite connection opened at login serves every later message on that connection.
/// </summary>
sealed class TdsSession(TcpClient client, string dataDir)
{
    const int PacketSize = 4096;
    const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Reply = 0x04;
    const ushort SpExecuteSql = 10;
    static readonly object CreateLock = new();

    readonly NetworkStream _stream = client.GetStream();
    SqliteConnection? _db;

    public void Run()
    {
        client.NoDelay = true;
        try
        {
            while (ReadMessage() is (byte type, byte[] data))
            {
                switch (type)
                {
                    case PreLogin: Send(PreLoginReply()); break;
                    case Login7: Send(Login(data)); break;
                    case SqlBatch:
                        int headers = AllHeadersLength(data);
                        Send(Execute(Encoding.Unicode.GetString(data, headers, data.Length - headers), []));
                        break;
                    case Rpc: Send(RunRpc(data)); break;
                    // SQL Server cancels the running request here; in this stub, messages are
                    // handled one at a time, so the attention is only acknowledged.
                    case Attention: Send(new Tokens().Done(Tokens.DoneAttention, 0).ToArray()); break;
                }
            }
        }
        catch (IOException)
        {
        }
        finally
        {
            _db?.Dispose();
            client.Dispose();
        }
    }

    /// <summary>
    /// Joins the packets of one message, up to the one with the end-of-message status bit.
    /// </summary>
    (byte, byte[])? ReadMessage()
    {
        var data = new MemoryStream();
        var header = new byte[8];
        while (true)
        {
            if (!ReadExactly(header)) return null;
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(body)) return null;
            data.Write(body);
            if ((header[1] & 0x01) != 0) return (header[0], data.ToArray());
        }
    }

    bool ReadExactly(byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = _stream.Read(buffer, read, buffer.Length - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    void Send(byte[] payload)
    {
        int offset = 0;
        byte packetId = 1;
        do
        {
            int length = Math.Min(PacketSize - 8, payload.Length - offset);
            bool last = offset + length == payload.Length;
            byte[] header = [Reply, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0];
            _stream.Write(header);
            _stream.Write(payload, offset, length);
            offset += length;
        } while (offset < payload.Length);
    }

    static byte[] PreLoginReply()
    {
        // VERSION (6 bytes at 11) and ENCRYPTION (1 byte at 17: not supported), then the terminator.
        return [0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 0x02];
    }

    byte[] Login(byte[] login)
    {
        int offset = BitConverter.ToUInt16(login, 68), length = BitConverter.ToUInt16(login, 70);
        string database = Encoding.Unicode.GetString(login, offset, length * 2);
        try
        {
            _db = Open(string.IsNullOrEmpty(database) ? "master" : database);
        }
        catch (Exception ex)
        {
            return ErrorReply(ex.Message);
        }
        return new Tokens().CollationChange().LoginAck().Done(0, 0).ToArray();
    }

    SqliteConnection Open(string database)
    {
        string file = Path.Combine(dataDir, database + ".db");
        string script = Path.Combine(dataDir, database + ".sql");
        lock (CreateLock)
        {
            bool create = !File.Exists(file) && File.Exists(script);
            var db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
            db.Open();
            if (!create) return db;
            var runner = new SqlRunner(db);
            runner.Run(File.ReadAllText(script), []);
            if (runner.Failure == null) return db;
            db.Dispose();
            File.Delete(file);
            throw new InvalidOperationException($"{script}: {runner.Failure}");
        }
    }

    byte[] Execute(string sql, IReadOnlyList<(string Name, object? Value)> parameters)
    {
        if (_db == null) return ErrorReply("Not logged in.");
        return new SqlRunner(_db).Run(sql, parameters).ToArray();
    }

    /// <summary>
    /// sp_executesql: @stmt, @params (the declarations, not needed here), then the parameters.
    /// </summary>
    byte[] RunRpc(byte[] data)
    {
        var reader = new ParamReader(data, AllHeadersLength(data));
        ushort nameLength = reader.UInt16();
        // SQL Server runs any procedure named or numbered in an RPC; here every call other than
        // sp_executesql by its number gets an error reply.
        if (nameLength != 0xFFFF || reader.UInt16() != SpExecuteSql)
            return ErrorReply("Only sp_executesql is supported.");
        reader.UInt16();
        var parameters = new List<(string Name, object? Value)>();
        try
        {
            while (!reader.AtEnd) parameters.Add(reader.Parameter());
        }
        catch (NotSupportedException ex)
        {
            return ErrorReply(ex.Message);
        }
        return Execute(parameters[0].Value as string ?? string.Empty, parameters.Skip(2).ToList());
    }

    static byte[] ErrorReply(string message) => new Tokens().Error(message).Done(Tokens.DoneError, 0).ToArray();

    static int AllHeadersLength(byte[] data) => BitConverter.ToInt32(data, 0);

    /// <summary>
    /// Reads RPC parameters: a name, a status byte, the type info, then the value.
    /// </summary>
    sealed class ParamReader(byte[] data, int position)
    {
        int _pos = position;

        public bool AtEnd => _pos >= data.Length;

        public ushort UInt16() { _pos += 2; return BitConverter.ToUInt16(data, _pos - 2); }

        int Int32() { _pos += 4; return BitConverter.ToInt32(data, _pos - 4); }

        byte[] Bytes(int count) { _pos += count; return data[(_pos - count).._pos]; }

        public (string, object?) Parameter()
        {
            string name = Encoding.Unicode.GetString(Bytes(data[_pos++] * 2));
            _pos++;
            byte type = data[_pos++];
            switch (type)
            {
                case 0xE7: // NVARCHAR
                case 0xA5: // VARBINARY
                    ushort maxLength = UInt16();
                    if (type == 0xE7) _pos += 5;
                    byte[]? bytes = maxLength == 0xFFFF ? Plp() : Sized(UInt16(), 0xFFFF);
                    return (name, bytes == null ? null : type == 0xE7 ? Encoding.Unicode.GetString(bytes) : bytes);
                case 0x63: // NTEXT
                    _pos += 4 + 5;
                    byte[]? text = Sized(Int32(), -1);
                    return (name, text == null ? null : Encoding.Unicode.GetString(text));
                case 0x26: // INTN
                case 0x6D: // FLTN
                case 0x68: // BITN
                case 0x6F: // DATETIMN
                    _pos++;
                    byte[] value = Bytes(data[_pos++]);
                    return (name, value.Length == 0 ? null : Fixed(type, value));
                default:
                    throw new NotSupportedException($"Parameter {name}: TDS type 0x{type:X2} is not supported.");
            }
        }

        byte[]? Sized(int length, int nullLength) => length == nullLength ? null : Bytes(length);

        byte[]? Plp()
        {
            if (BitConverter.ToUInt64(data, _pos) == ulong.MaxValue) { _pos += 8; return null; }
            _pos += 8;
            var bytes = new MemoryStream();
            for (int chunk = Int32(); chunk != 0; chunk = Int32()) bytes.Write(Bytes(chunk));
            return bytes.ToArray();
        }

        static object Fixed(byte type, byte[] value)
        {
            switch (type)
            {
                case 0x26:
                    return value.Length switch { 1 => value[0], 2 => BitConverter.ToInt16(value), 4 => BitConverter.ToInt32(value), _ => BitConverter.ToInt64(value) };
                case 0x6D:
                    return value.Length == 4 ? BitConverter.ToSingle(value) : BitConverter.ToDouble(value);
                case 0x68:
                    return value[0] != 0;
                default:
                    DateTime date = value.Length == 4
                        ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(value)).AddMinutes(BitConverter.ToUInt16(value, 2))
                        : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(value)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(value, 4) * 10 / 3.0));
                    // DATETIME parameters reach SQLite as text with whole seconds, where SQL
                    // Server keeps a datetime value.
                    return date.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
    }
}
