// A stand-in for Microsoft SQL Server, for the MSSQL demo and the tests on machines without SQL Server:
// a TDS server on 127.0.0.1 that hands each statement on to SQLite (Microsoft.Data.Sqlite).
// It loads the Northwind data and the demo's tables script into a fresh database at each start.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Starts the stand-in: dotnet run -- [port] [northwind.sql] [tables script].
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The connection string of the database that every session opens.
        /// </summary>
        public static string ConnectionString;

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
            string northwind = args.Length > 1 ? args[1] : Path.Combine("..", "shared", "northwind", "northwind.sql");
            string tables = args.Length > 2 ? args[2] : Path.Combine("DataQuicker.MSSQL.Demo", "Tables.sql");

            string file = Path.Combine(Path.GetTempPath(), "sqlserver-standin-" + port + ".db");
            foreach (string old in new[] { file, file + "-wal", file + "-shm" })
            {
                if (File.Exists(old)) File.Delete(old);
            }
            ConnectionString = new SqliteConnectionStringBuilder { DataSource = file, DefaultTimeout = 60 }.ToString();
            using (SqliteConnection connection = Open())
            {
                // The script inserts rows before the rows they refer to; sessions check foreign keys, as SQL Server does.
                Execute(connection, "PRAGMA journal_mode=WAL");
                Execute(connection, "PRAGMA foreign_keys=OFF");
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    // File.ReadAllText keeps the CR LF line ends inside the text values.
                    Execute(connection, File.ReadAllText(northwind), transaction);
                    Execute(connection, File.ReadAllText(tables), transaction);
                    transaction.Commit();
                }
            }

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", database " + file);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(() => new Session(client).Run()) { IsBackground = true };
                thread.Start();
            }
        }

        /// <summary>
        /// Opens a connection to the database, with REAL(x) registered and a busy timeout.
        /// </summary>
        public static SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(ConnectionString);
            connection.Open();
            // REAL(x) rounds a double to 32-bit float precision, as SQL Server's real type computes.
            connection.CreateFunction("REAL", (double? x) => x.HasValue ? (double?)(float)x.Value : null, true);
            Execute(connection, "PRAGMA busy_timeout=60000");
            Execute(connection, "PRAGMA foreign_keys=ON");
            return connection;
        }

        private static void Execute(SqliteConnection connection, string sql, SqliteTransaction transaction = null)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }
}
