// Stand-in for Microsoft SQL Server, which cannot be had here; it is not SQL Server. It speaks as
// much of SQL Server's wire protocol (TDS 7.4) as ConHist's System.Data.SqlClient uses: prelogin
// (no encryption), login (any user and password are taken) and RPC calls of stored procedures. Each
// call goes to the MariaDB procedure of the same name, parameters by name; its result sets come back
// as rows, its output parameters as RETURNVALUE tokens, and a MariaDB error as a SQL Server error.
// Settings (environment): SQLSERVER_STANDIN_ENDPOINT, where it listens (default 127.0.0.1:1433), and
// SQLSERVER_STANDIN_MARIADB, its MariaDB connection string (default: the ConHist database on this
// machine, as db/start creates it).
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

var endpoint = IPEndPoint.Parse(Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_ENDPOINT") ?? "127.0.0.1:1433");
var mariaDb = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_MARIADB")
    ?? "Server=127.0.0.1;Port=3306;Database=ConHist;User ID=conhist;Password=conhist";

var listener = new TcpListener(endpoint);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on {endpoint}, calls go to MariaDB");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new TdsSession(client, mariaDb).Run());
}

/// <summary>One client connection: reads TDS messages and answers each in turn.</summary>
sealed class TdsSession(TcpClient client, string mariaDb)
{
    const byte PreLogin = 0x12, Login7 = 0x10, Rpc = 0x03, Attention = 0x06, TabularResult = 0x04;
    const byte IntN = 0x26, DateTimeN = 0x6F, NVarChar = 0xE7;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    const int PacketSize = 4096;
    // SQL_Latin1_General_CP1_CI_AS, sent with the login and with every NVARCHAR column.
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    readonly NetworkStream stream = client.GetStream();

    public void Run()
    {
        using (client)
        {
            try
            {
                while (ReadMessage(out byte type, out byte[] data))
                {
                    switch (type)
                    {
                        case PreLogin: Send(PreLoginResponse()); break;
                        case Login7: Send(LoginResponse(data)); break;
                        case Rpc: Send(RpcResponse(data)); break;
                        case Attention: Send(Tokens(w => Done(w, 0xFD, DoneAttention, 0))); break;
                        default:
                            Send(Tokens(w =>
                            {
                                Error(w, 50000, "The SQL Server stand-in takes only stored-procedure calls (RPC)");
                                Done(w, 0xFD, DoneError, 0);
                            }));
                            break;
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
        }
    }

    // A message is one or more packets; the last has status bit 1 (end of message).
    bool ReadMessage(out byte type, out byte[] data)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = 0;
        byte status;
        do
        {
            try
            {
                stream.ReadExactly(header);
            }
            catch (EndOfStreamException)
            {
                data = null;
                return false;
            }
            type = header[0];
            status = header[1];
            var payload = new byte[((header[2] << 8) | header[3]) - 8];
            stream.ReadExactly(payload);
            message.Write(payload);
        } while ((status & 0x01) == 0);
        data = message.ToArray();
        return true;
    }

    void Send(byte[] message)
    {
        byte packetId = 1;
        int offset = 0;
        do
        {
            int length = Math.Min(PacketSize - 8, message.Length - offset);
            bool last = offset + length == message.Length;
            var packet = new byte[length + 8];
            packet[0] = TabularResult;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)(packet.Length >> 8);
            packet[3] = (byte)packet.Length;
            packet[6] = packetId++;
            Array.Copy(message, offset, packet, 8, length);
            stream.Write(packet);
            offset += length;
        } while (offset < message.Length);
    }

    static byte[] Tokens(Action<BinaryWriter> write)
    {
        var buffer = new MemoryStream();
        using (var w = new BinaryWriter(buffer, Encoding.Unicode, leaveOpen: true))
        {
            write(w);
        }
        return buffer.ToArray();
    }

    // Options VERSION, ENCRYPTION (2: not supported, so the client goes on without TLS), INSTOPT
    // and MARS, each as token, offset and length, then the terminator and their values.
    static byte[] PreLoginResponse()
    {
        byte[] options = { 0x00, 0x01, 0x02, 0x04 };
        byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        var response = new MemoryStream();
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            response.Write(new[] { options[i], (byte)(offset >> 8), (byte)offset, (byte)0, (byte)values[i].Length });
            offset += values[i].Length;
        }
        response.WriteByte(0xFF);
        foreach (var value in values)
            response.Write(value);
        return response.ToArray();
    }

