// Stand-in for SQL Server: a small TDS (SQL Server wire protocol) server for the LabManualDB data
// access, since SQL Server itself can't be had here. It listens on 127.0.0.1 on the port in
// settings.json and hands all the real work on to MariaDB through MySqlConnector: the login opens a
// MariaDB connection with the login's user, password and database; each RPC request runs the MariaDB
// procedure of that name with its parameters bound by name; begin, commit and rollback map onto a
// MariaDB transaction. It takes nothing else: no encryption, no SQL batches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using MySqlConnector;

namespace SqlServer
{
    class Program
    {
        static void Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            JsonElement settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json"))).RootElement;
            string mariaDb = settings.GetProperty("MariaDB").GetString();
            TcpListener listener = new TcpListener(IPAddress.Loopback, settings.GetProperty("Port").GetInt32());
            listener.Start();
            Console.WriteLine("Listening on " + listener.LocalEndpoint);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, mariaDb).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// One client connection and the MariaDB connection that its login opened.
    /// </summary>
    class Session
    {
        const int PacketSize = 4096;
        static long lastTransactionId;

        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly string mariaDb;
        MySqlConnection connection;
        MySqlTransaction transaction;
        long transactionId;

        public Session(TcpClient client, string mariaDb)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.mariaDb = mariaDb;
        }

        public void Run()
        {
            try
            {
                while (ReadMessage(out byte type, out BinaryReader request))
                {
                    MemoryStream replyStream = new MemoryStream();
                    BinaryWriter reply = new BinaryWriter(replyStream, Encoding.Unicode);
                    bool keepOpen = true;
                    switch (type)
                    {
                        case 0x12: PreLogin(reply); break;
                        case 0x10: keepOpen = Login(request, reply); break;
                        case 0x03: Handle(() => Rpc(request, reply), reply, 0xFE); break;
                        case 0x0E: Handle(() => TransactionManager(request, reply), reply, 0xFD); break;
                        default: throw new NotSupportedException("TDS message type 0x" + type.ToString("X2"));
                    }
                    Send(replyStream.ToArray());
                    if (!keepOpen)
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
            finally
            {
                transaction?.Dispose();
                connection?.Dispose();
                client.Dispose();
            }
        }

        /// <summary>
        /// Reads one message, which may span several packets, and returns its type and payload.
        /// </summary>
        bool ReadMessage(out byte type, out BinaryReader request)
        {
            MemoryStream payload = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            request = null;
            do
            {
                if (stream.ReadAtLeast(header, 8, false) < 8)
                    return false;
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (stream.ReadAtLeast(body, body.Length, false) < body.Length)
                    return false;
                payload.Write(body);
            } while ((header[1] & 0x01) == 0);
            payload.Position = 0;
            request = new BinaryReader(payload, Encoding.Unicode);
            return true;
        }

        void Send(byte[] data)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int size = Math.Min(data.Length - offset, PacketSize - 8);
                byte[] packet = new byte[size + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + size == data.Length ? 0x01 : 0x00);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = packetId++;
                Array.Copy(data, offset, packet, 8, size);
                stream.Write(packet);
                offset += size;
            } while (offset < data.Length);
        }

        static void PreLogin(BinaryWriter reply)
        {
            // Option headers (token, big-endian offset and length), then their data: VERSION,
            // ENCRYPTION 02 (not supported, so the login comes in clear), INSTOPT, THREADID, MARS.
            byte[][] options = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            reply.Write((byte)0xFF);
            foreach (byte[] option in options)
                reply.Write(option);
        }

