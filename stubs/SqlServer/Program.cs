// Stand-in for SQL Server, which these machines do not have. It speaks the part of TDS that
// System.Data.SqlClient uses, on 127.0.0.1 only, and runs every statement it is sent on SQLite:
// the database named at login (Initial Catalog) is the file <name>.db in the data folder, created on
// first use, from the script <name>.sql beside it when there is one. Any user and password are let in.
// Usage: SqlServer <port> <data folder>
using System.Net;
using System.Net.Sockets;
using SqlServer;

if (args.Length != 2 || !int.TryParse(args[0], out int port))
{
    Console.Error.WriteLine("usage: SqlServer <port> <data folder>");
    return 2;
}

string dataDir = Path.GetFullPath(args[1]);
Directory.CreateDirectory(dataDir);
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}, databases in {dataDir}");

while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new TdsSession(client, dataDir).Run());
}