    // The database asked for in LOGIN7 (offset and length in characters at byte 68), then
    // LOGINACK (TDS 7.4), ENVCHANGE of the database and of the collation, and DONE.
    static byte[] LoginResponse(byte[] login)
    {
        int offset = BitConverter.ToUInt16(login, 68), length = BitConverter.ToUInt16(login, 70);
        string database = Encoding.Unicode.GetString(login, offset, length * 2);
        return Tokens(w =>
        {
            byte[] change = Tokens(c => { c.Write((byte)1); BVarChar(c, database); BVarChar(c, "master"); });
            w.Write((byte)0xE3); w.Write((ushort)change.Length); w.Write(change);
            change = Tokens(c => { c.Write((byte)7); c.Write((byte)Collation.Length); c.Write(Collation); c.Write((byte)0); });
            w.Write((byte)0xE3); w.Write((ushort)change.Length); w.Write(change);
            byte[] ack = Tokens(a =>
            {
                a.Write((byte)1);
                a.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                BVarChar(a, "Microsoft SQL Server");
                a.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            w.Write((byte)0xAD); w.Write((ushort)ack.Length); w.Write(ack);
            Done(w, 0xFD, 0, 0);
        });
    }

    /// <summary>A parameter of an RPC call: its TYPE_INFO is kept to send an output value back.</summary>
    sealed class RpcParameter
    {
        public string Name;
        public bool IsOutput;
        public byte[] TypeInfo;
        public object Value;
    }

    // ALL_HEADERS, the procedure's name, option flags, then each parameter: name, status (1 =
    // output), TYPE_INFO (INTN or NVARCHAR with its collation) and value.
    byte[] RpcResponse(byte[] data)
    {
        string procedure = "";
        try
        {
            int pos = BitConverter.ToInt32(data, 0);
            int nameLength = BitConverter.ToUInt16(data, pos);
            if (nameLength == 0xFFFF)
                throw new NotSupportedException("The SQL Server stand-in takes procedures by name only");
            procedure = Encoding.Unicode.GetString(data, pos + 2, nameLength * 2);
            pos += 2 + nameLength * 2 + 2;

            var parameters = new List<RpcParameter>();
            while (pos < data.Length)
            {
                var p = new RpcParameter();
                int length = data[pos++];
                p.Name = Encoding.Unicode.GetString(data, pos, length * 2);
                pos += length * 2;
                p.IsOutput = (data[pos++] & 0x01) != 0;
                int typeStart = pos;
                switch (data[pos])
                {
                    case IntN:
                        pos += 2;
                        length = data[pos++];
                        p.Value = length switch
                        {
                            0 => DBNull.Value,
                            1 => data[pos],
                            2 => BitConverter.ToInt16(data, pos),
                            4 => BitConverter.ToInt32(data, pos),
                            _ => BitConverter.ToInt64(data, pos),
                        };
                        p.TypeInfo = data[typeStart..(typeStart + 2)];
                        break;
                    case NVarChar:
                        pos += 3 + Collation.Length;
                        p.TypeInfo = data[typeStart..pos];
                        length = BitConverter.ToUInt16(data, pos);
                        pos += 2;
                        if (length == 0xFFFF)
                        {
                            p.Value = DBNull.Value;
                            length = 0;
                        }
                        else
                            p.Value = Encoding.Unicode.GetString(data, pos, length);
                        break;
                    default:
                        throw new NotSupportedException($"The SQL Server stand-in takes INTN and NVARCHAR parameters only, not type 0x{data[pos]:X2} of {p.Name}");
                }
                pos += length;
                parameters.Add(p);
            }
            return Call(procedure, parameters);
        }
        catch (Exception ex)
        {
            return Tokens(w =>
            {
                Error(w, 50000, ex.Message, procedure);
                Done(w, 0xFE, DoneError, 0);
            });
        }
    }

    byte[] Call(string procedure, List<RpcParameter> parameters)
    {
        using var connection = new MySqlConnection(mariaDb);
        connection.Open();
        using var command = new MySqlCommand(procedure, connection) { CommandType = CommandType.StoredProcedure };
        foreach (var p in parameters)
        {
            command.Parameters.Add(new MySqlParameter(p.Name.TrimStart('@'), p.Value)
            {
                Direction = p.IsOutput ? ParameterDirection.InputOutput : ParameterDirection.Input,
            });
        }

        var response = new MemoryStream();
        using (var w = new BinaryWriter(response, Encoding.Unicode, leaveOpen: true))
        {
            using (var reader = command.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount > 0)
                        ResultSet(w, reader);
                } while (reader.NextResult());
            }

            w.Write((byte)0x79); w.Write(0);
            for (int i = 0; i < parameters.Count; i++)
            {
                var p = parameters[i];
                if (!p.IsOutput)
                    continue;
                w.Write((byte)0xAC); w.Write((ushort)i);
                BVarChar(w, p.Name);
                w.Write((byte)0x01); w.Write(0); w.Write((ushort)0);
                w.Write(p.TypeInfo);
                object value = command.Parameters[i].Value;
                if (p.TypeInfo[0] == IntN)
                    IntValue(w, p.TypeInfo[1], value);
                else
                    NVarCharValue(w, value);
            }
            Done(w, 0xFE, 0, 0);
        }
        return response.ToArray();
    }

