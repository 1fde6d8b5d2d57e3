// Stand-in for SQL Server, which cannot be had here: a TCP server on 127.0.0.1 that speaks the part
// of TDS 7.4 that Mono's SqlClient uses and hands the SQL, rewritten by SqlDialect, to SQLite.
// Usage: SqlServer PORT DATADIR SCHEMADIR DATABASE...
// Each database is DATADIR/<name>.sqlite, created from SCHEMADIR/<name>.sql when missing; every
// session attaches all of them under their names, its own database first.
using System.Net;
using System.Net.Sockets;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            string dataDir = Path.GetFullPath(args[1]);
            string schemaDir = Path.GetFullPath(args[2]);
            string[] databases = args.Skip(3).ToArray();
            Directory.CreateDirectory(dataDir);
            foreach (string database in databases)
            {
                Databases.Create(Path.Combine(dataDir, database + ".sqlite"), Path.Combine(schemaDir, database + ".sql"));
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Session session = new Session(client, dataDir, databases);
                new Thread(session.Run) { IsBackground = true }.Start();
            }
        }
    }
}
