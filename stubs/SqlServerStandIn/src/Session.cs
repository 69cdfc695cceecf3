// A stand-in for Microsoft SQL Server: one TDS client connection, served by its own SQLite connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Reads TDS requests (PRELOGIN, LOGIN7, SQL batch, RPC sp_executesql, transaction manager) and answers
    /// with TDS token streams computed by SQLite.
    /// </summary>
    public class Session
    {
        private const int PacketSize = 4096;

        private readonly TcpClient mClient;
        private readonly NetworkStream mStream;
        private SqliteConnection mConnection;
        private SqliteTransaction mTransaction;
        private long mTransactionId;

        public Session(TcpClient client)
        {
            mClient = client;
            mStream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                mConnection = Program.Open();
                while (true)
                {
                    byte type, status;
                    byte[] message = ReadMessage(out type, out status);
                    if (message == null) break;
                    // RESETCONNECTION: a pooled connection is reused; a transaction left open is dropped.
                    if ((status & 0x18) != 0 && mTransaction != null) EndTransaction(false);
                    TdsWriter writer = new TdsWriter();
                    switch (type)
                    {
                        case 0x12: PreLogin(writer); break;
                        case 0x10: Login(writer); break;
                        case 0x01: Batch(new TdsReader(message), writer); break;
                        case 0x03: Rpc(new TdsReader(message), writer); break;
                        case 0x0E: TransactionManager(new TdsReader(message), writer); break;
                        case 0x06: writer.Done(0xFD, 0x20, 0, 0); break;
                        default: throw new InvalidDataException("TDS packet type " + type);
                    }
                    Send(0x04, writer.ToArray());
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is InvalidDataException)
            {
                Console.Error.WriteLine("stand-in session closed: " + e.Message);
            }
            finally
            {
                mTransaction?.Dispose();
                mConnection?.Dispose();
                mClient.Close();
            }
        }

        #region Packets

        private byte[] ReadMessage(out byte type, out byte status)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            status = 0;
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                status |= header[1];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = mStream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        private void Send(byte type, byte[] data)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int size = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + size >= data.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = type;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, size);
                mStream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < data.Length);
        }
        #endregion

        #region Requests

        /// <summary>
        /// The reply declares encryption not supported, so no TLS is negotiated, unlike SQL Server,
        /// which supports encryption.
        /// </summary>
        private void PreLogin(TdsWriter writer)
        {
            // Options: VERSION (6 bytes), ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS off.
            byte[][] options = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                writer.Byte((byte)i);
                writer.UShortBE(offset);
                writer.UShortBE(options[i].Length);
                offset += options[i].Length;
            }
            writer.Byte(0xFF);
            foreach (byte[] option in options) writer.Bytes(option);
        }

        /// <summary>
        /// The LOGIN7 message is never read: any credentials are accepted and the database is
        /// always Northwind, unlike SQL Server, which checks the login and uses the requested
        /// database.
        /// </summary>
        private void Login(TdsWriter writer)
        {
            writer.EnvChange(1, "Northwind", "master");
            writer.EnvChangeBytes(7, TdsWriter.Collation, new byte[0]);
            // LOGINACK: SQL_TSQL, TDS 7.4, program name, version 16.0.
            byte[] name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
            writer.Byte(0xAD);
            writer.UShort(1 + 4 + 1 + name.Length + 4);
            writer.Byte(1);
            writer.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            writer.Byte((byte)(name.Length / 2));
            writer.Bytes(name);
            writer.Bytes(new byte[] { 16, 0, 0, 0 });
            // The packet size is fixed at 4096 whatever the client asked for, while SQL Server
            // grants the requested size within its limits.
            writer.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
            writer.Done(0xFD, 0, 0, 0);
        }

        private void Batch(TdsReader reader, TdsWriter writer)
        {
            reader.SkipAllHeaders();
            string sql = reader.UnicodeString(reader.Remaining / 2);
            Execute(sql, new List<KeyValuePair<string, object>>(), writer, false);
        }

        private void Rpc(TdsReader reader, TdsWriter writer)
        {
            reader.SkipAllHeaders();
            int nameLength = reader.UShort();
            string procedure = nameLength == 0xFFFF ? "#" + reader.UShort() : reader.UnicodeString(nameLength);
            reader.UShort();
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            while (reader.Remaining > 0)
            {
                string name = reader.UnicodeString(reader.Byte());
                reader.Byte();
                parameters.Add(new KeyValuePair<string, object>(name, reader.TypedValue()));
            }
            // sp_executesql (procedure id 10): @stmt, @params, then the values.
            if (procedure != "#10" && !procedure.EndsWith("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                // Only sp_executesql runs here, and any other procedure fails with error 2812,
                // while SQL Server runs any procedure that exists.
                writer.Error(2812, "Could not find stored procedure '" + procedure + "'.");
                writer.Done(0xFE, 0x02, 0, 0);
                return;
            }
            string sql = (string)parameters[0].Value;
            // The @params declarations are skipped and output parameters are never sent back,
            // unlike sp_executesql on SQL Server.
            Execute(sql, parameters.GetRange(2, parameters.Count - 2), writer, true);
        }

        private void TransactionManager(TdsReader reader, TdsWriter writer)
        {
            reader.SkipAllHeaders();
            int request = reader.UShort();
            if (request == 5)
            {
                if (mTransaction == null)
                {
                    mTransaction = mConnection.BeginTransaction();
                    mTransactionId++;
                }
                writer.EnvChangeBytes(8, BitConverter.GetBytes(mTransactionId), new byte[0]);
            }
            else if (request == 7 || request == 8)
            {
                byte[] id = BitConverter.GetBytes(mTransactionId);
                if (mTransaction != null) EndTransaction(request == 7);
                writer.EnvChangeBytes((byte)(request == 7 ? 9 : 10), new byte[0], id);
            }
            else
            {
                // Only begin, commit and rollback are handled, and other requests such as
                // savepoints fail here, while SQL Server supports them.
                writer.Error(8509, "Transaction manager request " + request + " is not supported.");
                writer.Done(0xFD, 0x02, 0, 0);
                return;
            }
            writer.Done(0xFD, 0, 0, 0);
        }

        private void EndTransaction(bool commit)
        {
            if (commit) mTransaction.Commit(); else mTransaction.Rollback();
            mTransaction.Dispose();
            mTransaction = null;
        }
        #endregion

        #region Statements

        /// <summary>
        /// The T-SQL forms that SqlProvider sends and SQLite reads otherwise: SCOPE_IDENTITY() after an insert,
        /// and + with a string constant (an FAggregate Add), which is || in SQLite.
        /// </summary>
        private static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"SCOPE_IDENTITY\(\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\+('(?:[^']|'')*')", "||$1");
            return Regex.Replace(sql, @"('(?:[^']|'')*')\+", "$1||");
        }

        private void Execute(string sql, List<KeyValuePair<string, object>> parameters, TdsWriter writer, bool rpc)
        {
            byte done = rpc ? (byte)0xFF : (byte)0xFD;
            try
            {
                using (SqliteCommand command = mConnection.CreateCommand())
                {
                    command.Transaction = mTransaction;
                    // The batch runs as SQLite SQL after only the rewrites in Translate, so other
                    // T-SQL that SQL Server accepts can fail here.
                    command.CommandText = Translate(sql);
                    foreach (KeyValuePair<string, object> parameter in parameters)
                    {
                        command.Parameters.AddWithValue(parameter.Key, ToSqlite(parameter.Value));
                    }
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount == 0) continue;
                            int rows = ResultSet(reader, writer);
                            writer.Done(done, 0x11, 0xC1, rows);
                        } while (reader.NextResult());
                        if (reader.RecordsAffected >= 0) writer.Done(done, 0x11, 0xC3, reader.RecordsAffected);
                    }
                }
                if (rpc) writer.ReturnStatus(0);
                writer.Done(rpc ? (byte)0xFE : (byte)0xFD, 0, 0, 0);
            }
            catch (SqliteException e)
            {
                // Error numbers are 50000 plus the SQLite code, not the numbers SQL Server raises
                // for the same failure.
                writer.Error(50000 + e.SqliteErrorCode, e.Message);
                if (rpc) writer.ReturnStatus(-6);
                writer.Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0, 0);
            }
        }

        /// <summary>
        /// Converts a TDS parameter value to what SQLite stores: dates as text, decimals as doubles.
        /// </summary>
        private static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime d) return d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (value is decimal m) return (double)m;
            if (value is bool b) return b ? 1 : 0;
            if (value is Guid g) return g.ToString();
            return value;
        }

        /// <summary>
        /// Sends the rows of one statement: COLMETADATA typed from the declared types (an expression column
        /// from its values), then ROW tokens.
        /// </summary>
        private static int ResultSet(SqliteDataReader reader, TdsWriter writer)
        {
            int count = reader.FieldCount;
            string[] declared = new string[count];
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[count];
                reader.GetValues(row);
                rows.Add(row);
                if (rows.Count == 1) for (int i = 0; i < count; i++) declared[i] = reader.GetDataTypeName(i);
            }
            if (rows.Count == 0) for (int i = 0; i < count; i++) declared[i] = reader.GetDataTypeName(i);

            ColumnType[] types = new ColumnType[count];
            writer.Byte(0x81);
            writer.UShort(count);
            for (int i = 0; i < count; i++)
            {
                types[i] = ColumnType.From(declared[i], rows, i);
                writer.Bytes(new byte[4]);
                writer.UShort(0x0009);
                types[i].WriteTypeInfo(writer);
                string name = reader.GetName(i);
                writer.Byte((byte)name.Length);
                writer.Unicode(name);
            }
            foreach (object[] row in rows)
            {
                writer.Byte(0xD1);
                for (int i = 0; i < count; i++) types[i].WriteValue(writer, row[i]);
            }
            return rows.Count;
        }
        #endregion
    }
}