    // COLMETADATA, one ROW a row, DONEINPROC with the count. Whole numbers go as INTN of their
    // size, dates as DATETIMN, everything else as NVARCHAR text.
    static void ResultSet(BinaryWriter w, MySqlDataReader reader)
    {
        int count = reader.FieldCount;
        var sizes = new byte[count];
        w.Write((byte)0x81); w.Write((ushort)count);
        for (int i = 0; i < count; i++)
        {
            Type type = reader.GetFieldType(i);
            if (type == typeof(DateTime))
                sizes[i] = 0xFF;
            else if (type == typeof(sbyte) || type == typeof(byte) || type == typeof(short))
                sizes[i] = 2;
            else if (type == typeof(ushort) || type == typeof(int))
                sizes[i] = 4;
            else if (type == typeof(uint) || type == typeof(long) || type == typeof(ulong))
                sizes[i] = 8;

            w.Write(0); w.Write((ushort)0x0001);
            if (sizes[i] == 0xFF)
            {
                w.Write(DateTimeN); w.Write((byte)8);
            }
            else if (sizes[i] != 0)
            {
                w.Write(IntN); w.Write(sizes[i]);
            }
            else
            {
                w.Write(NVarChar); w.Write((ushort)8000); w.Write(Collation);
            }
            BVarChar(w, reader.GetName(i));
        }

        long rows = 0;
        while (reader.Read())
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < count; i++)
            {
                object value = reader.GetValue(i);
                if (sizes[i] == 0xFF)
                    DateTimeValue(w, value);
                else if (sizes[i] != 0)
                    IntValue(w, sizes[i], value);
                else
                    NVarCharValue(w, value);
            }
            rows++;
        }
        Done(w, 0xFF, DoneMore | DoneCount, rows);
    }

    static void IntValue(BinaryWriter w, byte size, object value)
    {
        if (value == null || value is DBNull)
        {
            w.Write((byte)0);
            return;
        }
        w.Write(size);
        long number = Convert.ToInt64(value, CultureInfo.InvariantCulture);
        switch (size)
        {
            case 1: w.Write((byte)number); break;
            case 2: w.Write((short)number); break;
            case 4: w.Write((int)number); break;
            default: w.Write(number); break;
        }
    }

    static void NVarCharValue(BinaryWriter w, object value)
    {
        if (value == null || value is DBNull)
        {
            w.Write((ushort)0xFFFF);
            return;
        }
        string text = Convert.ToString(value, CultureInfo.InvariantCulture);
        byte[] bytes = Encoding.Unicode.GetBytes(text.Length > 4000 ? text[..4000] : text);
        w.Write((ushort)bytes.Length); w.Write(bytes);
    }

    // DATETIME: days since 1900-01-01, then three-hundredths of a second since midnight.
    static void DateTimeValue(BinaryWriter w, object value)
    {
        if (value is not DateTime date)
        {
            w.Write((byte)0);
            return;
        }
        w.Write((byte)8);
        w.Write((date.Date - new DateTime(1900, 1, 1)).Days);
        w.Write((uint)Math.Min(25919999, Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3)));
    }

    // DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF): status, current command, row count.
    static void Done(BinaryWriter w, byte token, ushort status, long rows)
    {
        w.Write(token); w.Write(status); w.Write((ushort)0); w.Write(rows);
    }

    // ERROR: number, state, class 16 (so SqlClient throws), message, server, procedure, line.
    static void Error(BinaryWriter w, int number, string message, string procedure = "")
    {
        byte[] body = Tokens(e =>
        {
            e.Write(number); e.Write((byte)1); e.Write((byte)16);
            e.Write((ushort)message.Length); e.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(e, "ConHist stand-in");
            BVarChar(e, procedure);
            e.Write(0);
        });
        w.Write((byte)0xAA); w.Write((ushort)body.Length); w.Write(body);
    }

    static void BVarChar(BinaryWriter w, string text)
    {
        w.Write((byte)text.Length); w.Write(Encoding.Unicode.GetBytes(text));
    }
}
