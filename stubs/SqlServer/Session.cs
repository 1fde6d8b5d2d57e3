// Part of the SQL Server stand-in: one client connection, speaking TDS 7.4. It answers PRELOGIN
// (no encryption), LOGIN7, SQL batches, RPC sp_executesql and transaction manager requests; each
// statement runs on the session's own SQLite connection and its whole result is read before it is
// sent.
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Reads each TDS message whole, dispatches it by type and builds the whole reply in memory
    /// before sending it, so a request is fully handled before the next one is read. The SQLite
    /// connection is opened at login and is used by every later request. It is disposed when the
    /// client disconnects or a read fails. Unlike SQL Server, it checks no credentials, runs no
    /// named procedures and cancels nothing.
    /// </summary>
    public class Session
    {
        private const byte ColMetadata = 0x81, Row = 0xD1, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        private const byte EnvChange = 0xE3, LoginAck = 0xAD, Error = 0xAA, ReturnStatus = 0x79;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

        private readonly TcpClient _client;
        private readonly Stream _stream;
        private readonly string _dataDir;
        private readonly string[] _databases;
        private SqliteConnection _db;
        private int _packetSize = 4096;
        private long _transactionID;

        public Session(TcpClient client, string dataDir, string[] databases)
        {
            _client = client;
            _stream = client.GetStream();
            _dataDir = dataDir;
            _databases = databases;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    switch (type)
                    {
                        case 0x12: Prelogin(); break;
                        case 0x10: Login(message); break;
                        case 0x01: Batch(message); break;
                        case 0x03: Rpc(message); break;
                        case 0x0E: TransactionRequest(message); break;
                        // Attention gets an immediate DONE with the attention bit. Each request is
                        // answered in full before the next is read, so nothing is left to stop,
                        // whereas SQL Server halts the batch that is running.
                        case 0x06: Send(Token(Done, w => WriteDone(w, DoneAttention, 0, 0))); break;
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                _db?.Dispose();
                _client.Close();
            }
        }

        private byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadExactly(header)) return null;
                type = header[0];
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(body)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private bool ReadExactly(byte[] buffer)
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

        /// <summary>
        /// Sends a tabular result, cut into packets of the agreed size.
        /// </summary>
        private void Send(byte[] data, byte type = 0x04)
        {
            int offset = 0;
            byte packetID = 1;
            do
            {
                int length = Math.Min(_packetSize - 8, data.Length - offset);
                bool last = offset + length >= data.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = packetID++;
                Array.Copy(data, offset, packet, 8, length);
                _stream.Write(packet, 0, packet.Length);
                offset += length;
            }
            while (offset < data.Length);
            _stream.Flush();
        }

        private static byte[] Token(byte token, Action<BinaryWriter> body)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
            writer.Write(token);
            body(writer);
            return stream.ToArray();
        }

        /// <summary>
        /// A token whose body starts with its length as a USHORT.
        /// </summary>
        private static byte[] SizedToken(byte token, Action<BinaryWriter> body)
        {
            MemoryStream content = new MemoryStream();
            body(new BinaryWriter(content, Encoding.Unicode));
            return Token(token, w => { w.Write((ushort)content.Length); w.Write(content.ToArray()); });
        }

        private static void WriteBVarchar(BinaryWriter w, string text)
        {
            w.Write((byte)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
        }

        private static void WriteDone(BinaryWriter w, ushort status, ushort command, long count)
        {
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }

        private void Prelogin()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT and MARS, then the terminator.
            byte[] options = { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF,
                               15, 0, 0x07, 0xD0, 0, 0, 0x02, 0x00, 0x00 };
            Send(options);
        }

        private void Login(byte[] login)
        {
            // Only the packet size and database name are taken from LOGIN7. User name and password
            // are never read, so any login to a listed database succeeds, unlike SQL Server, which
            // checks them.
            _packetSize = BitConverter.ToInt32(login, 8);
            if (_packetSize < 512 || _packetSize > 32767) _packetSize = 4096;
            int databaseOffset = BitConverter.ToUInt16(login, 68);
            int databaseLength = BitConverter.ToUInt16(login, 70);
            string database = Encoding.Unicode.GetString(login, databaseOffset, databaseLength * 2);
            string own = _databases.FirstOrDefault(d => string.Equals(d, database, StringComparison.OrdinalIgnoreCase));
            MemoryStream response = new MemoryStream();
            if (own == null)
            {
                WriteError(response, 4060, "Cannot open database \"" + database + "\" requested by the login. The login failed.");
                response.Write(Token(Done, w => WriteDone(w, DoneError, 0, 0)));
                Send(response.ToArray());
                return;
            }
            _db = Databases.Open(_dataDir, _databases, own);
            response.Write(SizedToken(EnvChange, w => { w.Write((byte)1); WriteBVarchar(w, own); WriteBVarchar(w, "master"); }));
            response.Write(SizedToken(EnvChange, w => { w.Write((byte)7); w.Write((byte)Collation.Length); w.Write(Collation); w.Write((byte)0); }));
            response.Write(SizedToken(LoginAck, w =>
            {
                w.Write((byte)1);
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                WriteBVarchar(w, "Microsoft SQL Server");
                w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            }));
            response.Write(SizedToken(EnvChange, w => { w.Write((byte)4); WriteBVarchar(w, _packetSize.ToString()); WriteBVarchar(w, _packetSize.ToString()); }));
            response.Write(Token(Done, w => WriteDone(w, 0, 0, 0)));
            Send(response.ToArray());
        }

        private static int SkipAllHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        private void Batch(byte[] message)
        {
            int start = SkipAllHeaders(message);
            string sql = Encoding.Unicode.GetString(message, start, message.Length - start);
            MemoryStream response = new MemoryStream();
            Execute(sql, new List<SqliteParameter>(), response, Done);
            Send(response.ToArray());
        }

        private void Rpc(byte[] message)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            reader.BaseStream.Position = SkipAllHeaders(message);
            ushort nameLength = reader.ReadUInt16();
            // The procedure name or ID is read and dropped, and every RPC is run as sp_executesql,
            // whereas SQL Server runs the procedure that is named.
            if (nameLength == 0xFFFF) reader.ReadUInt16();
            else reader.ReadBytes(nameLength * 2);
            reader.ReadUInt16();
            string sql = null;
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            int position = 0;
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
                // The parameter's status flags are skipped, so output parameters never come back
                // in RETURNVALUE tokens as they do from SQL Server. The return status below is
                // also always 0.
                reader.ReadByte();
                object value = ReadValue(reader);
                // sp_executesql: the statement, then the parameters' declarations, then their values.
                if (position == 0) sql = (string)value;
                else if (position > 1) parameters.Add(new SqliteParameter(name, value ?? DBNull.Value));
                position++;
            }
            MemoryStream response = new MemoryStream();
            bool failed = !Execute(sql, parameters, response, DoneInProc);
            response.Write(Token(ReturnStatus, w => w.Write(0)));
            response.Write(Token(DoneProc, w => WriteDone(w, failed ? DoneError : (ushort)0, 0xE0, 0)));
            Send(response.ToArray());
        }

        private static object ReadValue(BinaryReader reader)
        {
            byte type = reader.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                    {
                        reader.ReadByte();
                        byte length = reader.ReadByte();
                        switch (length)
                        {
                            case 0: return null;
                            case 1: return (long)reader.ReadByte();
                            case 2: return (long)reader.ReadInt16();
                            case 4: return (long)reader.ReadInt32();
                            default: return reader.ReadInt64();
                        }
                    }
                case 0x68: // BITN
                    reader.ReadByte();
                    return reader.ReadByte() == 0 ? null : (object)(long)reader.ReadByte();
                case 0x6D: // FLTN
                    {
                        reader.ReadByte();
                        byte length = reader.ReadByte();
                        if (length == 0) return null;
                        return length == 4 ? reader.ReadSingle() : reader.ReadDouble();
                    }
                case 0x6F: // DATETIMN
                    {
                        reader.ReadByte();
                        byte length = reader.ReadByte();
                        if (length == 0) return null;
                        DateTime date = length == 4
                            ? BaseDate.AddDays(reader.ReadUInt16()).AddMinutes(reader.ReadUInt16())
                            : BaseDate.AddDays(reader.ReadInt32()).AddMilliseconds(reader.ReadUInt32() * 10 / 3.0);
                        return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                    }
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    {
                        reader.ReadByte();
                        reader.ReadByte();
                        byte scale = reader.ReadByte();
                        byte length = reader.ReadByte();
                        if (length == 0) return null;
                        bool positive = reader.ReadByte() == 1;
                        byte[] mantissa = reader.ReadBytes(length - 1);
                        System.Numerics.BigInteger value = new System.Numerics.BigInteger(mantissa.Concat(new byte[] { 0 }).ToArray());
                        double number = (double)value / Math.Pow(10, scale);
                        return positive ? number : -number;
                    }
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // VARCHAR
                case 0xAF: // CHAR
                    {
                        ushort maxLength = reader.ReadUInt16();
                        reader.ReadBytes(5);
                        byte[] bytes = maxLength == 0xFFFF ? ReadPlp(reader) : ReadShortBytes(reader);
                        if (bytes == null) return null;
                        return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                    }
                case 0xA5: // VARBINARY
                case 0xAD: // BINARY
                    {
                        ushort maxLength = reader.ReadUInt16();
                        return maxLength == 0xFFFF ? ReadPlp(reader) : ReadShortBytes(reader);
                    }
                default:
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
            }
        }

        private static byte[] ReadShortBytes(BinaryReader reader)
        {
            ushort length = reader.ReadUInt16();
            return length == 0xFFFF ? null : reader.ReadBytes(length);
        }

        private static byte[] ReadPlp(BinaryReader reader)
        {
            if (reader.ReadUInt64() == ulong.MaxValue) return null;
            MemoryStream bytes = new MemoryStream();
            uint chunk;
            while ((chunk = reader.ReadUInt32()) != 0) bytes.Write(reader.ReadBytes((int)chunk));
            return bytes.ToArray();
        }

        private void TransactionRequest(byte[] message)
        {
            ushort request = BitConverter.ToUInt16(message, SkipAllHeaders(message));
            MemoryStream response = new MemoryStream();
            byte[] descriptor = BitConverter.GetBytes(_transactionID);
            // Only begin, commit and rollback do anything. Other requests, such as a savepoint,
            // get a bare DONE, and the isolation level and the other request fields are ignored,
            // unlike SQL Server.
            switch (request)
            {
                case 5: // begin
                    RunCommand("BEGIN");
                    descriptor = BitConverter.GetBytes(++_transactionID);
                    response.Write(SizedToken(EnvChange, w => { w.Write((byte)8); w.Write((byte)8); w.Write(descriptor); w.Write((byte)0); }));
                    break;
                case 7: // commit
                case 8: // rollback
                    RunCommand(request == 7 ? "COMMIT" : "ROLLBACK");
                    response.Write(SizedToken(EnvChange, w => { w.Write((byte)(request == 7 ? 9 : 10)); w.Write((byte)0); w.Write((byte)8); w.Write(descriptor); }));
                    break;
            }
            response.Write(Token(Done, w => WriteDone(w, 0, 0, 0)));
            Send(response.ToArray());
        }

        private void RunCommand(string sql)
        {
            using (SqliteCommand command = new SqliteCommand(sql, _db))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs each statement of the SQL and writes its result: rows, or the count of rows
        /// changed; a failing statement writes an ERROR token and ends the batch. False when a
        /// statement failed.
        /// </summary>
        private bool Execute(string sql, List<SqliteParameter> parameters, MemoryStream response, byte doneToken)
        {
            List<string> statements = SqlDialect.Split(sql);
            for (int i = 0; i < statements.Count; i++)
            {
                ushort more = i < statements.Count - 1 ? DoneMore : (ushort)0;
                if (doneToken == DoneInProc) more = DoneMore;
                if (SqlDialect.IsIgnored(statements[i]))
                {
                    response.Write(Token(doneToken, w => WriteDone(w, more, 0, 0)));
                    continue;
                }
                try
                {
                    using (SqliteCommand command = new SqliteCommand(SqlDialect.Translate(statements[i]), _db))
                    {
                        foreach (SqliteParameter parameter in parameters)
                        {
                            command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value));
                        }
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.FieldCount > 0)
                            {
                                long rows = WriteResult(reader, response);
                                response.Write(Token(doneToken, w => WriteDone(w, (ushort)(more | DoneCount), 0xC1, rows)));
                            }
                            else
                            {
                                long changed = reader.RecordsAffected;
                                response.Write(Token(doneToken, w => WriteDone(w, (ushort)(more | DoneCount), 0xC3, Math.Max(changed, 0))));
                            }
                        }
                    }
                }
                catch (Exception e) when (e is SqliteException || e is InvalidOperationException || e is FormatException)
                {
                    // Every failure is reported as error 50000 at severity 16 and ends the batch
                    // at once. SQL Server gives each error its own number and carries on to the
                    // next statement after many statement-level errors.
                    WriteError(response, 50000, e.Message);
                    response.Write(Token(doneToken, w => WriteDone(w, DoneError, 0, 0)));
                    return false;
                }
            }
            if (statements.Count == 0) response.Write(Token(doneToken, w => WriteDone(w, 0, 0, 0)));
            return true;
        }

        private static void WriteError(MemoryStream response, int number, string message)
        {
            response.Write(SizedToken(Error, w =>
            {
                w.Write(number);
                w.Write((byte)1);
                w.Write((byte)16);
                w.Write((ushort)message.Length);
                w.Write(Encoding.Unicode.GetBytes(message));
                WriteBVarchar(w, "VELDEREX-SQL");
                WriteBVarchar(w, "");
                w.Write(1);
            }));
        }

        private enum ColumnType { Int, SmallInt, BigInt, Bit, DateTime, Float, NVarChar }

        /// <summary>
        /// Reads the whole result, then writes COLMETADATA and the rows; a column's type follows
        /// its declared type, an expression's the type of its values.
        /// </summary>
        private static long WriteResult(SqliteDataReader reader, MemoryStream response)
        {
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] values = new object[reader.FieldCount];
                reader.GetValues(values);
                rows.Add(values);
            }
            ColumnType[] types = new ColumnType[reader.FieldCount];
            for (int i = 0; i < types.Length; i++)
            {
                types[i] = TypeOf(DeclaredType(reader, i), rows.Select(r => r[i]).FirstOrDefault(v => v != DBNull.Value));
            }
            response.Write(Token(ColMetadata, w =>
            {
                w.Write((ushort)types.Length);
                for (int i = 0; i < types.Length; i++)
                {
                    w.Write(0);
                    w.Write((ushort)0x0001);
                    switch (types[i])
                    {
                        case ColumnType.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                        case ColumnType.SmallInt: w.Write((byte)0x26); w.Write((byte)2); break;
                        case ColumnType.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                        case ColumnType.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                        case ColumnType.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                        case ColumnType.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                        // Strings go out as nvarchar(max), decimal, numeric and money as float,
                        // and tinyint as smallint, whatever size is declared. SQL Server sends
                        // each column's own type and length.
                        default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
                    }
                    WriteBVarchar(w, reader.GetName(i));
                }
            }));
            foreach (object[] values in rows)
            {
                response.Write(Token(Row, w =>
                {
                    for (int i = 0; i < types.Length; i++) WriteValue(w, types[i], values[i]);
                }));
            }
            return rows.Count;
        }

        private static string DeclaredType(SqliteDataReader reader, int column)
        {
            try
            {
                return SQLitePCL.raw.sqlite3_column_decltype(reader.Handle, column).utf8_to_string() ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static ColumnType TypeOf(string declared, object sample)
        {
            string type = declared.ToUpperInvariant();
            if (type.Contains("BIGINT")) return ColumnType.BigInt;
            if (type.Contains("SMALLINT") || type.Contains("TINYINT")) return ColumnType.SmallInt;
            if (type.Contains("INT")) return ColumnType.Int;
            if (type.Contains("BIT")) return ColumnType.Bit;
            if (type.Contains("DATE") || type.Contains("TIME")) return ColumnType.DateTime;
            if (type.Contains("FLOAT") || type.Contains("REAL") || type.Contains("MONEY") || type.Contains("DEC") || type.Contains("NUMERIC") || type.Contains("DOUBLE")) return ColumnType.Float;
            if (type != "") return ColumnType.NVarChar;
            if (sample is long number) return number >= int.MinValue && number <= int.MaxValue ? ColumnType.Int : ColumnType.BigInt;
            if (sample is double) return ColumnType.Float;
            return ColumnType.NVarChar;
        }

        private static void WriteValue(BinaryWriter w, ColumnType type, object value)
        {
            if (value == DBNull.Value || value == null)
            {
                if (type == ColumnType.NVarChar) w.Write(ulong.MaxValue);
                else w.Write((byte)0);
                return;
            }
            switch (type)
            {
                case ColumnType.Int: w.Write((byte)4); w.Write(Convert.ToInt32(value, CultureInfo.InvariantCulture)); break;
                case ColumnType.SmallInt: w.Write((byte)2); w.Write(Convert.ToInt16(value, CultureInfo.InvariantCulture)); break;
                case ColumnType.BigInt: w.Write((byte)8); w.Write(Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
                case ColumnType.Bit: w.Write((byte)1); w.Write((byte)(IsTrue(value) ? 1 : 0)); break;
                case ColumnType.Float: w.Write((byte)8); w.Write(Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
                case ColumnType.DateTime:
                    {
                        DateTime date = DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
                        w.Write((byte)8);
                        w.Write((int)(date.Date - BaseDate).TotalDays);
                        w.Write((uint)Math.Round((date - date.Date).TotalMilliseconds * 0.3));
                        break;
                    }
                default:
                    {
                        // Binary values are sent as base64 text in an nvarchar column, not as
                        // varbinary as SQL Server sends them.
                        string text = value is byte[] bytes ? Convert.ToBase64String(bytes) : Convert.ToString(value, CultureInfo.InvariantCulture);
                        byte[] data = Encoding.Unicode.GetBytes(text);
                        w.Write((ulong)data.Length);
                        if (data.Length > 0)
                        {
                            w.Write((uint)data.Length);
                            w.Write(data);
                        }
                        w.Write((uint)0);
                        break;
                    }
            }
        }

        private static bool IsTrue(object value)
        {
            string text = value.ToString();
            return text != "0" && !text.Equals("false", StringComparison.OrdinalIgnoreCase) && text != "";
        }
    }
}
