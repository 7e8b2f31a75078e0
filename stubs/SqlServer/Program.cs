// Stand-in for SQL Server: listens on 127.0.0.1 at the port given first, with a SQLite database
// made from the .sql files named after it.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using SqlServerStandIn;

int port = new TdsServer(args.Skip(1).Select(File.ReadAllText)).Start(int.Parse(args[0]));
Console.WriteLine($"Listening on 127.0.0.1:{port}");
Thread.Sleep(Timeout.Infinite);