        /// <summary>
        /// Opens the MariaDB connection with the login's user, password and database. A refused
        /// login answers with SQL Server's login error and ends the session.
        /// </summary>
        bool Login(BinaryReader request, BinaryWriter reply)
        {
            string user = LoginText(request, 40);
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(mariaDb)
            {
                UserID = user,
                Password = LoginPassword(request),
                Database = LoginText(request, 68),
            };
            try
            {
                connection = new MySqlConnection(builder.ConnectionString);
                connection.Open();
            }
            catch (MySqlException)
            {
                Error(reply, 18456, 14, "Login failed for user '" + user + "'.");
                Done(reply, 0xFD, 0x02, 0);
                return false;
            }
            byte[] program = Encoding.Unicode.GetBytes("SqlServer");
            reply.Write((byte)0xAD);
            reply.Write((ushort)(1 + 4 + 1 + program.Length + 4));
            reply.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04, (byte)(program.Length / 2) });
            reply.Write(program);
            reply.Write(new byte[] { 1, 0, 0, 0 });
            // ENVCHANGE 7: the collation, LCID 0409 with code page 1252.
            reply.Write(new byte[] { 0xE3, 0x08, 0x00, 0x07, 0x05, 0x09, 0x04, 0xD0, 0x00, 0x34, 0x00 });
            Done(reply, 0xFD, 0x00, 0);
            return true;
        }

        /// <summary>
        /// Reads the text that the offset and length pair at this position of the login points at.
        /// </summary>
        static string LoginText(BinaryReader request, int position)
        {
            byte[] bytes = LoginBytes(request, position);
            return Encoding.Unicode.GetString(bytes);
        }

        static byte[] LoginBytes(BinaryReader request, int position)
        {
            request.BaseStream.Position = position;
            ushort offset = request.ReadUInt16();
            ushort length = request.ReadUInt16();
            request.BaseStream.Position = offset;
            return request.ReadBytes(length * 2);
        }

        /// <summary>
        /// The login carries the password with each byte's nibbles swapped and XORed with A5.
        /// </summary>
        static string LoginPassword(BinaryReader request)
        {
            byte[] bytes = LoginBytes(request, 44);
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i] ^ 0xA5;
                bytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            return Encoding.Unicode.GetString(bytes);
        }

        /// <summary>
        /// Runs a request; a failure comes back as an error token and a DONE with the error bit,
        /// and the session goes on.
        /// </summary>
        static void Handle(Action action, BinaryWriter reply, byte doneToken)
        {
            try
            {
                action();
            }
            catch (Exception ex) when (ex is not IOException)
            {
                Error(reply, ex is MySqlException mysql ? mysql.Number : 50000, 16, ex.Message);
                Done(reply, doneToken, 0x02, 0);
            }
        }

        static void SkipAllHeaders(BinaryReader request)
        {
            request.BaseStream.Position = request.ReadUInt32();
        }

        /// <summary>
        /// Calls the procedure with the request's parameters bound by name, and writes every
        /// result set and the row count back.
        /// </summary>
        void Rpc(BinaryReader request, BinaryWriter reply)
        {
            SkipAllHeaders(request);
            string procedure = Encoding.Unicode.GetString(request.ReadBytes(request.ReadUInt16() * 2));
            request.ReadUInt16();
            Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (request.BaseStream.Position < request.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(request.ReadBytes(request.ReadByte() * 2));
                request.ReadByte();
                values[name.TrimStart('@')] = ReadValue(request);
            }

            using MySqlCommand command = new MySqlCommand(null, connection, transaction);
            List<string> arguments = new List<string>();
            foreach (string parameter in ProcedureParameters(procedure))
            {
                if (!values.Remove(parameter, out object value))
                    throw new ArgumentException("Procedure or function '" + procedure + "' expects parameter '@" + parameter + "', which was not supplied.");
                command.Parameters.AddWithValue("@" + parameter, value);
                arguments.Add("@" + parameter);
            }
            foreach (string extra in values.Keys)
                throw new ArgumentException("@" + extra + " is not a parameter for procedure " + procedure + ".");
            command.CommandText = "CALL `" + procedure.Replace("`", "``") + "`(" + string.Join(", ", arguments) + ")";

            using MySqlDataReader reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount > 0)
                    WriteResultSet(reader, reply);
            } while (reader.NextResult());
            Done(reply, 0xFE, 0x10, Math.Max(0, reader.RecordsAffected));
        }

        List<string> ProcedureParameters(string procedure)
        {
            using MySqlCommand command = new MySqlCommand(
                "SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() " +
                "AND SPECIFIC_NAME = @procedure AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", connection, transaction);
            command.Parameters.AddWithValue("@procedure", procedure);
            List<string> parameters = new List<string>();
            using MySqlDataReader reader = command.ExecuteReader();
            while (reader.Read())
                parameters.Add(reader.GetString(0));
            return parameters;
        }

        /// <summary>
        /// Reads a parameter's TYPE_INFO and value. VarChar values come in the code page of the
        /// collation that the login gave the client, 1252.
        /// </summary>
        static object ReadValue(BinaryReader request)
        {
            byte type = request.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x24: // GUID
                    request.ReadByte();
                    byte[] bytes = request.ReadBytes(request.ReadByte());
                    if (bytes.Length == 0)
                        return DBNull.Value;
                    if (type == 0x68)
                        return bytes[0] != 0;
                    if (type == 0x24)
                        return new Guid(bytes);
                    return bytes.Length switch
                    {
                        1 => bytes[0],
                        2 => BitConverter.ToInt16(bytes),
                        4 => BitConverter.ToInt32(bytes),
                        _ => BitConverter.ToInt64(bytes),
                    };
                case 0xA7: // BIGVARCHAR
                case 0xAF: // BIGCHAR
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA5: // BIGVARBINARY
                case 0xAD: // BIGBINARY
                    bool text = type != 0xA5 && type != 0xAD;
                    bool plp = request.ReadUInt16() == 0xFFFF;
                    if (text)
                        request.ReadBytes(5);
                    byte[] data = plp ? ReadPlp(request) : ReadShortLength(request);
                    if (data == null)
                        return DBNull.Value;
                    if (!text)
                        return data;
                    return (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(data);
                default:
                    throw new NotSupportedException("The stand-in takes no parameter of TDS type 0x" + type.ToString("X2") + ".");
            }
        }

        static byte[] ReadShortLength(BinaryReader request)
        {
            ushort length = request.ReadUInt16();
            return length == 0xFFFF ? null : request.ReadBytes(length);
        }

        /// <summary>
        /// A long value: its total length (all ones for null), then chunks, each with its length,
        /// and a zero-length chunk last.
        /// </summary>
        static byte[] ReadPlp(BinaryReader request)
        {
            if (request.ReadUInt64() == ulong.MaxValue)
                return null;
            MemoryStream data = new MemoryStream();
            for (uint length = request.ReadUInt32(); length != 0; length = request.ReadUInt32())
                data.Write(request.ReadBytes((int)length));
            return data.ToArray();
        }

        /// <summary>
        /// Writes one result set: whole numbers as int or bigint, bool as bit, Guid as
        /// uniqueidentifier, bytes as varbinary(max) and everything else as nvarchar(max) text.
        /// </summary>
        static void WriteResultSet(MySqlDataReader reader, BinaryWriter reply)
        {
            int count = reader.FieldCount;
            byte[][] typeInfos = new byte[count][];
            reply.Write((byte)0x81);
            reply.Write((ushort)count);
            for (int i = 0; i < count; i++)
            {
                reply.Write(0u);
                reply.Write((ushort)0x0001);
                Type type = reader.GetFieldType(i);
                if (type == typeof(bool))
                    typeInfos[i] = new byte[] { 0x68, 1 };
                else if (type == typeof(Guid))
                    typeInfos[i] = new byte[] { 0x24, 16 };
                else if (type == typeof(long) || type == typeof(uint) || type == typeof(ulong))
                    typeInfos[i] = new byte[] { 0x26, 8 };
                else if (type == typeof(int) || type == typeof(short) || type == typeof(ushort) || type == typeof(byte) || type == typeof(sbyte))
                    typeInfos[i] = new byte[] { 0x26, 4 };
                else if (type == typeof(byte[]))
                    typeInfos[i] = new byte[] { 0xA5, 0xFF, 0xFF };
                else
                    typeInfos[i] = new byte[] { 0xE7, 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34 };
                reply.Write(typeInfos[i]);
                string name = reader.GetName(i);
                reply.Write((byte)name.Length);
                reply.Write(Encoding.Unicode.GetBytes(name));
            }

            long rows = 0;
            while (reader.Read())
            {
                reply.Write((byte)0xD1);
                for (int i = 0; i < count; i++)
                    WriteValue(typeInfos[i], reader.IsDBNull(i) ? null : reader.GetValue(i), reply);
                rows++;
            }
            Done(reply, 0xFF, 0x11, rows);
        }

        /// <summary>
        /// Writes a value in the form of its column's TYPE_INFO: bit, uniqueidentifier and int as a
        /// length byte and the value, the max types as a long value.
        /// </summary>
        static void WriteValue(byte[] typeInfo, object value, BinaryWriter reply)
        {
            if (typeInfo[0] == 0x68 || typeInfo[0] == 0x24 || typeInfo[0] == 0x26)
            {
                byte[] bytes = value == null ? new byte[0]
                    : value is bool flag ? new byte[] { (byte)(flag ? 1 : 0) }
                    : value is Guid guid ? guid.ToByteArray()
                    : typeInfo[1] == 8 ? BitConverter.GetBytes(Convert.ToInt64(value))
                    : BitConverter.GetBytes(Convert.ToInt32(value));
                reply.Write((byte)bytes.Length);
                reply.Write(bytes);
                return;
            }
            if (value == null)
            {
                reply.Write(ulong.MaxValue);
                return;
            }
            byte[] data = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
            reply.Write((ulong)data.Length);
            if (data.Length > 0)
            {
                reply.Write((uint)data.Length);
                reply.Write(data);
            }
            reply.Write(0u);
        }

        /// <summary>
        /// Begin, commit and rollback requests, each answered with the ENVCHANGE that carries the
        /// transaction's id.
        /// </summary>
        void TransactionManager(BinaryReader request, BinaryWriter reply)
        {
            SkipAllHeaders(request);
            ushort kind = request.ReadUInt16();
            byte envChange;
            switch (kind)
            {
                case 5:
                    transaction = connection.BeginTransaction();
                    transactionId = Interlocked.Increment(ref lastTransactionId);
                    envChange = 8;
                    break;
                case 7:
                case 8:
                    if (kind == 7)
                        transaction.Commit();
                    else
                        transaction.Rollback();
                    transaction.Dispose();
                    transaction = null;
                    envChange = (byte)(kind == 7 ? 9 : 10);
                    break;
                default:
                    throw new NotSupportedException("The stand-in takes no transaction request " + kind + ".");
            }
            // A begin carries the id as the new value, a commit or rollback as the old one.
            reply.Write(new byte[] { 0xE3, 0x0B, 0x00, envChange });
            if (envChange != 8)
                reply.Write((byte)0);
            reply.Write((byte)8);
            reply.Write(transactionId);
            if (envChange == 8)
                reply.Write((byte)0);
            Done(reply, 0xFD, 0x00, 0);
        }

        /// <summary>
        /// An ERROR token: number, state, class, message, server name, an empty procedure name, line.
        /// </summary>
        static void Error(BinaryWriter reply, int number, byte severity, string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = Encoding.Unicode.GetBytes("SqlServer");
            reply.Write((byte)0xAA);
            reply.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4));
            reply.Write(number);
            reply.Write((byte)1);
            reply.Write(severity);
            reply.Write((ushort)message.Length);
            reply.Write(text);
            reply.Write((byte)(server.Length / 2));
            reply.Write(server);
            reply.Write((byte)0);
            reply.Write(1);
        }

        static void Done(BinaryWriter reply, byte token, ushort status, long rows)
        {
            reply.Write(token);
            reply.Write(status);
            reply.Write((ushort)0);
            reply.Write(rows);
        }
    }
}
